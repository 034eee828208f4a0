/*
 * Store search list without a map, shown in the modal host's content frame with its own layout.
 * Back presses first hide the keyboard, then use the base handling.
 */
using Android.Runtime;
using Android.Views;
using Ralmevik.Core.ViewModels.StoreLocator;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Ralmevik.Droid.Views.StoreLocator
{

    [Register("PickupLocatorFragment")]
    [MvxFragmentPresentation(
        ActivityHostViewModelType = typeof(ViewModels.ModalViewModel),
        FragmentContentId = Resource.Id.content_frame, AddToBackStack = true)]
    public class PickupLocatorFragment: BaseStoreLocatorFragment<PickupLocatorViewModel>
    {
        protected override int FragmentId { get { return Resource.Layout.PickupLocatorFragment; } }
        public override bool OnBackPressed()
        {
            // The keyboard is hidden before the base decides the result.
            HideKeyboard();
            return base.OnBackPressed();
        }
    }
}
