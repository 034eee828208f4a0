// Stand-in for MvvmCross.Platforms.Android.Views (activities that show a view model, the splash
// screen that starts the app, layout inflater holders, fragment Java names), written from the
// Android app's callers.
using System;
using System.Collections.Concurrent;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.AppCompat.App;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Platforms.Android.Views
{
    public interface IMvxAndroidView : IMvxView, IMvxAndroidBindingContextOwner
    {
    }

    public interface IMvxAndroidView<TViewModel> : IMvxAndroidView, IMvxView<TViewModel> where TViewModel : class, IMvxViewModel
    {
    }

    public class MvxSimpleLayoutInflaterHolder : IMvxLayoutInflaterHolder
    {
        public MvxSimpleLayoutInflaterHolder(LayoutInflater layoutInflater)
        {
            LayoutInflater = layoutInflater;
        }

        public LayoutInflater LayoutInflater { get; }
    }

    /// <summary>
    /// Requests handed to activities started by the presenter: the intent carries a key under
    /// ExtraKey, the activity takes the request back when it is created.
    /// </summary>
    public static class MvxAndroidViewModelRequests
    {
        public const string ExtraKey = "MvxLaunchData";
        private static readonly ConcurrentDictionary<string, MvxViewModelRequest> Pending = new ConcurrentDictionary<string, MvxViewModelRequest>();
        private static int _next;

        public static void Attach(Intent intent, MvxViewModelRequest request)
        {
            var key = Interlocked.Increment(ref _next).ToString(System.Globalization.CultureInfo.InvariantCulture);
            Pending[key] = request;
            intent.PutExtra(ExtraKey, key);
        }

        public static MvxViewModelRequest Take(Intent intent)
        {
            var key = intent?.GetStringExtra(ExtraKey);
            return key != null && Pending.TryRemove(key, out var request) ? request : null;
        }

        /// <summary>The view model a request names: its instance, else a new one loaded for it.</summary>
        public static IMvxViewModel Load(MvxViewModelRequest request)
        {
            if (request is MvxViewModelInstanceRequest instanceRequest && instanceRequest.ViewModelInstance != null)
                return instanceRequest.ViewModelInstance;
            return Mvx.IoCProvider.Resolve<IMvxViewModelLoader>().LoadViewModel(request, null);
        }
    }

    /// <summary>
    /// An activity that shows a view model. On create it takes the view model the presenter's
    /// request names (or loads one of the type it shows); SetContentView(layout) inflates the
    /// layout with its MvxBind bindings; the life cycle is passed on to the view model
    /// (created, appearing, appeared, disappearing, disappeared, destroyed).
    /// </summary>
    public abstract class MvxActivity : AppCompatActivity, IMvxAndroidView
    {
        private IMvxViewModel _viewModel;

        protected MvxActivity()
        {
            BindingContext = new MvxAndroidBindingContext(this, new MvxSimpleLayoutInflaterHolder(LayoutInflater));
        }

        protected MvxActivity(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            BindingContext = new MvxAndroidBindingContext(this, new MvxSimpleLayoutInflaterHolder(LayoutInflater));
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

        /// <summary>Inflates the layout with its bindings and shows it.</summary>
        public override void SetContentView(int layoutResID)
        {
            var view = this.BindingInflate(layoutResID, null);
            SetContentView(view);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            if (ViewModel == null)
                LoadViewModel();
            ViewModel?.ViewCreated();
        }

        /// <summary>The view model of the presenter's request, else a new one of the type this activity shows.</summary>
        protected virtual void LoadViewModel()
        {
            var request = MvxAndroidViewModelRequests.Take(Intent);
            if (request == null)
            {
                var viewModelType = Mvx.IoCProvider.TryResolve<IMvxViewModelTypeFinder>(out var finder)
                    ? finder.FindTypeOrNull(GetType())
                    : null;
                if (viewModelType == null || viewModelType.IsAbstract || viewModelType.IsInterface)
                    return;
                request = MvxViewModelRequest.GetDefaultRequest(viewModelType);
            }
            ViewModel = MvxAndroidViewModelRequests.Load(request);
        }

        protected override void OnStart()
        {
            base.OnStart();
            ViewModel?.ViewAppearing();
        }

        protected override void OnResume()
        {
            base.OnResume();
            ViewModel?.ViewAppeared();
        }

        protected override void OnPause()
        {
            ViewModel?.ViewDisappearing();
            base.OnPause();
        }

        protected override void OnStop()
        {
            ViewModel?.ViewDisappeared();
            base.OnStop();
        }

        protected override void OnDestroy()
        {
            ViewModel?.ViewDestroy(IsFinishing);
            BindingContext?.ClearAllBindings();
            base.OnDestroy();
        }
    }

    public abstract class MvxActivity<TViewModel> : MvxActivity, IMvxAndroidView<TViewModel> where TViewModel : class, IMvxViewModel
    {
        protected MvxActivity()
        {
        }

        protected MvxActivity(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public new TViewModel ViewModel
        {
            get => (TViewModel)base.ViewModel;
            set => base.ViewModel = value;
        }
    }

    /// <summary>
    /// The launcher activity: shows its layout, finishes the setup off the main thread, and then
    /// starts the App's registered IMvxAppStart (once).
    /// </summary>
    public abstract class MvxSplashScreenActivity : MvxActivity, IMvxSetupMonitor
    {
        protected const int NoContent = 0;
        private readonly int _resourceId;
        private Bundle _bundle;

        protected MvxSplashScreenActivity(int resourceId = NoContent)
        {
            _resourceId = resourceId;
        }

        protected override void OnCreate(Bundle bundle)
        {
            _bundle = bundle;
            base.OnCreate(bundle);
            if (_resourceId != NoContent)
                SetContentView(_resourceId);
            MvxAndroidSetupSingleton.EnsureSingletonAvailable(ApplicationContext).InitializeAndMonitor(this);
        }

        protected override void LoadViewModel()
        {
            // The splash screen shows no view model.
        }

        public virtual void InitializationComplete()
        {
            if (IsFinishing || IsDestroyed)
                return;
            RunAppStart(_bundle);
        }

        protected virtual void RunAppStart(Bundle bundle)
        {
            if (!Mvx.IoCProvider.TryResolve<IMvxAppStart>(out var start))
            {
                Console.Error.WriteLine("[Mvx] no app start registered");
                return;
            }
            if (start.IsStarted)
                return;
            start.StartAsync(GetAppStartHint(bundle)).ContinueWith(
                t => Console.Error.WriteLine("[Mvx] app start failed: " + t.Exception?.GetBaseException()),
                System.Threading.Tasks.TaskContinuationOptions.OnlyOnFaulted);
        }

        protected virtual object GetAppStartHint(object hint = null) => hint;
    }

    public static class MvxFragmentTypeExtensions
    {
        /// <summary>The Java class name of a fragment type: its [Register] name, else its full name.</summary>
        public static string FragmentJavaName(this Type fragmentType)
        {
            var register = (RegisterAttribute)Attribute.GetCustomAttribute(fragmentType, typeof(RegisterAttribute), false);
            if (register != null && !string.IsNullOrEmpty(register.Name))
                return register.Name.Replace('/', '.');
            return fragmentType.FullName?.Replace('+', '.');
        }
    }
}
