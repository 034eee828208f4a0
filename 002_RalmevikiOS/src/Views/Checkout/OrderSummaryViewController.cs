using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Ralmevik.Core.Tools.Helpers;
using Foundation;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using PassKit;
using Ralmevik.Core.Models;
using Ralmevik.Core.Tools.Extensions;
using Newtonsoft.Json;
using System.Linq;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.Core.ViewModels.Checkout;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using Ralmevik.iOS.Helpers;
using System.Security.Cryptography;
using System.Collections;
using Newtonsoft.Json.Linq;
using Ralmevik.DTO.Salesforce;
using MvvmCross.ViewModels;
using Ralmevik.iOS.CustomControls;
using UIKit;
using Ralmevik.Core.Services.Interface;
using ValvoDor;
using Ralmevik.iOS.Views.Points;
using Microsoft.Extensions.Logging;

namespace Ralmevik.iOS.Views.Checkout
{
    /// <summary>
    /// Order summary screen: binds totals and buttons, and acts as the delegate for the Apple Pay
    /// sheet. This version's summary offers no Affirm checkout, so its Affirm button stays hidden.
    /// </summary>
    [Register(nameof(OrderSummaryViewController))]
    public class OrderSummaryViewController : BaseListViewController<OrderSummaryViewModel>, IPKPaymentAuthorizationViewControllerDelegate, IAffirmCheckoutDelegate
    {
        #region Fields

        UIBarButtonItem _backButton;

        /// <summary>
        /// Set once Apple Pay hands over a token. It is cleared when authorization starts and again
        /// once the token is handed to the view model.
        /// </summary>
        private bool _didAuthorize;

        /// <summary>
        /// The view model's pending request for a device payment: answered with the token once
        /// Apple Pay hands one over, or with null when the sheet closes without one.
        /// </summary>
        private PlatformPaymentAuthorizationArgs _authorizationArgs;

        /// <summary>
        /// What the open Apple Pay sheet shows, built from the basket when the sheet is requested.
        /// </summary>
        private OrderSummaryApplePayViewModel ApplePayViewModel { get; set; }

        #endregion

        #region Properties

        public override UITableView TableView => OrderSummaryTableView;

        /// <summary>
        /// Write-only: each bound interaction gets AuthorizeApplePay added to its Requested event;
        /// handlers are never removed.
        /// </summary>
        public IMvxInteraction<PlatformPaymentAuthorizationArgs> AuthorizePayment { 
            set => value.Requested += AuthorizeApplePay;
        }
        public override IEnumerable<ICellMapping> ViewModelMappings => OrderSummaryViewMappings.Mappings;

        /// <summary>
        /// The base list controller makes the table the whole view, so the grand total and the
        /// place-order and device-payment buttons go under the rows, in the footer.
        /// </summary>
        public override void LoadView()
        {
            base.LoadView();

            Footer.RemoveFromSuperview();
            foreach (var view in new UIView[] { GrandTotalTitleLabel, GrandTotalLabel, PlaceOrderButton, ApplePayButton, AffirmPaymentButton })
            {
                view.RemoveFromSuperview();
                Footer.AddSubview(view);
            }
            TableView.TableFooterView = Footer;
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            _backButton = new CustomLeftCloseButton(delegate
            {
                ViewModel.BackCommand.Execute();
            });

            NavigationItem.SetLeftBarButtonItems(new[] { _backButton }, false);
            ApplePayButton.Layer.CornerRadius = 8;
            ApplePayButton.ClipsToBounds = true;


            AffirmPaymentButton.Layer.CornerRadius = 8;
            AffirmPaymentButton.ClipsToBounds = true;

            // No Affirm checkout in this version: its button stays hidden.
            AffirmPaymentButton.Hidden = true;
        }

        public override void ViewWillAppear(bool animated)
        {
            base.ViewWillAppear(animated);
        }

        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<OrderSummaryViewController, OrderSummaryViewModel>();

            base.ApplyBindings();

