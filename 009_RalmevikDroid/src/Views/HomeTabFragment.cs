/*
 * Home tab screen: a pull-to-refresh list that can also slide a warning banner open or closed when
 * its view model asks. OnCreateView binds the view model's WarningBannerAnimation interaction to
 * the property of the same name. The setter attaches ToggleWarningBanner to each new interaction.
 * Each request runs a ValueAnimator on the UI thread, and the animator's updates write the
 * banner's height. The height reached at the end of an animation is kept, so a recreated view
 * opens the banner at that height, and the request's callback runs once the animation ends.
 */
#nullable enable
using System;
using Android.Animation;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Home;
using Ralmevik.Core.ViewModels.MyPool;
using Ralmevik.Droid.Adapters;
using Ralmevik.Droid.Base;
using Ralmevik.Droid.CustomViews;
using Ralmevik.Droid.Interfaces;
using Ralmevik.Droid.Presenter;
using Ralmevik.Droid.Tools;
using Ralmevik.Droid.Views.Base;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.ViewModels;
using MvvmCross.Views;
using Plugin.CurrentActivity;

namespace Ralmevik.Droid.Views
{
    /// <summary>
    /// TabManager reads this attribute's Title and on/off icon drawables to build the Home tab.
    /// </summary>
    [Register("HomeTabFragment")]
    [MvxTabLayoutRootFragment(
     Title = "Home",
     IsInitialTab = true,
     SelectedStateIconDrawable = Resource.Drawable.ic_tab_home_on,
     UnselectedStateIconDrawable = Resource.Drawable.ic_tab_home_off)]
    public class HomeTabFragment : BaseExpansionListFragment<HomeTabViewModel>, ITabFragment
    {
        #region Constants

        /// <summary>
        /// Applied only when the banner opens; closing starts at once.
        /// </summary>
        private const int WATER_TEST_WARNING_BANNER_DELAY_MS = 1000;

        #endregion

        #region Properties
        protected override int FragmentId => Resource.Layout.fragment_home_tab;

        protected override bool EnablePullToRefresh => true;

        public override bool HasToolbarLogo => true;

        #endregion

        #region Fields

        private ViewGroup? _topView;

        /// <summary>
        /// 50 dp converted to pixels for the current activity; for example, 100 px on a screen with
        /// a density of 2. This is the height the banner opens to.
        /// </summary>
        private int _warningBanneVisibleHeight;

        [InjectView(Resource.Id.warning_banner)]
        private RelativeLayout? _warningBanner { get; set; }

        /// <summary>
        /// Null until the first animation ends, so a fresh view starts with the banner at height 0.
        /// </summary>
        private int? _currentWarningBannerHeight;   // Height which banner was completely showed/hide, we will use it on warning banner animation

        #endregion

        #region Methods

        protected override MvvmCross.DroidX.RecyclerView.IMvxRecyclerAdapter GetRecyclerViewAdapter()
        {
            // The adapter shares this fragment's binding context, so its rows bind against the
            // same view model.
            return new HomeTabRecyclerViewAdapter((IMvxAndroidBindingContext)BindingContext);
        }

        private IMvxInteraction<ToggleAnimation>? _warningBannerAnimation;

        public IMvxInteraction<ToggleAnimation>? WarningBannerAnimation
        {
            get
            {
                return _warningBannerAnimation;
            }

            set
            {
                // Unhooks the previous interaction before switching, so a replaced interaction no
                // longer drives the banner.
                if (_warningBannerAnimation != null)
                {
                    _warningBannerAnimation.Requested -= ToggleWarningBanner;
                }

                _warningBannerAnimation = value;

                _warningBannerAnimation.Requested += ToggleWarningBanner;
            }
        }

        private SrollStateRecyclerView? RecyclerView => recyclerView as SrollStateRecyclerView;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = base.OnCreateView(inflater, container, savedInstanceState);

            _warningBanneVisibleHeight = (int)50.ConvertToPx(Activity, Android.Util.ComplexUnitType.Dip);

            _warningBanner.LayoutParameters.Height = _currentWarningBannerHeight ?? default;

            _topView =
                (ViewGroup)CrossCurrentActivity.Current.Activity.Window.DecorView.RootView;

            // Each time the view model assigns a new interaction, the binding calls the setter
            // above, which moves the handler to it.
            this.CreateBinding(this).For(p => p.WarningBannerAnimation).To((HomeTabViewModel vm) => vm.WarningBannerAnimation).Apply();

            return view;
        }

        private int GetItemVisiblePosition()
        {
            if (!(RecyclerView.GetLayoutManager() is LinearLayoutManager layoutManager))
            {
                return -1;
            }

            int firstVisiblePosition = layoutManager.FindFirstCompletelyVisibleItemPosition();

            return firstVisiblePosition;
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
        }

        public override void OnResume()
        {
            base.OnResume();            
            // Makes the activity rebuild its options menu whenever this tab comes back into view.
            MvxActivity.InvalidateOptionsMenu();
        }


        private void ToggleWarningBanner(object sender, MvxValueEventArgs<ToggleAnimation> args)
        {
            // Animators and layout changes must run on the UI thread. If the fragment has no
            // activity, nothing runs and the callback is not invoked.
            Activity?.RunOnUiThread(() =>
            {
                var toVal = args.Value.Toggled;

                // When Toggled is true, the banner animates from 0 up to the visible height after
                // the delay. When it is false, the banner animates from the full visible height
                // down to 0 with no delay, whatever its current height.
                int val = toVal ? 0 : _warningBanneVisibleHeight;
                int targetToVal = toVal ? _warningBanneVisibleHeight : 0;

                ValueAnimator animator = ValueAnimator.OfInt(toVal ? 0 : val, targetToVal);
                animator.SetDuration(500);

                animator.StartDelay = toVal ? WATER_TEST_WARNING_BANNER_DELAY_MS : 0;
                animator.Update += WarningBannerAnimationUpdate;
                animator.AnimationEnd += (s, e) =>
                {
                    // Recorded only when the animation finishes, so OnCreateView can restore the
                    // open or closed state.
                    _currentWarningBannerHeight = targetToVal;

                    // Signals the view model that the banner has finished moving.
                    args.Value.Callback.Invoke();
                };
                animator.Start();
            });
        }

        private void WarningBannerAnimationUpdate(object sender, ValueAnimator.AnimatorUpdateEventArgs e)
        {
            if (_warningBanner != null)
            {
                int val = (Int32)e.Animation.AnimatedValue;

                _warningBanner.LayoutParameters.Height = val;

                // Changing LayoutParameters alone does not remeasure the view; RequestLayout
                // applies the new height on each frame.
                _warningBanner.RequestLayout();
            }
        }

        /// <summary>
        /// Exposes the fragment's host activity through ITabFragment.
        /// </summary>
        FragmentActivity ITabFragment.Activity => Activity;

        #endregion
    }
}
