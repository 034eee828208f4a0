/*
 * Base fragment for screens in this app: it inflates a bound layout chosen by each subclass and
 * wires the host activity's shared chrome to the view model. MvvmCross calls OnCreate, then
 * OnCreateView, then OnDestroy. OnCreateView ties the activity's progress dialog to IsBusy and the
 * screen title to ViewTitle. It also routes the activity's left action menu back into the
 * fragment's own options-item handling. The generic subclass only adds a typed ViewModel.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.AppCompat.Widget;
using Ralmevik.Core.ViewModels;
using Ralmevik.Droid.CustomViews;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views.Fragments;
using Android.Views.InputMethods;

namespace Ralmevik.Droid.Base
{
    public abstract class BaseFragment : MvxFragment, ActionMenuView.IOnMenuItemClickListener
    {
        /// <summary>
        /// Layout resource inflated with binding support in OnCreateView; each concrete fragment
        /// must supply it.
        /// </summary>
        protected abstract int FragmentId { get; }

        /// <summary>
        /// Read once in OnCreate to set HasOptionsMenu, so overriding it later has no effect on an
        /// already created fragment.
        /// </summary>
        protected virtual bool DoesSetOptionsMenu => false;

        public virtual bool UpdatesBackButton => false;

        public virtual bool HasToolbarLogo => false;
        
        /// <summary>
        /// Null when the fragment is hosted by any other activity type, which is why every use
        /// below goes through the null-conditional operator.
        /// </summary>
        protected BaseMvxActivity MvxActivity => Activity as BaseMvxActivity;

        public virtual string Title
        {
            get => MvxActivity?.GetTitle();
            // Fed by the ViewTitle binding. When HasToolbarLogo is true, the logo replaces the
            // title and the incoming value is dropped.
            set
            {
                if (HasToolbarLogo)
                {
                    MvxActivity?.ShowToolbarLogo();
                    return;
                }
                MvxActivity?.SetTitle(value);
            }
        }

        protected BaseFragment()
        {
            // Keeps this instance across activity recreation instead of rebuilding it from
            // arguments.
            RetainInstance = true;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            HasOptionsMenu = DoesSetOptionsMenu;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
            Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // Root is null, so the inflated view is not attached here; the framework adds the
            // returned view to the container.
            var vw = this.BindingInflate(FragmentId, null);

            // Cheeseknife.Inject receives the freshly inflated view; OnDestroy calls
            // Cheeseknife.Reset for this same fragment.
            Cheeseknife.Inject(this, vw);

            // Clears items left by the previous fragment and makes this one the listener, so
            // left-menu taps reach OnMenuItemClick.
            MvxActivity?.LeftMenu?.Menu?.Clear();
            MvxActivity?.LeftMenu?.SetOnMenuItemClickListener(this);

            var set = this.CreateBindingSet<BaseFragment, BaseViewModel>();

            // The busy indicator is bound only when the host activity is a BaseMvxActivity.
            if (MvxActivity != null)
                set.Bind(MvxActivity.ProgressDialog)
                   .For(p => p.Visible)
                   .To(vm => vm.IsBusy)
                   .Apply();

            // One-way in practice: the view model's ViewTitle pushes into the Title setter above.
            set.Bind(this)
               .For(p => p.Title)
               .To(vm => vm.ViewTitle)
               .Apply();

            return vw;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            Cheeseknife.Reset(this);
        }

        /// <summary>
        /// Default reports false; subclasses override to return true for their own back handling.
        /// </summary>
        public virtual bool OnBackPressed()
        {
            return false;
        }

        /// <summary>
        /// Uses View.WindowToken, so call it only after OnCreateView has produced a view and before
        /// it is torn down.
        /// </summary>
        public void HideKeyboard()
        {
            var imm = (InputMethodManager)Activity.GetSystemService(Android.Content.Context.InputMethodService);
            imm.HideSoftInputFromWindow(View.WindowToken, 0);
        }

        public void ShowKeyboard(View editText)
        {
            var imm = (InputMethodManager)Activity.GetSystemService(Android.Content.Context.InputMethodService);
            imm.ShowSoftInput(editText, ShowFlags.Implicit);
        }

        /// <summary>
        /// Left-menu clicks reuse the same code path as toolbar option clicks by delegating to
        /// OnOptionsItemSelected.
        /// </summary>
        public bool OnMenuItemClick(IMenuItem item)
        {
            return OnOptionsItemSelected(item);
        }
    }

    public abstract class BaseFragment<TViewModel> : BaseFragment where TViewModel : class, MvvmCross.ViewModels.IMvxViewModel
    {
        /// <summary>
        /// Hides the untyped base property; the getter is an explicit cast, so a view model of
        /// another type throws InvalidCastException, while null stays null.
        /// </summary>
        public new TViewModel ViewModel
        {
            get => (TViewModel)base.ViewModel;
            set => base.ViewModel = value;
        }
    }
}