            set.Bind(PlaceOrderButton).To(vm => vm.PlaceOrderButtonCommand);
            set.Bind(PlaceOrderButton).For(v => v.BindTitle()).To(vm => vm.PlaceOrderButtonTitle);
            set.Bind(PlaceOrderButton).For(v => v.BindVisible()).To(vm => vm.ShowStandardPaymentAnchorView);
            set.Bind(GrandTotalLabel).To(vm => vm.GrandTotal);
            set.Bind(this).For(nameof(AuthorizePayment)).To(vm => vm.AuthorizePaymentInPlatform);
            // The device button places the order too: the view model then asks for the Apple Pay
            // token through AuthorizePayment.
            set.Bind(ApplePayButton).To(vm => vm.PlaceOrderButtonCommand);
            set.Bind(ApplePayButton).For(v => v.BindVisible()).To(vm => vm.ShowDevicePaymentAnchorView);
            set.Apply();
        }

        public override void ViewDidAppear(bool animated)
        {
            base.ViewDidAppear(animated);

            // The view model reloads the basket itself each time the view appears.
        }


        #endregion

        #region Actions

        private void AuthorizeApplePay(object sender, MvxValueEventArgs<PlatformPaymentAuthorizationArgs> vargs)
        {
            _authorizationArgs = vargs.Value;

            // Requests are answered without a token while the view model shows no device button.
            if (ViewModel.ShowDevicePaymentAnchorView == false)
            {
                _authorizationArgs.OnPlatformAuthorizationResult(null);
                return;
            }

            // Shipping information is asked for only when the basket has items to ship; a
            // pickup-only basket gets the single store pickup method.
            HandleApplePayAuthorization(ViewModel.Basket.HasShipItems());
        }


        public void DidAuthorizePayment(PKPaymentAuthorizationViewController controller, PKPayment payment,
            Action<PKPaymentAuthorizationStatus> completion)
        {
            var paymentDataJson = NSString.FromData(payment.Token.PaymentData, NSStringEncoding.UTF8)?.ToString();
            // Empty payment data becomes an empty JObject, so every token lookup below gives null,
            // not an exception.
            var tokenData = string.IsNullOrEmpty(paymentDataJson) ? new JObject() : JObject.Parse(paymentDataJson);


            // Marks a token as received before the order is placed.
            // PaymentAuthorizationViewControllerDidFinish checks this flag.
            _didAuthorize = true;
            controller.Dispose();

            var deviceToken = new DevicePaymentToken()
            {
                TransactionIdentifier = payment.Token.TransactionIdentifier,
                PaymentData = new PaymentData
                {
                    Version = tokenData["version"]?.ToString(),
                    Data = tokenData["data"]?.ToString(),
                    Signature = tokenData["signature"]?.ToString(),
                    Header = new Header
                    {
                        PublicKey = tokenData["header"]?["ephemeralPublicKey"]?.ToString(),
                        KeyHash = tokenData["header"]?["publicKeyHash"]?.ToString(),
                        TransactionId = tokenData["header"]?["transactionId"]?.ToString(),
                    },
                },
                PaymentMethod = new Ralmevik.Core.Models.PaymentMethod
                {
                    DisplayName = payment.Token.PaymentMethod.DisplayName,
                    Network = payment.Token.PaymentMethod.Network,
                },
            };

            // The view model places the order with the token and reports any failure itself, so
            // the sheet is told the payment went through and the flag is cleared again. A token
            // that no request was waiting for keeps the flag, and the finish handler alerts.
            if (_authorizationArgs != null)
            {
                _authorizationArgs.OnPlatformAuthorizationResult(deviceToken);
                _authorizationArgs = null;
                _didAuthorize = false;
            }
            completion(PKPaymentAuthorizationStatus.Success);
        }

        [Export("paymentAuthorizationViewController:didSelectShippingMethod:handler:")]
        private async void DidSelectShippingMethod2(PKPaymentAuthorizationViewController controller,
            PKShippingMethod shippingMethod,
            Action<PKPaymentRequestShippingMethodUpdate> completion)
        {
            // With no grand-total item the sheet gets the current summary unchanged, and no
            // shipping cost is applied.
            if (ApplePayViewModel.GrandTotalSummaryItem == null)
            {
                completion(new PKPaymentRequestShippingMethodUpdate(ApplePayViewModel.PaymentSummaryItems));
                return;
            }

            ApplePayViewModel.ApplePayGrandTotal = await ApplePayViewModel.ApplyApplePayShippingMethod(
                shippingMethod.Identifier);

            completion(new PKPaymentRequestShippingMethodUpdate(ApplePayViewModel.PaymentSummaryItems));
        }

