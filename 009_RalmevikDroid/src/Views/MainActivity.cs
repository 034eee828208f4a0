/*
 * The main screen of the app, holding the tabs. Each tab's pages live in a
 * TabRootContainerFragment placed in content_frame, and the activity reads that container to set
 * the up button, the title and the back key. OnCreate builds the TabManager that the presenter
 * uses to switch tabs. A binding keeps the cart badge in step with the view model's CartItemCount,
 * and each resume runs the deep-link command.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Google.Android.Material.Tabs;
using Ralmevik.Core.ViewModels;
using Ralmevik.Droid.Base;
using Ralmevik.Droid.Presenter;
using Ralmevik.Droid.Tools;
using MvvmCross.Binding.BindingContext;

namespace Ralmevik.Droid.Views
{
    [MvxActivityPresentation]
    [Activity(
        Theme = "@style/MyTheme.Base",
        WindowSoftInputMode = SoftInput.AdjustPan | SoftInput.StateHidden,
        ScreenOrientation = ScreenOrientation.Portrait,
        LaunchMode = LaunchMode.SingleTop)]
    public class MainActivity : BaseMvxActivity<MainViewModel>
    {
        /// <summary>
        /// Set in OnCreateOptionsMenu; until the menu exists, BadgeCount only stores the value.
        /// </summary>
        protected LayerDrawable CartMenu;
        
        private int _badgeCount;
        [InjectView(Resource.Id.tabs)]
        public TabLayout TabLayout { get; set; }
        /// <summary>
        /// Each change redraws the badge and invalidates the menu, so OnCreateOptionsMenu builds
        /// the menu again.
        /// </summary>
        public int BadgeCount
        {
            get => _badgeCount;
            set
            {
                _badgeCount = value;
                CartMenu?.SetBadge(this, value);
                InvalidateOptionsMenu();
            }
        }

        protected override int LayoutId => Resource.Layout.main_activity;

        public TabManager TabManager { get; private set; }
        
        /// <summary>
        /// Null when content_frame holds something that isn't a tab container, such as a page shown
        /// over the tabs.
        /// </summary>
        public TabRootContainerFragment VisibleChildContainerFragment => 
            SupportFragmentManager.FindFragmentById(Resource.Id.content_frame) as TabRootContainerFragment;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // Must exist before any tab is shown, because TabPresenter.ShowTab calls it on the
            // current MainActivity.
            TabManager = new TabManager(this);
            
            TabLayout.GetTabAt(0)?.Select(); // init the toolbar so navigation commands required during the mvx bind flow are ready
            ShowToolbarLogo(); // init the toolbar title so title changes are easier to apply

            // Binds the badge to the view model's cart count, so every change runs the BadgeCount
            // setter.
            this.CreateBinding()
                .For(p=>p.BadgeCount)
                .To<BaseViewModel>(vm => vm.CartItemCount)
                .Apply();
        }

        protected override async void OnResume()
        {
            base.OnResume();
            
            // If app is launched via DeepLink, process the deep link
            await ViewModel.OpenDeepLinkCommand.ExecuteAsync(null);
        }

        protected override bool GetShouldShowBackButton()
        {
            TabRootContainerFragment tabFragment = VisibleChildContainerFragment;
            // The up button shows only while the visible tab has pages over its root.
            return tabFragment != null && tabFragment.HasItemsInBackStack();
        }
        
        private void UpdateTitle()
        {
            var tabFragment = VisibleChildContainerFragment;
            // A page shown over the tabs (location suggestions) keeps its own title.
            if (tabFragment == null)
                return;
            var topChildFragment = tabFragment.ChildFragmentManager.FindFragmentById(Resource.Id.childFragmentContainer);

            // A page that asks for the logo gets the logo; an MvxFragment with a BaseViewModel
            // sets its ViewTitle; any other page leaves the title as it is.
            if (topChildFragment is BaseFragment fragment && fragment.HasToolbarLogo)
            {
                ShowToolbarLogo();
            }
            else if (topChildFragment is MvvmCross.Platforms.Android.Views.Fragments.MvxFragment mvxFrag
                && mvxFrag.ViewModel is BaseViewModel baseVm)
            {
                SetTitle(baseVm.ViewTitle);
            }
        }

        /// <summary>
        /// Each back-stack change refreshes the menu, the up button and the title.
        /// </summary>
        protected override void OnBackStackChanged(object sender, System.EventArgs e)
        {
            base.OnBackStackChanged(sender, e);
            InvalidateOptionsMenu();
            SupportActionBar.SetDisplayHomeAsUpEnabled(ShowBackButton);
            UpdateTitle();

        }

        public override void OnBackPressed()
        {
            // The tab handles back first, then a page over the tabs is popped. Otherwise the home
            // screen is opened, which sends the app to the background without finishing this
            // activity.
            TabRootContainerFragment currentTab = VisibleChildContainerFragment;
            if (currentTab != null && currentTab.OnBackPressed())
            {
                return;
            }
            // A page shown over the tabs (location suggestions) is popped, back to its tab.
            if (currentTab == null && SupportFragmentManager.PopBackStackImmediate())
                return;
            //Start as Home
            var homeIntent = new Intent();
            homeIntent.SetAction(Intent.ActionMain).AddCategory(Intent.CategoryHome);
            StartActivity(homeIntent);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.actions, menu);
            // The cart icon must be a LayerDrawable to carry the badge; it is kept so BadgeCount
            // can update it later.
            CartMenu = (LayerDrawable)menu.FindItem(Resource.Id.action_cart).Icon;
            CartMenu.SetBadge(this, ViewModel.CartItemCount);
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.action_cart)
            {
                ViewModel.ViewCartCommand?.Execute();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        public override BaseFragment GetVisibleFragment()
        {
            return VisibleChildContainerFragment?.CurrentlyVisibleFragment;
        }
    }
}
