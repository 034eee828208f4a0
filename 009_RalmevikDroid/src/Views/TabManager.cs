/*
 * Builds the main activity's tab bar and swaps each tab's page into content_frame. The constructor
 * makes one tab per listed fragment type, in list order, reading the title and icons from that
 * type's MvxTabLayoutRootFragment attribute. It stores a TabViewHolder in each tab's tag, and
 * TabMapping ties each tab to its fragment type. Selecting a tab reuses or creates that tab's
 * cached TabRootContainerFragment, puts it into content_frame, then repaints every tab's text and
 * icon state. ShowTabForFragmentType opens a tab with a given request, and reselecting a tab pops
 * its container back to the root page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.Fragment.App;
using Google.Android.Material.Tabs;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Droid.Base;
using Ralmevik.Droid.Presenter;
using Ralmevik.Droid.Tools;
using Ralmevik.Droid.Views.Shop;
using Ralmevik.Droid.Views.StoreLocator;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.ViewModels;

namespace Ralmevik.Droid.Views
{
    public class TabManager : Java.Lang.Object, TabLayout.IOnTabSelectedListener
    {

        /// <summary>
        /// Owner activity that supplies the TabLayout, the layout inflater and the fragment
        /// manager.
        /// </summary>
        private readonly MainActivity _tabsActivity;

        private TabLayout _tabLayout => _tabsActivity.TabLayout;

        /// <summary>
        /// Filled once by the constructor; OnTabSelected and ShowTabForFragmentType look up
        /// fragment types here.
        /// </summary>
        public Dictionary<TabLayout.Tab, Type> TabMapping = new Dictionary<TabLayout.Tab, Type>();

        /// <summary>
        /// One container per tab; the same instance is put back each time its tab is selected
        /// again.
        /// </summary>
        private Dictionary<TabLayout.Tab, Fragment> _containerCache = new Dictionary<TabLayout.Tab, Fragment>();

        public TabManager(MainActivity tabsActivity)
        {
            _tabsActivity = tabsActivity;

            var tabFragmentTypes = new[]
            {
                typeof(HomeTabFragment),
                typeof(MyPoolTabFragment),
                typeof(PerksTabFragment),
                typeof(ShopTabFragment),
                typeof(StoreLocatorTabFragment)
            };

            // Registered before any tab is added. TabLayout selects the first tab added to an
            // empty bar, so Home's page is shown during construction.
            _tabLayout.AddOnTabSelectedListener(this);

            foreach (var fragmentType in tabFragmentTypes)
            {
                // Each listed type must carry the attribute; First() throws if one does not.
                var attr = fragmentType.GetCustomAttributes(typeof(MvxTabLayoutRootFragmentAttribute), true).First() as MvxTabLayoutRootFragmentAttribute;
                var tab = _tabLayout.NewTab();

                var customView = _tabsActivity.LayoutInflater.Inflate(Resource.Layout.view_tab_layout_tab_view, null);

                var textView = customView.FindViewById<TextView>(Resource.Id.tabTextView);
                var imageView = customView.FindViewById<ImageView>(Resource.Id.tabIconImageView);

                textView.Text = attr.Title;
                // The tab's own text is set as well because it serves as the fragment tag, the
                // back stack name and the key EnsureTabSelectedState matches on.
                tab.SetText(attr.Title);

                textView.ContentDescription = attr.Title;
                textView.Selected = false;

                var drawable = ContextCompat.GetDrawable(_tabsActivity, attr.UnselectedStateIconDrawable);
                imageView.SetImageDrawable(drawable);

                var holder = new TabViewHolder
                {
                    TextView = textView,
                    ImageView = imageView,
                    SelectedStateIconDrawable = attr.SelectedStateIconDrawable,
                    UnselectedStateIconDrawable = attr.UnselectedStateIconDrawable
                };

                // The tag lets EnsureTabSelectedState reach the tab's views and icon ids later.
                tab.SetTag(holder);

                tab.SetCustomView(customView);

                TabMapping[tab] = fragmentType;

                _tabLayout.AddTab(tab);
            }
        }

        public void ShowTabForFragmentType(Type fragmentType, MvxViewModelRequest request)
        {
            var tabPair = TabMapping.FirstOrDefault(kv => kv.Value == fragmentType);

            // FirstOrDefault returns a pair with a null key and value when no tab maps to the
            // type; the request is then ignored.
            if (tabPair.Equals(default(KeyValuePair<TabLayout.Tab, Type>)))
                return;

            var tab = tabPair.Key;
            var fragmentManager = _tabsActivity.SupportFragmentManager;

            // A new container replaces any cached one, so the tab shows the view model asked for
            // (a deep link's carries its parameter) as its only page.
            _containerCache[tab] = CreateTabContainer(fragmentType, request);

            // Selecting a tab already selected would only reselect it, so its new container is put
            // in place directly.
            if (tab.IsSelected)
                OnTabSelected(tab);
            else
                tab.Select();
        }

        private TabRootContainerFragment CreateTabContainer(Type fragmentType, MvxViewModelRequest request)
        {
            var containerType = typeof(TabRootContainerFragment);

            // Created through the activity's FragmentFactory from the container's Java class name,
            // the same way the fragment manager creates fragments.
            var newContainer = (TabRootContainerFragment)_tabsActivity.SupportFragmentManager.FragmentFactory
                .Instantiate(Java.Lang.Class.FromType(containerType).ClassLoader, containerType.FragmentJavaName());

            // Tells the container which fragment and request to show as its root page.
            newContainer.SetRootFragmentInfo(fragmentType, request);

            return newContainer;
        }

        public void OnTabReselected(TabLayout.Tab tab)
        {
            // Pops the whole child back stack (null name, inclusive) so the tab returns to its
            // root page; nothing happens if the stack is already empty.
            if (_tabsActivity.SupportFragmentManager.FindFragmentById(Resource.Id.content_frame) is TabRootContainerFragment currentDisplayedFragment && currentDisplayedFragment.HasItemsInBackStack())
            {
                currentDisplayedFragment.ChildFragmentManager.PopBackStackImmediate(null, FragmentManager.PopBackStackInclusive);
            }
        }

        public void OnTabSelected(TabLayout.Tab tab)
        {
            var fragmentManager = _tabsActivity.SupportFragmentManager;

            // On first selection, a container is created with a default request for the view model
            // type found as BaseFragment<>'s type argument in the fragment's base chain, then
            // cached.
            var fragment = _containerCache.GetValueOrDefault(tab) ?? (_containerCache[tab] = CreateTabContainer(TabMapping[tab], MvxViewModelRequest.GetDefaultRequest(TabMapping[tab].GetBaseTypeGenericTypeParameter(typeof(BaseFragment<>)))));

            // A page shown over the tabs (location suggestions) is closed first, so its caller's
            // awaited navigation ends.
            if (_tabsActivity.VisibleChildContainerFragment == null)
                fragmentManager.PopBackStackImmediate();
            // Each selection replaces content_frame and adds a back stack entry named after the
            // tab. CommitAllowingStateLoss lets this run even after state has been saved, and
            // ExecutePendingTransactions applies it before the tabs are repainted.
            fragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, fragment, tab.Text)
                .AddToBackStack(tab.Text).CommitAllowingStateLoss();
            fragmentManager.ExecutePendingTransactions();
            EnsureTabSelectedState(tab.Text);
        }

        public void OnTabUnselected(TabLayout.Tab tab)
        {
        }

        private void EnsureTabSelectedState(string tabTitle)
        {
            // Matching is on title, ignoring case. For example, selecting "Home" marks Home
            // selected with its on icon and every other tab unselected with its off icon, so tab
            // titles must differ.
            for (int tabIndex = 0; tabIndex < _tabLayout.TabCount; tabIndex++)
            {
                var tab = _tabLayout.GetTabAt(tabIndex);
                var holder = (TabViewHolder)tab.Tag;
                var tabSelected = tab.Text.Equals(tabTitle, StringComparison.OrdinalIgnoreCase);
                holder.TextView.Selected = tabSelected;

                var drawable = ContextCompat.GetDrawable(_tabsActivity, tabSelected ? holder.SelectedStateIconDrawable : holder.UnselectedStateIconDrawable);
                holder.ImageView.SetImageDrawable(drawable);
            }
        }
    }
}
