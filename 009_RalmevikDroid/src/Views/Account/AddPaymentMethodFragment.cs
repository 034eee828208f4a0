/*
 * Presents the add-payment-method screen in the modal host activity. It uses the list-with-anchor
 * layout and supplies 1000 as its request code through GetRequestCode.
 */
using Android.Runtime;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.Droid.Base;
using Ralmevik.Droid.Views.Base;
using Ralmevik.Core.Services;
using Ralmevik.Droid.Services;
using Android.Content;
using Android.OS;

namespace Ralmevik.Droid.Views.Account
{
    [Register("AddPaymentMethodFragment")]
    [MvxFragmentPresentation(
        ActivityHostViewModelType = typeof(Droid.ViewModels.ModalViewModel),
        FragmentContentId = Resource.Id.content_frame,
        AddToBackStack = false)]
    public class AddPaymentMethodFragment : BaseAddPaymentMethodFragment<AddPaymentMethodViewModel>
    {
        /// <summary>
        /// The constant is public so other code can match it against the request code of a
        /// returning result; GetRequestCode returns this same value.
        /// </summary>
        public const int CARD_SCAN_REQUEST = 1000;

        protected override int FragmentId => Resource.Layout.fragment_list_with_anchor;

        public override int GetRequestCode() => CARD_SCAN_REQUEST;
    }
}