        [Export("paymentAuthorizationViewController:didSelectShippingContact:completion:")]
        private async void DidSelectShippingContact(PKPaymentAuthorizationViewController controller,
            PKContact contact,
            PKPaymentShippingAddressSelected completion)
        {
            var options = await ApplePayViewModel.ApplyApplePayAddressRequired(contact);

            var status = PKPaymentAuthorizationStatus.Success;

            // An address with no shipping options is reported as an invalid contact, so the sheet
            // asks for another one.
            if (options.Count == 0)
                status = PKPaymentAuthorizationStatus.InvalidShippingContact;
            completion(status,
                options.Select(o => new PKShippingMethod() {Label = o.Name, Amount = NSDecimalNumber.Zero, Identifier = o.Id}).ToArray(),
                ApplePayViewModel.PaymentSummaryItems);
        }

        /// <summary>
        /// The sheet is always dismissed. The alert appears only when a token was received and the
        /// flag was not cleared by handing it to the view model.
        /// </summary>
        public void PaymentAuthorizationViewControllerDidFinish(PKPaymentAuthorizationViewController controller)
        {
            controller.DismissViewController(true, null);
            if (!_didAuthorize)
            {
                // Closed without a token: the view model stops placing the order.
                _authorizationArgs?.OnPlatformAuthorizationResult(null);
                _authorizationArgs = null;
                return;
            }

            UIAlertView alert = new UIAlertView()
            {
                Title = Ralmevik.Core.Tools.Strings.ApplePay,
                Message = Ralmevik.Core.Tools.Strings.VerifyShippingAddress,
            };
            alert.AddButton("OK");
            alert.Show();
        }

        public void WillAuthorizePayment(PKPaymentAuthorizationViewController controller)
        {
            // Clears the flag left from any earlier attempt before a new authorization starts.
            _didAuthorize = false;
        }

        private void HandleApplePayAuthorization(bool needsShippingInfo)
        {
            ApplePayViewModel = new OrderSummaryApplePayViewModel(ViewModel.Basket);

            // The shop sells in the US; the currency is the basket's.
            var request = new PKPaymentRequest
            {
                CountryCode = "US",
                CurrencyCode = ViewModel.Basket?.Currency ?? "USD",
                
                MerchantIdentifier = "YOUR_APPLE_PAY_MERCHANT_ID",

                SupportedNetworks = new[]
                {
                    PKPaymentNetwork.Visa,
                    PKPaymentNetwork.Discover,
                    PKPaymentNetwork.MasterCard,
                    PKPaymentNetwork.Amex
                },
                MerchantCapabilities = PKMerchantCapability.ThreeDS,

                PaymentSummaryItems = ApplePayViewModel.PaymentSummaryItems,
                RequiredShippingAddressFields = needsShippingInfo
                    ? PKAddressField.Name | PKAddressField.Email | PKAddressField.PostalAddress | PKAddressField.Phone
                    : PKAddressField.None,
                ShippingType = needsShippingInfo ? PKShippingType.Shipping : PKShippingType.Delivery,
                ShippingMethods = GetShippingMethods(needsShippingInfo, ApplePayViewModel.GetShippingOptions())
            };
            

            var auth = new PKPaymentAuthorizationViewController(request) {Delegate = this};
            PresentViewController(auth, true, null);
        }
        #region Alerts
        private void ShowAuthorizationAlert()
        {

            InvokeOnMainThread(() =>
            {
                var alert = UIAlertController.Create(
                    "Ralmevik",
                    "How would you like to pay with affirm?",
                    UIAlertControllerStyle.Alert
                );

                alert.AddAction(UIAlertAction.Create(
                    "Go to cart",
                    UIAlertActionStyle.Cancel,
                    (obj) =>
                    {
                        ViewModel.BackCommand.Execute();
                    }));

                alert.AddAction(UIAlertAction.Create(
                    "Add card",
                    UIAlertActionStyle.Default,
                    (obj) =>
                    {
                        ViewModel.AddPaymentMethodButtonCommand.Execute();
                    }));
                PresentViewController(alert, true, null);
            }
            );
        }
        #endregion
        #region Affirm Delegate
        public void CheckoutCancelled(UIViewController checkoutViewController)
        {
        }
        public void CheckoutCancelled(AffirmCheckoutViewController checkoutViewController, AffirmReasonCode reasonCode)
        {
            reasonCode.ToString().Log();
        }

