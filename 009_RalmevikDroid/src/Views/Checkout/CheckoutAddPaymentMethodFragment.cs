/*
 * Presents CheckoutAddPaymentMethodViewModel in the ModalViewModel activity's content_frame on the
 * back stack, reusing BaseAddPaymentMethodFragment with the fragment_list_with_anchor layout.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Io.Card.Payment;
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.Droid.ViewModels;
using Ralmevik.Droid.Views.Base;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using AndroidX.RecyclerView.Widget;

namespace Ralmevik.Droid.Views.Checkout
{
    [MvxFragmentPresentation(typeof(ModalViewModel), Resource.Id.content_frame, AddToBackStack = true)]
    [Register(nameof(CheckoutAddPaymentMethodFragment))]
    public class CheckoutAddPaymentMethodFragment: BaseAddPaymentMethodFragment<CheckoutAddPaymentMethodViewModel>
    {
        protected override int FragmentId => Resource.Layout.fragment_list_with_anchor;
        /// <summary>
        /// GetRequestCode returns this public constant, so any code that matches results against
        /// CARD_SCAN_REQUEST sees the same value, 1001.
        /// </summary>
        public const int CARD_SCAN_REQUEST = 1001;
        public override int GetRequestCode() {
            return CARD_SCAN_REQUEST;
        }
    }
}
