/*
 * Locations tab root in the main tab layout with its two icons; being an ITabFragment lets
 * IsSelected map it to Tab.Locations.
 */
using Android.Runtime;
using Ralmevik.Core.ViewModels.StoreLocator;
using Ralmevik.Droid.Interfaces;
using Ralmevik.Droid.Presenter;

namespace Ralmevik.Droid.Views.StoreLocator
{
    [Register("StoreLocatorTabFragment")]
    [MvxTabLayoutRootFragment(Title = "Locations", 
        TabLayoutResourceId = Resource.Id.tabLayout,
        SelectedStateIconDrawable = Resource.Drawable.store_locator_selected_tab,
        UnselectedStateIconDrawable = Resource.Drawable.store_locator_tab)]
    public class StoreLocatorTabFragment : BaseMappedStoreLocatorFragment<StoreLocatorTabViewModel>, ITabFragment
    {
    }
}