        public void Checkout(AffirmCheckoutViewController checkoutViewController, NSError error)
        {
        }
        public void DidFailWithError(AffirmBaseWebViewController webViewController, NSError error)
        {
            error.LocalizedDescription.Log();
        }
        #endregion
        /// <summary>
        /// With shipping not needed, returns a single zero-cost store pickup method and ignores the
        /// options passed in.
        /// </summary>
        private PKShippingMethod[] GetShippingMethods(bool needsShippingInfo,
            List<PlatformShippingOption> shippingOptions)
        {
            if (!needsShippingInfo)
            {
                return new[]
                {
                    new PKShippingMethod()
                    {
                        Label = Ralmevik.Core.Tools.Strings.StorePickup,
                        Amount = NSDecimalNumber.Zero,
                        Identifier = Ralmevik.DTO.Enums.DeliveryMethod.PickUpAtStore.ToString()
                    }
                };
            }


            var pkShippingMethods = shippingOptions.Select(shippingOption =>
            {
                NSDecimalNumber pkdm = new NSDecimalNumber(shippingOption.Price.ToString(CultureInfo.InvariantCulture));
                return new PKShippingMethod() {Label = shippingOption.Name, Amount = pkdm, Identifier = shippingOption.Id};
            }).ToArray();

            return pkShippingMethods;
        }
        #endregion

        private class ApplePayPaymentData
        {
            private string _version;
            private string _data;
            private string _signature;
            private ApplePayHeader _header;

            public string version
            {
                set { _version = value; }
            }

            public string data
            {
                set { _data = value; }
            }

            public string signature
            {
                set { _signature = value; }
            }

            public ApplePayHeader header
            {
                set { _header = value; }
            }
        }

        private class ApplePayHeader
        {
            private string _ephemeralPublicKey;
            private string _publicKeyHash;
            private string _transactionId;

            public string ephemeralPublicKey
            {
                set { _ephemeralPublicKey = value; }
            }

            public string publicKeyHash
            {
                set { _publicKeyHash = value; }
            }

            public string transactionId
            {
                set { _transactionId = value; }
            }
        }

        private class ApplePayPaymentMethod
        {
            private string _displayName;
            private string _network;
            private string _type;

            public string displayName
            {
                set { _displayName = value; }
            }

            public string network
            {
                set { _network = value; }
            }

            public string type
            {
                set { _type = value; }
            }
        }

        #region Outlets

        [Outlet]
        private UIView affirmHolderView { get; set; }

        [Outlet]
        private UIButton AffirmPaymentButton { get; set; }

        [Outlet]
        private UIStackView AnchorStackView { get; set; }

        [Outlet]
        private PKPaymentButton ApplePayButton { get; set; }

        [Outlet]
        private UIStackView ApplePayStackView { get; set; }

        [Outlet]
        private UIView Footer { get; set; }

        [Outlet]
        private UILabel GrandTotalLabel { get; set; }

        [Outlet]
        private UILabel GrandTotalTitleLabel { get; set; }

        [Outlet]
        private UITableView OrderSummaryTableView { get; set; }

        [Outlet]
        private RoundedCornerButton PlaceOrderButton { get; set; }

        private void ReleaseDesignerOutlets()
        {
            if (affirmHolderView != null)
            {
                affirmHolderView.Dispose();
                affirmHolderView = null;
            }

            if (AffirmPaymentButton != null)
            {
                AffirmPaymentButton.Dispose();
                AffirmPaymentButton = null;
            }

            if (AnchorStackView != null)
            {
                AnchorStackView.Dispose();
                AnchorStackView = null;
            }

            if (ApplePayButton != null)
            {
                ApplePayButton.Dispose();
                ApplePayButton = null;
            }

            if (ApplePayStackView != null)
            {
                ApplePayStackView.Dispose();
                ApplePayStackView = null;
            }

            if (Footer != null)
            {
                Footer.Dispose();
                Footer = null;
            }

            if (GrandTotalLabel != null)
            {
                GrandTotalLabel.Dispose();
                GrandTotalLabel = null;
            }

            if (GrandTotalTitleLabel != null)
            {
                GrandTotalTitleLabel.Dispose();
                GrandTotalTitleLabel = null;
            }

            if (OrderSummaryTableView != null)
            {
                OrderSummaryTableView.Dispose();
                OrderSummaryTableView = null;
            }

            if (PlaceOrderButton != null)
            {
                PlaceOrderButton.Dispose();
                PlaceOrderButton = null;
            }
        }

        #endregion
    }
}
