/*
 * Presents CheckoutAddOrEditAddressViewModel as a recycler-view fragment in the ModalViewModel
 * activity's content_frame, kept on the back stack, using the fragment_form_list layout; nothing
 * else differs from the base fragment.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.Droid.ViewModels;
using Ralmevik.Droid.Views.Base;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using AndroidX.RecyclerView.Widget;

namespace Ralmevik.Droid.Views.Checkout
{
    [MvxFragmentPresentation(typeof(ModalViewModel), Resource.Id.content_frame, AddToBackStack = true)]
    [Register(nameof(CheckoutAddOrEditAddressFragment))]
    public class CheckoutAddOrEditAddressFragment : BaseRecyclerViewFragment<CheckoutAddOrEditAddressViewModel>
    {
        protected override int FragmentId => Resource.Layout.fragment_form_list;
    }
}
