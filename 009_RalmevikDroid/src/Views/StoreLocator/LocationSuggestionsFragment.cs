/*
 * Shows the list of location suggestions for LocationSuggestionsViewModel in content_frame, added
 * to the back stack, with all behaviour inherited from the recycler base.
 */
using Android.Runtime;
using Ralmevik.Core.ViewModels.StoreLocator;
using Ralmevik.Droid.Views.Base;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Ralmevik.Droid.Views.StoreLocator
{
    [Register("LocationSuggestionsFragment")]
    [MvxFragmentPresentation(
        FragmentContentId = Resource.Id.content_frame,
        AddToBackStack = true)]
    public class LocationSuggestionsFragment : BaseRecyclerViewFragment<LocationSuggestionsViewModel>
    {
    }
}
