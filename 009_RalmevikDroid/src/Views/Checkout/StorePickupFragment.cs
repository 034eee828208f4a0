/*
 * Shows the store pickup choices as a recycler list in the modal host's content frame, using the
 * shared recycler fragment base with the store list layout.
 */
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Android.Runtime;
using Android.Views;
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.Droid.ViewModels;
using Ralmevik.Droid.Views.Base;

namespace Ralmevik.Droid.Views.Checkout
{
    [Register(nameof(StorePickupFragment))]
    [MvxFragmentPresentation(typeof(ModalViewModel), Resource.Id.content_frame, true)]
    public class StorePickupFragment : BaseRecyclerViewFragment<StorePickupViewModel>
    {
        protected override int FragmentId => Resource.Layout.store_list_fragment;
    }
}
