// Stand-in for MvvmCross.Platforms.Android.Views.Fragments (fragments and dialog fragments that
// show a view model), written from the Android app's callers.
using System;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.Fragment.App;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Platforms.Android.Views.Fragments
{
    /// <summary>A fragment that shows a view model; the presenter sets ViewModel before adding it.</summary>
    public interface IMvxFragmentView : IMvxView, IMvxAndroidBindingContextOwner
    {
    }

    public interface IMvxFragmentView<TViewModel> : IMvxFragmentView, IMvxView<TViewModel> where TViewModel : class, IMvxViewModel
    {
    }

    /// <summary>Inflates a fragment's layouts with its activity's inflater, once it has one.</summary>
    internal sealed class MvxFragmentLayoutInflaterHolder : IMvxLayoutInflaterHolder
    {
        private readonly Fragment _fragment;

        public MvxFragmentLayoutInflaterHolder(Fragment fragment)
        {
            _fragment = fragment;
        }

        public LayoutInflater LayoutInflater
            => _fragment.Activity != null ? _fragment.Activity.LayoutInflater : LayoutInflater.From(global::Android.App.Application.Context);
    }

    /// <summary>
    /// Keeps a fragment's view model in step with the fragment's life cycle: created, appearing,
    /// appeared, disappearing, disappeared, destroyed (finishing when the fragment is removed or its
    /// activity finishes); the bindings of its view go with the view.
    /// </summary>
    internal static class MvxFragmentLifecycle
    {
        public static void Created(IMvxFragmentView view) => view.ViewModel?.ViewCreated();
        public static void Started(IMvxFragmentView view) => view.ViewModel?.ViewAppearing();
        public static void Resumed(IMvxFragmentView view) => view.ViewModel?.ViewAppeared();
        public static void Paused(IMvxFragmentView view) => view.ViewModel?.ViewDisappearing();
        public static void Stopped(IMvxFragmentView view) => view.ViewModel?.ViewDisappeared();
        public static void ViewDestroyed(IMvxFragmentView view) => view.BindingContext?.ClearAllBindings();
        public static void Destroyed(IMvxFragmentView view, bool removing) => view.ViewModel?.ViewDestroy(removing);
    }

    public abstract class MvxFragment : Fragment, IMvxFragmentView
    {
        private IMvxViewModel _viewModel;

        protected MvxFragment()
        {
            BindingContext = new MvxAndroidBindingContext(null, new MvxFragmentLayoutInflaterHolder(this));
        }

        protected MvxFragment(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            BindingContext = new MvxAndroidBindingContext(null, new MvxFragmentLayoutInflaterHolder(this));
        }

        public IMvxAndroidBindingContext BindingContext { get; set; }

        IMvxBindingContext IMvxBindingContextOwner.BindingContext
        {
            get => BindingContext;
            set => BindingContext = (IMvxAndroidBindingContext)value;
        }

        public object DataContext
        {
            get => BindingContext.DataContext;
            set => BindingContext.DataContext = value;
        }

        public IMvxViewModel ViewModel
        {
            get => _viewModel;
            set
            {
                _viewModel = value;
                DataContext = value;
                OnViewModelSet();
            }
        }

        protected virtual void OnViewModelSet()
        {
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // No view model is rebuilt from savedInstanceState in this stub, and no view model
            // state is saved on pause, unlike MvvmCross, whose fragments reload a missing view
            // model from the saved bundle when the fragment is recreated.
            MvxFragmentLifecycle.Created(this);
        }

        public override void OnStart()
        {
            base.OnStart();
            MvxFragmentLifecycle.Started(this);
        }

        public override void OnResume()
        {
            base.OnResume();
            MvxFragmentLifecycle.Resumed(this);
        }

        public override void OnPause()
        {
            MvxFragmentLifecycle.Paused(this);
            base.OnPause();
        }

        public override void OnStop()
        {
            MvxFragmentLifecycle.Stopped(this);
            base.OnStop();
        }

        public override void OnDestroyView()
        {
            MvxFragmentLifecycle.ViewDestroyed(this);
            base.OnDestroyView();
        }

        public override void OnDestroy()
        {
            MvxFragmentLifecycle.Destroyed(this, IsRemoving || Activity == null || Activity.IsFinishing);
            base.OnDestroy();
        }
    }

    public abstract class MvxFragment<TViewModel> : MvxFragment, IMvxFragmentView<TViewModel> where TViewModel : class, IMvxViewModel
    {
        protected MvxFragment()
        {
        }

        protected MvxFragment(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public new TViewModel ViewModel
        {
            get => (TViewModel)base.ViewModel;
            set => base.ViewModel = value;
        }
    }

    public abstract class MvxDialogFragment : DialogFragment, IMvxFragmentView
    {
        private IMvxViewModel _viewModel;

        protected MvxDialogFragment()
        {
            BindingContext = new MvxAndroidBindingContext(null, new MvxFragmentLayoutInflaterHolder(this));
        }

        protected MvxDialogFragment(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            BindingContext = new MvxAndroidBindingContext(null, new MvxFragmentLayoutInflaterHolder(this));
        }

        public IMvxAndroidBindingContext BindingContext { get; set; }

        IMvxBindingContext IMvxBindingContextOwner.BindingContext
        {
            get => BindingContext;
            set => BindingContext = (IMvxAndroidBindingContext)value;
        }

        public object DataContext
        {
            get => BindingContext.DataContext;
            set => BindingContext.DataContext = value;
        }

        public IMvxViewModel ViewModel
        {
            get => _viewModel;
            set
            {
                _viewModel = value;
                DataContext = value;
                OnViewModelSet();
            }
        }

        protected virtual void OnViewModelSet()
        {
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            MvxFragmentLifecycle.Created(this);
        }

        public override void OnStart()
        {
            base.OnStart();
            MvxFragmentLifecycle.Started(this);
        }

        public override void OnResume()
        {
            base.OnResume();
            MvxFragmentLifecycle.Resumed(this);
        }

        public override void OnPause()
        {
            MvxFragmentLifecycle.Paused(this);
            base.OnPause();
        }

        public override void OnStop()
        {
            MvxFragmentLifecycle.Stopped(this);
            base.OnStop();
        }

        public override void OnDestroyView()
        {
            MvxFragmentLifecycle.ViewDestroyed(this);
            base.OnDestroyView();
        }

        public override void OnDestroy()
        {
            MvxFragmentLifecycle.Destroyed(this, IsRemoving || Activity == null || Activity.IsFinishing);
            base.OnDestroy();
        }
    }

    public abstract class MvxDialogFragment<TViewModel> : MvxDialogFragment, IMvxFragmentView<TViewModel> where TViewModel : class, IMvxViewModel
    {
        protected MvxDialogFragment()
        {
        }

        protected MvxDialogFragment(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public new TViewModel ViewModel
        {
            get => (TViewModel)base.ViewModel;
            set => base.ViewModel = value;
        }
    }
}

namespace MvvmCross.Platforms.Android.Views
{
    using MvvmCross.Platforms.Android.Views.Fragments;

    public static class MvxFragmentExtensions
    {
        /// <summary>Gives the fragment a binding context when it has none, bound to its view model.</summary>
        public static void EnsureBindingContextIsSet(this IMvxFragmentView fragment)
        {
            if (fragment.BindingContext != null)
                return;
            var owner = fragment as AndroidX.Fragment.App.Fragment;
            fragment.BindingContext = new MvxAndroidBindingContext(owner?.Activity,
                new MvxSimpleLayoutInflaterHolder(owner?.Activity?.LayoutInflater ?? LayoutInflater.From(global::Android.App.Application.Context)))
            {
                DataContext = fragment.ViewModel
            };
        }
    }
}
