/*
 * Lets the user fill in a payment card by scanning it with the card.io camera activity. The view
 * model's CardScan interaction is bound to this fragment's CardScan property in OnCreateView. Each
 * request launches the scanner under the request code the subclass supplies. OnActivityResult then
 * picks out the result carrying that same code and passes the card number, cardholder name and
 * expiry month and year back to the view model. Results with any other code, or without scan data,
 * go on to the base handler.
 */
using Acr.UserDialogs;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Card.IO;
using Ralmevik.Core.ViewModels.Account;
using static Ralmevik.Core.Tools.Extensions.MvxViewModelExtensions;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Extensions;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Plugin.Color.Platforms.Android;
using MvvmCross.ViewModels;

namespace Ralmevik.Droid.Views.Base
{
    public abstract class BaseAddPaymentMethodFragment<TViewModel> : BaseRecyclerViewFragment<TViewModel>
        where TViewModel : AddPaymentMethodViewModel
    {
        /// <summary>
        /// Subclasses supply this code. The same value tags the scanner launch and is matched again
        /// in OnActivityResult, so it must stay constant for the fragment.
        /// </summary>
        public abstract int GetRequestCode();

        IMvxInteraction<CardScanArgs> _cardScan;
        public IMvxInteraction<CardScanArgs> CardScan
        {
            get => _cardScan;
            set
            {
                // The previous interaction is unhooked first, so rebinding does not leave the
                // handler attached twice or attached to a stale view model.
                if (_cardScan != null)
                    _cardScan.Requested -= OnCardScanRequested;

                _cardScan = value;
                _cardScan.Requested += OnCardScanRequested;
            }
        }

        

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            this.CreateBinding().For(p => p.CardScan).To<AddPaymentMethodViewModel>(vm => vm.CardScan).Apply();

            return view;
        }

        void OnCardScanRequested(object sender, MvxValueEventArgs<CardScanArgs> vargs)
        {
            // The scanner is set to require a cardholder name and to read the expiry. Manual
            // entry, the confirmation screen, the logo and the returned card image are turned off,
            // and the guide frame uses the azure color.
            Intent scanIntent = new Intent(Activity, typeof(CardIOActivity));
            scanIntent.PutExtra("io.card.payment.requireCardholderName", true);
            scanIntent.PutExtra("io.card.payment.suppressManual", true);
            scanIntent.PutExtra("io.card.payment.useCardIOLogo", false);
            scanIntent.PutExtra("io.card.payment.keepApplicationTheme", true);
            scanIntent.PutExtra("io.card.payment.guideColor", Colors.Azure.ToNative().ToArgb());
            scanIntent.PutExtra("io.card.payment.suppressConfirmation", true);
            scanIntent.PutExtra("io.card.payment.returnCardImage", false);
            scanIntent.PutExtra("io.card.payment.scanExpiry", true);
            scanIntent.PutExtra("io.card.payment.hideLogo", true);

            Activity.StartActivityForResult(scanIntent, GetRequestCode());
        }

        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            // resultCode is not checked, so any returned intent holding a scan result under the
            // matching code is accepted. A matching code with no scan data falls through to the
            // base.
            if (requestCode == GetRequestCode() && data != null && data.HasExtra("io.card.payment.scanResult"))
            {
                var cardInfo = data.GetParcelableExtra("io.card.payment.scanResult").JavaCast<CreditCard>();
                ViewModel.OnCardNumberScanned(cardInfo.CardNumber, cardInfo.CardholderName, cardInfo.ExpiryMonth, cardInfo.ExpiryYear);
                return;
            }



            base.OnActivityResult(requestCode, resultCode, data);

        }

    }
}
