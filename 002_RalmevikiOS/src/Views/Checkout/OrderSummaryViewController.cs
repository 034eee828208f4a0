/*
 * Shows the order summary as a table whose footer holds the grand total and the place-order, Apple
 * Pay and Affirm buttons, all bound to the view model. For Apple Pay the view model raises
 * AuthorizePayment; this controller presents the payment sheet as its delegate, builds an
 * OrderPaymentCardRequest from the token for PlaceOrderWithApplePay, then shows an error or clears
 * its state. The sheet callbacks share _didAuthorize and _authorizationArgs and expect the order
 * WillAuthorizePayment, DidAuthorizePayment, then the finish callback. For Affirm the view model
 * raises AuthorizeAffirmPayment, the checkout page loads, and the Affirm Checkout callback places
 * the order with the returned token.
 */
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
    [Register(nameof(OrderSummaryViewController))]
    public partial class OrderSummaryViewController : BaseListViewController<OrderSummaryViewModel>, IPKPaymentAuthorizationViewControllerDelegate, IAffirmCheckoutDelegate
    {
        #region Fields

        /// <summary>
        /// Built in ViewDidLoad; its tap calls ViewModel.GoBack.
        /// </summary>
        UIBarButtonItem _backButton;

        /// <summary>
        /// Set once Apple Pay hands over a token. It is cleared when authorization starts and again
        /// after an order that did not fail.
        /// </summary>
        private bool _didAuthorize;
        /// <summary>
        /// Set to true in the Affirm Checkout callback, before the receipt loads and the order is
        /// placed.
        /// </summary>
        private bool _didAuthorizeAffirm;

        /// <summary>
        /// The view model's pending request for a device payment: answered with null when the sheet
        /// closes without a token, so the order being placed stops waiting.
        /// </summary>
        private PlatformPaymentAuthorizationArgs _authorizationArgs;

        #endregion

        #region Properties

        /// <summary>
        /// The base list controller works on this outlet table rather than its own.
        /// </summary>
        public override UITableView TableView => OrderSummaryTableView;

        /// <summary>
        /// Setter-only binding target: each interaction the binding assigns gets AuthorizeApplePay
        /// added to its Requested event.
        /// </summary>
        public IMvxInteraction<PlatformPaymentAuthorizationArgs> AuthorizePayment { 
            set => value.Requested += AuthorizeApplePay;
        }
        /// <summary>
        /// Same pattern for Affirm: AuthorizeAffirmPay is added to the assigned interaction's
        /// Requested event.
        /// </summary>
        public IMvxInteraction<PlatformPaymentAffirmAuthorizationArgs> AuthorizeAffirmPayment { 
            set => value.Requested += AuthorizeAffirmPay;
        }
        public override IEnumerable<ICellMapping> ViewModelMappings => OrderSummaryViewMappings.Mappings;

        /// <summary>
        /// The base list controller makes the table the whole view, so the grand total and the
        /// place-order and device-payment buttons go under the rows, in the footer.
        /// </summary>
        public override void LoadView()
        {
            base.LoadView();

            // The footer leaves its xib position first; the loop then moves the total labels and
            // the three payment buttons into it, so they scroll with the rows instead of staying
            // fixed.
            Footer.RemoveFromSuperview();
            foreach (var view in new UIView[] { GrandTotalTitleLabel, GrandTotalLabel, PlaceOrderButton, ApplePayButton, AffirmPaymentButton })
            {
                view.RemoveFromSuperview();
                Footer.AddSubview(view);
            }
            // A table footer takes the height of the view's current frame, so the footer's xib
            // height sets how much space these controls get.
            TableView.TableFooterView = Footer;
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            _backButton = new CustomLeftCloseButton(delegate
            {
                ViewModel.GoBack();
            });

            NavigationItem.SetLeftBarButtonItems(new[] { _backButton }, false);
            // 8-point corners, clipped so the button content follows them; the Affirm button gets
            // the same.
            ApplePayButton.Layer.CornerRadius = 8;
            ApplePayButton.ClipsToBounds = true;


            AffirmPaymentButton.Layer.CornerRadius = 8;
            AffirmPaymentButton.ClipsToBounds = true;

            // The shared Affirm helper starts switched off; its enabled state is otherwise driven
            // by the IsAvailable binding.
            AffirmHelper.Instance.SetIsEnabled(false);
        }

        public override void ViewWillAppear(bool animated)
        {
            base.ViewWillAppear(animated);
            // Digital orders restyle the table background, Affirm width and footer on every
            // appearance; other orders leave these untouched.
            if(_viewModel.DigitalOrder)
            {
                OrderSummaryTableView.BackgroundView.BackgroundColor= new UIColor(red: 255, green: 255, blue:255, alpha: 1);
                AffirmHelper.Instance.CustomWidth = 200;
                Footer.MakeColor(3);
            }
        }

        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<OrderSummaryViewController, OrderSummaryViewModel>();

            // The base bindings are applied too; this set is applied only at the end, after all
            // its bindings are added.
            base.ApplyBindings();

            set.Bind(PlaceOrderButton).To(vm => vm.PlaceOrderButtonCommand);
            set.Bind(PlaceOrderButton).For(v => v.BindTitle()).To(vm => vm.PlaceOrderButtonTitle);
            // Place-order shows when the standard payment anchor does; the Apple Pay and Affirm
            // buttons below are hidden through the BoolToVisibility converter instead.
            set.Bind(PlaceOrderButton).For(v => v.BindVisible()).To(vm => vm.ShowStandardPaymentAnchorView);
            set.Bind(GrandTotalLabel).To(vm => vm.GrandTotal);
            set.Bind(this).For(nameof(AuthorizePayment)).To(vm => vm.AuthorizePaymentInPlatform);
            set.Bind(this).For(nameof(AuthorizeAffirmPayment)).To(vm => vm.AuthorizeAffirmPayInteraction);
            set.Bind(AffirmPaymentButton).To(vm => vm.AuthorizeAffirmCommand);
            // The device button places the order too: the view model then asks for the Apple Pay
            // token through AuthorizePayment.
            set.Bind(ApplePayButton).To(vm => vm.PlaceOrderButtonCommand);
            set.Bind(ApplePayButton).For(v=>v.BindHidden()).To(vm => vm.ShowDevicePaymentAnchorView).WithConversion("BoolToVisibility");
            set.Bind(AffirmPaymentButton).For(v => v.BindHidden()).To(vm => vm.IsAvailable).WithConversion("BoolToVisibility");
            // The screen title follows AffirmMonthlyPayment through the StringFor converter.
            set.Bind(this).For(v => v.Title).To(vm => vm.AffirmMonthlyPayment).WithConversion("StringFor");
            // These four target the AffirmHelper singleton, so they change state every user of
            // that helper sees: width, bottom text, eligibility image and enabled flag.
            set.Bind(AffirmHelper.Instance).For(a => a.CustomWidth).To(vm => vm.AffirmCustomWidth);
            set.Bind(AffirmHelper.Instance).For(a => a.BottomText).To(vm => vm.AffirmMonthlyPayment);
            set.Bind(AffirmHelper.Instance).For(a => a.BindEligibilityImageName()).To(vm => vm.AffirmMonthlyPayment).WithConversion("AffirmUIImage");
            set.Bind(AffirmHelper.Instance).For(v => v.SetIsEnabled()).To(vm => vm.IsAvailable).WithConversion("SetIsEnabled");
            set.Apply();
        }

        public override void ViewDidAppear(bool animated)
        {
            base.ViewDidAppear(animated);

            // Runs on every appearance, not only the first: the Affirm checkout is set up again
            // and the cart refreshed.
            ViewModel.InitializeAffirmPaymentWithCardCheckout();
            ViewModel.UpdateCart();
        }


        #endregion

        #region Actions

        private void AuthorizeApplePay(object sender, MvxValueEventArgs<PlatformPaymentAuthorizationArgs> vargs)
        {
            // Kept in the field so both the early answer below and
            // PaymentAuthorizationViewControllerDidFinish can reach the request.
            _authorizationArgs = vargs.Value;
            // Requests are ignored while the view model reports Apple Pay unavailable.
            // They are answered without a token, so the order being placed stops waiting.
            if (_viewModel.ShowDevicePaymentAnchorView == false)
                _authorizationArgs.OnPlatformAuthorizationResult(null);
            if (_viewModel.ShowDevicePaymentAnchorView == false)
                return;

            // Otherwise the sheet opens, asking for shipping details only when the request says
            // they are needed.
            HandleApplePayAuthorization(vargs.Value.NeedsShippingInfo);
        }

        private void AuthorizeAffirmPay(object sender, MvxValueEventArgs<PlatformPaymentAffirmAuthorizationArgs> vargs)
        {
            // Affirm requests are dropped while IsAvailable is false, with nothing sent back
            // through the arguments; otherwise the summary is marked viewed and the checkout page
            // loads.
            if (_viewModel.IsAvailable == false)
                return;
            _viewModel.MarkOrderSummaryViewed();
            HandleAffirmPayAuthorization();
        }

        public void DidAuthorizePayment(PKPaymentAuthorizationViewController controller, PKPayment payment,
            Action<PKPaymentAuthorizationStatus> completion)
        {
            // The token's payment data is read as UTF-8 JSON; an empty payload becomes an empty
            // object, so every lookup below yields null, while text that is not JSON makes
            // JObject.Parse throw.
            var paymentDataJson = NSString.FromData(payment.Token.PaymentData, NSStringEncoding.UTF8)?.ToString();
            var tokenData = string.IsNullOrEmpty(paymentDataJson) ? new JObject() : JObject.Parse(paymentDataJson);

            var orderPaymentCardRequest = new OrderPaymentCardRequest();
            orderPaymentCardRequest.TransactionId = payment.Token.TransactionIdentifier;
            // PaymentMethod always carries the MasterCard description constant; the card's real
            // network goes in TokenPaymentNetwork.
            orderPaymentCardRequest.PaymentMethod = PlatformConstants.MasterCardDescription;
            // Missing keys give null through the ?. chain; publicKeyHash comes from the nested
            // header object.
            orderPaymentCardRequest.Signature = tokenData["signature"]?.ToString();
            orderPaymentCardRequest.TokenPaymentNetwork = payment.Token.PaymentMethod.Network;
            orderPaymentCardRequest.PaymentDetail = new PaymentDetail()
            {
                Data = tokenData["data"]?.ToString(),
                Visa = new PaymentDetail.VisaPayment()
                {
                    PublicKeyHash = tokenData["header"]?["publicKeyHash"]?.ToString()
                },
            };

            // Set here so the finish callback knows a token arrived; it is cleared again only when
            // HandleAuthorizationStatusCompletion finds no failed order.
            _didAuthorize = true;
            controller.Dispose();

            // Collects the same token fields under device-payment names, with the JSON version as
            // CryptogramStatus.
            var deviceToken = new DevicePaymentData()
            {
                TransactionIdentifier = payment.Token.TransactionIdentifier,
                PaymentData = paymentDataJson,
                PaymentNetwork = payment.Token.PaymentMethod.Network,
                CryptogramStatus = tokenData["version"]?.ToString(),
                PaymentSignature = tokenData["signature"]?.ToString(),
                PaymentPublicKeyHash = tokenData["header"]?["publicKeyHash"]?.ToString(),
            };

            // ContinueWith runs whether the order succeeded or threw; on the main thread the HUD
            // closes and the sheet is always told Success, leaving failures to
            // HandleAuthorizationStatusCompletion.
            ViewModel.PlaceOrderWithApplePay(orderPaymentCardRequest).ContinueWith(t =>
            {
                InvokeOnMainThread(() =>
                {
                    HUDIndicator.Shared.Dismiss();
                    completion(PKPaymentAuthorizationStatus.Success);
                    HandleAuthorizationStatusCompletion();
                });
            });
        }

        /// <summary>
        /// Export binds the shipping-method selector. Without a grand total item the current
        /// summary items go back unchanged; otherwise the view model prices the chosen method by
        /// identifier, the new total is stored, and the updated items are returned.
        /// </summary>
        [Export("paymentAuthorizationViewController:didSelectShippingMethod:handler:")]
        private async void DidSelectShippingMethod2(PKPaymentAuthorizationViewController controller,
            PKShippingMethod shippingMethod,
            Action<PKPaymentRequestShippingMethodUpdate> completion)
        {
            if (ViewModel.ApplePayViewModel.GrandTotalSummaryItem == null)
            {
                completion(new PKPaymentRequestShippingMethodUpdate(ViewModel.ApplePayViewModel.PaymentSummaryItems));
                return;
            }

            ViewModel.ApplePayViewModel.ApplePayGrandTotal = await ViewModel.ApplyApplePayShippingMethod(
                shippingMethod.Identifier);

            completion(new PKPaymentRequestShippingMethodUpdate(ViewModel.ApplePayViewModel.PaymentSummaryItems));
        }

        [Export("paymentAuthorizationViewController:didSelectShippingContact:completion:")]
        private async void DidSelectShippingContact(PKPaymentAuthorizationViewController controller,
            PKContact contact,
            PKPaymentShippingAddressSelected completion)
        {
            // An empty option list marks the contact invalid; each option becomes a zero-cost
            // shipping method labelled by name and keyed by id, so two options give Success with
            // two methods of amount 0.
            var options = await ViewModel.ApplyApplePayAddressRequired(contact);

            var status = PKPaymentAuthorizationStatus.Success;

            if (options.Count == 0)
                status = PKPaymentAuthorizationStatus.InvalidShippingContact;
            completion(status,
                options.Select(o => new PKShippingMethod() {Label = o.Name, Amount = NSDecimalNumber.Zero, Identifier = o.Id}).ToArray(),
                ViewModel.ApplePayViewModel.PaymentSummaryItems);
        }

        /// <summary>
        /// The sheet is always dismissed. The alert appears only when a token was received and the
        /// order failed, so the flag was not cleared.
        /// </summary>
        public void PaymentAuthorizationViewControllerDidFinish(PKPaymentAuthorizationViewController controller)
        {
            controller.DismissViewController(true, null);
            if (!_didAuthorize)
            {
                // Closed without a token: the view model stops placing the order. After an order
                // that did not fail the token was handed over already, and this answer is ignored.
                _authorizationArgs?.OnPlatformAuthorizationResult(null);
                _authorizationArgs = null;
                return;
            }

            // The alert text is the invalid-address message from AppStrings.
            UIAlertView alert = new UIAlertView()
            {
                Title = StringsProvider.AppStrings._applePayErrorTitle,
                Message = StringsProvider.AppStrings._applePayInvalidAddress,
            };
            alert.AddButton("OK");
            alert.Show();
        }

        public void WillAuthorizePayment(PKPaymentAuthorizationViewController controller)
        {
            _didAuthorize = false;
        }
        private void HandleAffirmPayAuthorization()
        {
            try
            {
                // The Affirm checkout URL from the view model is loaded by the helper service on
                // the main thread.
                InvokeOnMainThread(() =>
                {
                    _viewModel.AffirmHelperService.LoadCheckoutPage(ViewModel.AffirmCheckout.Checkout.CheckoutUrl);                    
                });
            }
            catch (Exception exc)
            {

            }
        }

        private void HandleApplePayAuthorization(bool needsShippingInfo)
        {
            // A fresh Apple Pay view model from the current basket each time; the shipping
            // callbacks read this instance for totals and summary items.
            ViewModel.ApplePayViewModel = new OrderSummaryApplePayViewModel(ViewModel.Basket);

            // Country, currency, merchant id and application data are looked up by key in
            // EnvAppConfig; a missing key or null config leaves that value null, and application
            // data is set only when a string was found.
            var request = new PKPaymentRequest
            {
                CountryCode = _loginManager.EnvAppConfig?.FirstOrDefault(x => x.ConfigKey == BrandingKey.APPLE_PAY_COUNTRY_CODE)?.ConfigValue,
                CurrencyCode = _loginManager.EnvAppConfig?.FirstOrDefault(x => x.ConfigKey == BrandingKey.APPLE_PAY_CURRENCY_CODE)?.ConfigValue,
                
                MerchantIdentifier = _loginManager.EnvAppConfig?.FirstOrDefault(x => x.ConfigKey == BrandingKey.APPLE_PAY_MERCHANT_IDENTIFIER)?.ConfigValue,

                SupportedNetworks = new[]
                {
                    PKPaymentNetwork.Visa,
                    PKPaymentNetwork.Discover,
                    PKPaymentNetwork.MasterCard,
                    PKPaymentNetwork.Amex
                },
                MerchantCapabilities = PKMerchantCapability.ThreeDS,
                ApplicationData =
                    _loginManager.EnvAppConfig?.FirstOrDefault(x => x.ConfigKey == BrandingKey.APPLE_PAY_APPLICATION_DATA)?.ConfigValue is string applicationData ? NSData.FromString(applicationData) : null,

                PaymentSummaryItems = ViewModel.ApplePayViewModel.PaymentSummaryItems,
                RequiredShippingAddressFields = needsShippingInfo
                    ? PKAddressField.Name | PKAddressField.Email | PKAddressField.PostalAddress | PKAddressField.Phone
                    : PKAddressField.None,
                ShippingType = needsShippingInfo ? PKShippingType.Shipping : PKShippingType.Delivery,
                ShippingMethods = GetShippingMethods(needsShippingInfo, ViewModel.ApplePayViewModel.GetShippingOptions())
            };
            

            // With shipping, name, email, postal address and phone are required and the type is
            // Shipping; without, no fields are required, the type is Delivery and the only method
            // is store pickup. This controller is the sheet's delegate, so the callbacks above
            // receive its events.
            var auth = new PKPaymentAuthorizationViewController(request) {Delegate = this};
            PresentViewController(auth, true, null);
        }
        #region Alerts
        /// <summary>
        /// Two choices: Go to cart runs GoToCartCommand; Add card browses the pack-a-point product
        /// category without popping.
        /// </summary>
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
                        ViewModel.GoToCartCommand.Execute();
                    }));

                alert.AddAction(UIAlertAction.Create(
                    "Add card",
                    UIAlertActionStyle.Default,
                    (obj) =>
                    {
                        this._viewModel.BrowseProductCategoryCommand.Execute(new BrowseProductCategoryOptions() { CategoryName = Ralmevik.DTO.Constants.Network.PACK_A_POINT_CATEGORY_NAME, IsPop = false });
                    }));
                PresentViewController(alert, true, null);
            }
            );
        }
        /// <summary>
        /// Marks the summary viewed before the alert. Add card sets the category options off the
        /// main thread, then pushes a PackAPointViewController that shares this view model; Pay
        /// with application sets up the Affirm checkout again.
        /// </summary>
        private void ShowAffirmAuthorizationAlert()
        {
            _viewModel.MarkOrderSummaryViewed();
            InvokeOnMainThread(() =>
            {
                var alert = UIAlertController.Create(
                    "Ralmevik",
                    "How would you like to pay with affirm?",
                    UIAlertControllerStyle.Alert
                );

                alert.AddAction(UIAlertAction.Create(
                    "Add card",
                    UIAlertActionStyle.Cancel,
                    (obj) =>
                    {
                        ExecuteOnBackground(() =>
                        {
                            _viewModel.CategoryOptions = new BrowseProductCategoryOptions() { CategoryName = Ralmevik.DTO.Constants.Network.PACK_A_POINT_CATEGORY_NAME, IsPop = false };
                            InvokeOnMainThread(() =>
                            {
                                NavigationController.PushViewController(
                                    new PackAPointViewController()
                                    {
                                        ViewModel = _viewModel,
                                    },
                                    true);
                            });
                        }, InvokeOnMainThread);
                    }));

                alert.AddAction(UIAlertAction.Create(
                    "Pay with application",
                    UIAlertActionStyle.Default,
                    (obj) =>
                    {
                        ViewModel.InitializeAffirmPaymentWithCardCheckout();
                    }));
                PresentViewController(alert, true, null);
            }
            );
        }
        #endregion
        #region Affirm Delegate
        /// <summary>
        /// The HUD shows at once; on a background thread Task.WaitAll blocks until the receipt
        /// loads and the order is placed with the token, in that order, and only then are the
        /// Affirm view and HUD dismissed on the main thread.
        /// </summary>
        public void Checkout(AffirmCheckoutViewController checkoutViewController, string checkoutToken)
        {
            Logger.LogTrace("AFFIRM :: Checkout");
            HUDIndicator.Shared.Show();
            ExecuteOnBackground(() =>
            {
                Task.WaitAll(Task.Run(async () =>
                {
                    _didAuthorizeAffirm = true;
                    await ViewModel.LoadReceipt();
                    await ViewModel.PlaceOrderWithAffirm(checkoutToken);
                    InvokeOnMainThread(() =>
                    {
                        checkoutViewController.DismissViewController(true, null);
                        HUDIndicator.Shared.Dismiss();
                    });
                }));
            }, InvokeOnMainThread);
        }
        /// <summary>
        /// Only logs the current Affirm checkout id.
        /// </summary>
        public void VcnCheckout(UIViewController checkoutViewController, ValvoDor.AffirmCreditCard creditCard)
        {
            Logger.LogTrace($"AFFIRM :: VirtualCardNumber {ViewModel.AffirmCheckout.Checkout.Id}");
        }
        public void CheckoutCancelled(UIViewController checkoutViewController)
        {
        }
        /// <summary>
        /// Logs the reason code; nothing else reacts to the cancel.
        /// </summary>
        public void CheckoutCancelled(AffirmCheckoutViewController checkoutViewController, AffirmReasonCode reasonCode)
        {
            LogDebug(reasonCode.ToNSString());
        }

        public void Checkout(AffirmCheckoutViewController checkoutViewController, NSError error)
        {
        }
        /// <summary>
        /// Logs the error's description only.
        /// </summary>
        public void DidFailWithError(AffirmBaseWebViewController webViewController, NSError error)
        {
            LogDebug(error.LocalizedDescription);
        }
        #endregion
        private PKShippingMethod[] GetShippingMethods(bool needsShippingInfo,
            List<PlatformShippingOption> shippingOptions)
        {
            // Without shipping, the options are ignored and a single zero-cost store-pickup method
            // is offered.
            if (!needsShippingInfo)
            {
                return new[]
                {
                    new PKShippingMethod()
                    {
                        Label = DTO.Constants.ApplePay.STORE_PICKUP_TITLE,
                        Amount = NSDecimalNumber.Zero,
                        Identifier = DTO.Constants.ApplePay.STORE_PICKUP_ID
                    }
                };
            }


            var pkShippingMethods = shippingOptions.Select(shippingOption =>
            {
                // Prices go through double and the invariant culture, so a 4.99 price becomes the
                // string 4.99 with a dot on any device locale before NSDecimalNumber parses it; a
                // null price becomes zero.
                NSDecimalNumber pkdm = shippingOption.Price != null
                    ? new NSDecimalNumber(((double) shippingOption.Price).ToString(CultureInfo.InvariantCulture))
                    : NSDecimalNumber.Zero;
                return new PKShippingMethod() {Label = shippingOption.Name, Amount = pkdm, Identifier = shippingOption.Id};
            }).ToArray();

            return pkShippingMethods;
        }
        #endregion

        /// <summary>
        /// Properties are lowercase to match the token JSON's top-level keys; values can be set but
        /// not read back.
        /// </summary>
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

        /// <summary>
        /// Same shape for the token's header object.
        /// </summary>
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

        /// <summary>
        /// Same shape for a payment method's display name, network and type.
        /// </summary>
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

        #region Helpers

        /// <summary>
        /// Runs on the main thread after every Apple Pay order attempt.
        /// </summary>
        void HandleAuthorizationStatusCompletion()
        {            
            // Runs only when an error response exists and the order is not marked successful. Error
            // data that is not JSON, or has no "message" field, shows the generic error text.
            if (ViewModel.HttpErrorResponse != null && ViewModel.IsSuccessOrder != true)
            {
                JObject jObj = null;
                try { jObj = JObject.Parse(ViewModel.HttpErrorResponse.Data); }
                catch (JsonReaderException) { }
                // The view model is reset before the message is read and shown.
                ViewModel.ResetOnFailedPlaceOrder();
                var message = jObj?["message"];
                // A timed wait on an event that is never signalled: it blocks the calling thread,
                // here the main thread, for 66 ms before the error shows.
                new System.Threading.ManualResetEvent(false).WaitOne((int) TimeSpan.FromMilliseconds(66).TotalMilliseconds);
                // For error data {"message":"Card declined"} the alert shows Card declined.
                ViewModel.ShowPaymentError(message?.ToString() ?? Ralmevik.Core.Tools.Strings.Something_Went_Wrong);
            }
            else
            {
                // Clears the flag after an order that did not fail, so closing the sheet shows no
                // error and later payment attempts start from a clean state.
                _didAuthorize = false;
            }
        }

        #endregion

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

        /// <summary>
        /// Disposes each outlet that is set and nulls it, so calling this twice is harmless.
        /// </summary>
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
