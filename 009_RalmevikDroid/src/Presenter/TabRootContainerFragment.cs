/*
 * Hosts one tab: a fragment whose child container gets a root page and stacks later pages in its
 * own child back stack. SetRootFragmentInfo is called first. OnViewCreated then creates the root
 * page, gives it a view model and commits it. Changes to the child back stack update the toolbar's
 * up button, and OnBackPressed lets the top page handle back before the stack is popped.
 */
using System;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using Java.Lang;
using Ralmevik.Droid.Base;
using MvvmCross;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.ViewModels;

namespace Ralmevik.Droid.Presenter
{
    [Android.Runtime.Register("ralmevik.droid.presenter.TabRootContainerFragment")]
    public class TabRootContainerFragment : Fragment
    {
        MvxViewModelRequest _rootFragmentRequest;
        Type _rootFragmentType;
        /// <summary>
        /// The Lazy is given a value that is already resolved, so the loader is resolved when the
        /// fragment is constructed.
        /// </summary>
        private Lazy<IMvxViewModelLoader> _viewModelLoaderLazy = new Lazy<IMvxViewModelLoader>(Mvx.IoCProvider.Resolve<IMvxViewModelLoader>());

        public TabRootContainerFragment(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle,
            transfer)
        {
        }

        public TabRootContainerFragment() { }

        /// <summary>
        /// True once any page has been pushed over the root in the child stack.
        /// </summary>
        public virtual bool ShouldShowBackButton =>
            ChildFragmentManager.BackStackEntryCount > 0;
        
        private void ChildFragmentManagerBackStackChanged(object sender, EventArgs e)
        {
            UpdateToolbarForBackstack();
        }
        
        public virtual void UpdateToolbarForBackstack()
        {
            // If the fragment isn't attached, the activity is null and nothing changes.
            var activity = (BaseMvxActivity)Activity;
            var actionBar = activity?.SupportActionBar;
            actionBar?.SetDisplayHomeAsUpEnabled(ShouldShowBackButton);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.tab_root_container_fragment, null);

            // Subscribed for each created view and removed in OnDestroyView, so a recreated view
            // doesn't add a second handler.
            ChildFragmentManager.BackStackChanged += ChildFragmentManagerBackStackChanged;

            return view;
        }

        public override void OnDestroyView()
        {
            ChildFragmentManager.BackStackChanged -= ChildFragmentManagerBackStackChanged;

            base.OnDestroyView();
        }

        public BaseFragment CurrentlyVisibleFragment
        {
            get
            {
                // Null when the container is empty or its top page isn't a BaseFragment.
                return ChildFragmentManager.FindFragmentById(Resource.Id.childFragmentContainer) as Ralmevik.Droid.Base.BaseFragment;
            }
        }
        
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // The type is cleared after use, so the root page is added only on the first view
            // creation after SetRootFragmentInfo.
            if (_rootFragmentType != null)
            {
                var fragmentTag = _rootFragmentType.FragmentJavaName();
                var fragment = (IMvxFragmentView)ChildFragmentManager.FragmentFactory.Instantiate(Class.FromType(_rootFragmentType).ClassLoader, fragmentTag);
                // An instance request carries the view model itself; any other request is loaded
                // through MvvmCross with no saved state.
                if (_rootFragmentRequest is MvxViewModelInstanceRequest instanceRequest)
                {
                    fragment.ViewModel = instanceRequest.ViewModelInstance;
                }
                else
                {
                    fragment.ViewModel = _viewModelLoaderLazy.Value.LoadViewModel(_rootFragmentRequest, null, null);
                }
                // The Java name is used as the tag so tag lookups such as
                // TabPresenter.FindFragmentInChildren can find the page. Running pending
                // transactions at once makes the root visible to CurrentlyVisibleFragment right
                // away.
                ChildFragmentManager.BeginTransaction().Replace(Resource.Id.childFragmentContainer, (Fragment)fragment, fragmentTag).CommitAllowingStateLoss();
                ChildFragmentManager.ExecutePendingTransactions();
                _rootFragmentType = null;
            }
        }

        public void SetRootFragmentInfo(Type rootFragmentType, MvxViewModelRequest request)
        {
            _rootFragmentType = rootFragmentType;
            _rootFragmentRequest = request;
        }

        public bool HasItemsInBackStack()
        {
            return ChildFragmentManager.BackStackEntryCount > 0;
        }

        /// <summary>
        /// The top page handles back first, then the child stack is popped; false tells the
        /// activity to handle back itself.
        /// </summary>
        public bool OnBackPressed()
        {
            if (CurrentlyVisibleFragment.OnBackPressed())
            {
                return true;
            }
            if (HasItemsInBackStack())
            {
                ChildFragmentManager.PopBackStackImmediate();
                return true;
            }
            return false;
        }
    }
}
