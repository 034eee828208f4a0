/*
 * Drives the checkout payment screen: a table filled from the view model's cell mappings, plus two
 * payment flows, the Apple Pay sheet and an Affirm checkout page. The view model starts each flow
 * through an interaction bound to AuthorizePayment or AuthorizeAffirmPayment, whose setters
 * subscribe AuthorizeApplePay and AuthorizeAffirmPay. While the Apple Pay sheet is open, its
 * shipping contact and shipping method callbacks ask the view model for options or a recalculation
 * and rebuild the summary items from line items, surcharge, tax and total. Approval packs the
 * token into DevicePaymentData and passes it to ViewModel.AuthorizePayment. The _didAuthorize and
 * _didAuthorizeAffirm flags are cleared before each flow is presented and set on success, so the
 * dismissal handlers can tell approval from cancellation; a cancellation adds CANCELLED to
 * AuthorizationErrors and calls NoticeToProceed.
 */
using CoreAnimation;

using Foundation;

using UIKit;
using PassKit;
using ValvoDor;
using Shiny;

using System;
using System.Linq;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Formats.Asn1;

using Newtonsoft.Json;

using BouncyCastle = Org.BouncyCastle.Crypto;
using BouncyX509 = Org.BouncyCastle.X509;

using CoreGraphics;
using CoreFoundation;
using UniformTypeIdentifiers;

using Ralmevik.Core.Exceptions;
using Ralmevik.Core.Models;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Checkout;

using Ralmevik.DTO.Helpers;
using Ralmevik.DTO.Salesforce;

using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Presenters.PresentationAttributes;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.View.Cells;
using Ralmevik.iOS.ViewModels;
using Ralmevik.iOS.Views.BrickcizerCategory;

using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using MvvmCross.Base;
using MvvmCross.ViewModels;

namespace Ralmevik.iOS.Views.Checkout
{
    [MvxModalPresentation(WrapInNavigationController = true)]
    [Register("CheckoutPaymentViewController")]
    public partial class CheckoutPaymentViewController : BaseListViewController<CheckoutPaymentViewModel>, IPKPaymentAuthorizationViewControllerDelegate, IAffirmCheckoutDelegate
    {
        #region HELPERS
        /// <summary>
        /// Shape of the Apple Pay token's payment data; the properties carry the token's lowercase
        /// JSON keys, so the parsed values serialize again under the same names.
        /// </summary>
        private class ApplePayPaymentData
        {
            string _version;
            string _data;
            string _signature;
            ApplePayHeader _header;

            /// <summary>
            /// DidAuthorizePayment fills an instance from the token's PaymentData JSON through
            /// ParseJSON and stores it as DevicePaymentData.Data.
            /// </summary>
            public string version { get => _version; set => _version = value; }
            public string data { get => _data; set => _data = value; }
            public string signature { get => _signature; set => _signature = value; }
            public ApplePayHeader header { get => _header; set => _header = value; }
        }

        /// <summary>
        /// Header block nested inside ApplePayPaymentData, read and written in the same way; its
        /// keys are named outright, so the app's snake_case default does not rename them.
        /// </summary>
        private class ApplePayHeader
        {
            string _ephemeralPublicKey;
            string _publicKeyHash;
            string _transactionId;

            [JsonProperty("ephemeralPublicKey")]
            public string ephemeralPublicKey { get => _ephemeralPublicKey; set => _ephemeralPublicKey = value; }
            [JsonProperty("publicKeyHash")]
            public string publicKeyHash { get => _publicKeyHash; set => _publicKeyHash = value; }
            [JsonProperty("transactionId")]
            public string transactionId { get => _transactionId; set => _transactionId = value; }
        }

        private class ApplePayPaymentMethod
        {
            string _displayName;
            string _network;
            string _type;
            public string displayName { set => _displayName = value; }
            public string network { set => _network = value; }
            public string type { set => _type = value; }
        }
        #endregion

        #region FIELDS

        /// <summary>
        /// Holds an interaction only when the setter accepted it, that is when the table was
        /// already in a view hierarchy; otherwise it stays null.
        /// </summary>
        IMvxInteraction<ExpandCellArgs> _expandCellAnimation;
        private UIBarButtonItem _backButton;

        // used to fix a bug where intentionally cancelling a pay
        // with applepay confirmation shows a failure alert.
        private bool _didAuthorize = false;
        /// <summary>
        /// Cleared just before the Affirm page is presented and by every Affirm failure or cancel
        /// callback, and set to true only in the Checkout overload that receives a token;
        /// HandleAffirmPayAuthorization reads it to choose between the success alert and the
        /// cancellation path.
        /// </summary>
        private bool _didAuthorizeAffirm = false;


        #endregion

        #region PROPERTIES
        public IMvxInteraction<ExpandCellArgs> ExpandCellAnimation
        {
            get => _expandCellAnimation;
            set
            {
                // A value bound while CheckoutTableView is null or not yet in a superview is
                // dropped, so ExpandCell is never subscribed for it; each accepted value adds its
                // own Requested subscription.
                if (CheckoutTableView != null && this.CheckoutTableView.Superview != null)
                {
                    _expandCellAnimation = value;
                    _expandCellAnimation.Requested += ExpandCell;
                }
            }
        }

        /// <summary>
        /// Routes the base list controller's table to the outlet, which ExpandCell also reads
        /// through this property.
        /// </summary>
        public override UITableView TableView => CheckoutTableView;

        public IMvxInteraction<PlatformPaymentAuthorizationArgs> AuthorizePayment
        {
            // Only named by the binding; the interaction is not kept.
            get => null;
            set
            {
                // Each value the binding sets adds AuthorizeApplePay to its Requested event; a
                // null value would throw NullReferenceException here.
                value.Requested += AuthorizeApplePay;
            }
        }

        /// <summary>
        /// Same pattern as AuthorizePayment, subscribing AuthorizeAffirmPay to each bound
        /// interaction instead.
        /// </summary>
        public IMvxInteraction<PlatformPaymentAffirmAuthorizationArgs> AuthorizeAffirmPayment
        {
            get => null;
            set
            {
                value.Requested += AuthorizeAffirmPay;
            }
        }

        #endregion
        #region UI LIFECYCLE EVENTS
        /// <summary>
        /// Wraps the view model in a table source built by TableViewCellFactory from
        /// ViewModelMappings; the empty footer view stops UIKit drawing separator lines under the
        /// last row, and ReloadData shows the rows from the new source.
        /// </summary>
        public override void ViewDidLoad()
        {
            Title = "Checkout";

            base.ViewDidLoad();

            // initilize the tableview for the checkout screen
            var cellFactory = new TableViewCellFactory(CheckoutTableView, ViewModelMappings);
            WrappedDataSource = cellFactory.CreateTableViewSourceFor(ViewModel);
            CheckoutTableView.Source = WrappedDataSource;
            CheckoutTableView.TableFooterView = new UIView();
            CheckoutTableView.ReloadData();
        }

        public override void ViewWillAppear(bool animated)
        {
            base.ViewWillAppear(animated);
        }

        public override void ViewDidAppear(bool animated)
        {
            // OnViewAppeared is signalled only when the table is not hidden and a view model is
            // bound, so a hidden table leaves the view model unnotified.
            base.ViewDidAppear(animated);

            // notify the viewmodel that the view finished appearing
            if (!TableView.Hidden && ViewModel != null)
                ViewModel.OnViewAppeared();
        }
        #endregion
        #region INTERACTIONS
        /// <summary>
        /// Looks up the visible cell at the requested section and row and returns without changes
        /// if it is off screen. Within one BeginUpdates/EndUpdates pass it closes the first other
        /// visible cell that is expanded and flips the target's IsExpanded, so the table animates
        /// both height changes together; a second request for the same cell closes it.
        /// </summary>
        private void ExpandCell(object sender, MvxValueEventArgs<ExpandCellArgs> vargs)
        {
            var cellComponent = vargs.Value.ComponentIndex;

            // Only visible cells are searched, so an expanded cell scrolled off screen is neither
            // found as the target nor closed.
            var componentCells = TableView.VisibleCells.OfType<ComponentListTableCel>().ToList();

            var componentCell =
                componentCells.FirstOrDefault(cell => cell.Section == cellComponent.Section && cell.Row == cellComponent.Row);

            if (componentCell == null)
                return;

            CheckoutTableView.BeginUpdates();

            // close the last component if it's not the one that we're opening including background groups
            var lastExpandedInListButNotCurrent =
                componentCells.FirstOrDefault(cell => cell.IsExpanded == true && cell != componentCell);

            if (lastExpandedInListButNotCurrent != null)
                lastExpandedInListButNotCurrent.IsExpanded = false;

            // Collapse is cleared on every request, whether the toggle below opens or closes the
            // cell.
            componentCell.Collapse = false;

            // uncollapse component and toggle its state
            componentCell.IsExpanded = componentCell.IsExpanded == false;

            CheckoutTableView.EndUpdates();

            // add the foreground group back so it stays on top
            CheckoutTableView.BringSubviewToFront(componentCell);
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            // Lets the view model trigger this controller's DidReceiveMemoryWarning; the lambda is
            // added each time ApplyBindings runs.
            ViewModel.OnDidReceiveMemoryWarning += () => DidReceiveMemoryWarning();

            var set = this.CreateBindingSet<CheckoutPaymentViewController,
                CheckoutPaymentViewModel>();

            // The three interaction bindings are one-way, so their property setters run whenever
            // the view model provides a new interaction.
            set.Bind(this).For(view => view.ExpandCellAnimation).To(viewModel => viewModel.ExpandCellAnimation).OneWay();
            set.Bind(BackButton).To(viewModel => viewModel.BackClickCommand);
            set.Bind(this).For(view => view.AuthorizePayment).To(viewModel => viewModel.AuthorizePaymentAnimation).OneWay();
            set.Bind(this).For(view => view.AuthorizeAffirmPayment).To(viewModel => viewModel.AuthorizeAffirmPaymentAnimation).OneWay();
            // BindHidden hides Loader while IsLoaded is true and shows it while loading.
            set.Bind(Loader).For(view => view.BindHidden()).To(viewModel => viewModel.IsLoaded);

            set.Apply();
        }

        /// <summary>
        /// Builds a PKPaymentRequest from the view model's prices and shipping options and presents
        /// the Apple Pay sheet with this controller as delegate; the later delegate callbacks
        /// replace the shipping methods and summary items set here.
        /// </summary>
        private void AuthorizeApplePay(object sender, MvxValueEventArgs<PlatformPaymentAuthorizationArgs> vargs)
        {
            var authorizationArgs = vargs.Value;

            // Define the payment request
            var paymentRequest = new PKPaymentRequest();
            paymentRequest.MerchantIdentifier = "YOUR_APPLE_PAY_MERCHANT_ID";
            paymentRequest.SupportedNetworks = new NSString[] { PKPaymentNetwork.Visa, PKPaymentNetwork.MasterCard, PKPaymentNetwork.AmEx, PKPaymentNetwork.Discover };
            paymentRequest.MerchantCapabilities = PKMerchantCapability.ThreeDS;

            #region HANDLE SHIPPING INFO

            // * CONFIGURE SHIPPING INFORMATION

            // if the customer wants to choose the shipping preference
            if (authorizationArgs.NeedsShippingInfo)
            {
                // Starting with no methods lets the sheet fill them from DidSelectShippingContact
                // once the customer chooses an address.
                paymentRequest.ShippingType = PKShippingType.Shipping;
                paymentRequest.ShippingContactEditingMode = PKShippingContactEditingMode.Enabled;
                paymentRequest.ShippingMethods = new PKShippingMethod[0];
            }
            // otherwise if we have already pre-determined the shipping preference
            // we should restrict the shipping options
            else
            {
                // When shipping is already decided, the methods come from DeliveryShippingOptions,
                // each option's Id becoming the method Identifier that DidAuthorizePayment and
                // DidSelectShippingMethod2 later match on; a null list gives an empty array.
                paymentRequest.ShippingType = PKShippingType.Delivery;
                paymentRequest.ShippingContactEditingMode = PKShippingContactEditingMode.Enabled;

                // prepare the shipping methods available
                var shippingMethods = ViewModel.DeliveryShippingOptions?.Select(x => new PKShippingMethod
                {
                    Label = $"{x.Label}",
                    Amount = (NSDecimalNumber)x.Amount,
                    Identifier = x.Id
                }).ToArray() ?? new PKShippingMethod[0];

                paymentRequest.ShippingMethods = shippingMethods;
            }

            #endregion

            // * PREPARE PAYMENT ITEM VALUES
            var tax = ViewModel.PriceTax;
            var subtotal = ViewModel.PriceSubTotal.GetValueOrDefault();
            
            {
                // When the selected option carries a tax rate, its tax is added to PriceTax and
                // rounded, and its cost is taken out of subtotal. Example: PriceTax 8.00, rate
                // 0.07 and cost 10.00 give tax 8.70; a null PriceTax counts as 0.
                if (ViewModel.SelectedShippingOption?.TaxRate.HasValue ?? false)
                {
                    var shippingTax = ViewModel.SelectedShippingOption.TaxRate.Value * ViewModel.SelectedShippingOption.Cost;
                    tax = ((tax ?? 0) + shippingTax).ToCurrencyAmountBy2DecimalPlaces();
                    subtotal -= ViewModel.SelectedShippingOption.Cost;
                }
            }

            // The surcharge stays 0 unless points are applied and PriceTotal equals PointsApplied
            // times PointsValueWeight (0.01 when no setting is loaded); then it is PriceTotal
            // minus PriceTax, the selected option's cost and PriceSurcharge. Example: 500 points
            // at 0.01 against PriceTotal 5.00, tax 0.40, cost 1.00 and PriceSurcharge 0 give 3.60.
            // A null PriceTotal leaves it 0.
            var surcharge = 0M;
            if (ViewModel.PointsApplied > 0 && ViewModel.PriceTotal - surcharge - ((decimal?)ViewModel.PointsApplied * (ViewModel.PointsCashDiscountSetting?.PointsValueWeight ?? (decimal?).01M)) == 0)
                surcharge = Convert.ToDecimal(ViewModel.PriceTotal ?? 0.00M) - Convert.ToDecimal(ViewModel.PriceTax ?? 0.00M) - Convert.ToDecimal(ViewModel.SelectedShippingOption?.Cost ?? 0.00M) - Convert.ToDecimal(ViewModel.PriceSurcharge ?? 0.00M);

            // * PREPARE PAYMENT ITEM LIST AND PROPERTY VALUES
            var total = Convert.ToDecimal((ViewModel.PriceTotal - surcharge) ?? 0).ToCurrencyAmountBy2DecimalPlaces();

            // Total is PriceTotal minus surcharge, rounded to two places, so the example above
            // shows 1.40. The sheet lists each view model line item followed by Surcharge, Tax and
            // Total, all Final; a null PaymentLineItems leaves just those three.
            paymentRequest.PaymentSummaryItems = (ViewModel.PaymentLineItems ?? new PaymentLineItem[] { }).Select(line =>
                {
                    return new PKPaymentSummaryItem
                    {
                        Label = line.Name,
                        Amount = (NSDecimalNumber)(decimal)line.Amount,
                        Type = PKPaymentSummaryItemType.Final
                    };
                }).Append(new PKPaymentSummaryItem
                {
                    Label = "Surcharge",
                    Amount = (NSDecimalNumber)(decimal)surcharge,
                    Type = PKPaymentSummaryItemType.Final
                }).Append(new PKPaymentSummaryItem
                {
                    Label = "Tax",
                    Amount = (NSDecimalNumber)(decimal)(tax ?? 0.00M),
                    Type = PKPaymentSummaryItemType.Final
                }).Append(new PKPaymentSummaryItem
                {
                    Label = "Total",
                    Amount = (NSDecimalNumber)(decimal)total,
                    Type = PKPaymentSummaryItemType.Final
                }).ToArray();

            paymentRequest.CurrencyCode = ViewModel.CurrencyType;
            paymentRequest.CountryCode = ViewModel.CurrencyCountryType;

            var authorizationController = new PKPaymentAuthorizationViewController(paymentRequest);
            // WeakDelegate lets the sheet call both the protocol methods and the Export-attributed
            // shipping handlers on this controller.
            authorizationController.WeakDelegate = this;

            // Cleared before presenting so a success from an earlier sheet does not make this
            // sheet's cancellation look approved.
            _didAuthorize = false;

            PresentViewController(authorizationController, true, null);
        }

        /// <summary>
        /// Opens the Affirm checkout page for ActionUrl as a form sheet; the flag is cleared first
        /// and the presentation is queued on the main thread with BeginInvokeOnMainThread.
        /// </summary>
        private void AuthorizeAffirmPay(object sender, MvxValueEventArgs<PlatformPaymentAffirmAuthorizationArgs> vargs)
        {
            var authorizationArgs = vargs.Value;
            var checkoutController = new ValvoDor.AffirmCheckoutViewController(authorizationArgs.ActionUrl);
            checkoutController.ModalPresentationStyle = UIModalPresentationStyle.FormSheet;

            _didAuthorizeAffirm = false;
            BeginInvokeOnMainThread(() => PresentModalViewController(checkoutController, true));
        }

        /// <summary>
        /// Runs when the customer approves the sheet. It sets _didAuthorize first, parses the
        /// token's PaymentData JSON into ApplePayPaymentData, archives the chosen shipping method
        /// and the billing contact into byte arrays on the view model, sets PriceShipping from the
        /// chosen method, then calls ViewModel.AuthorizePayment and reports Success to the sheet
        /// once that call returns.
        /// </summary>
        public void DidAuthorizePayment(PKPaymentAuthorizationViewController controller, PKPayment payment, Action<PKPaymentAuthorizationStatus> completion)
        {
            _didAuthorize = true;
            //grab the device token that was generated after the user authenticated
            var deviceToken = new DevicePaymentData
            {
                Data = payment.Token.PaymentData.ParseJSON<ApplePayPaymentData>(),
                DisplayName = payment.Token.PaymentMethod.DisplayName,
                Network = payment.Token.PaymentMethod.Network,
                TransactionIdentifier = payment.Token.TransactionIdentifier,
                SourceType = PaymentMethodType.ApplePay,
                //needed for saving the payment on the order
                PaymentMethodDetail = PaymentMethodDetailType.Unknown,
                IsCreditCard = true
            };

            if (payment.ShippingMethod != null)
            {
                // Keyed archive with secure coding of the chosen PKShippingMethod; the view model
                // receives the archive bytes, not the method's fields.
                var shippingMethodDetail = NSKeyedArchiver.GetArchivedData(payment.ShippingMethod, true, out NSError ShipMethodArchiveError);
                ViewModel.ShippingMethodDetail = (byte[])(Array)shippingMethodDetail.ToArray();
            }

            var billingContactDetail = NSKeyedArchiver.GetArchivedData(payment.BillingContact, true, out NSError archiveError);

            // BillingContactDetail is replaced only when archiving succeeded; on error its
            // previous value stays.
            if (archiveError == null)
                ViewModel.BillingContactDetail = (byte[])(Array)billingContactDetail.ToArray();

            // Identifier "1" sets shipping to zero; any other identifier takes the Cost of the
            // delivery option with the same Id, or null when no option matches.
            if (payment.ShippingMethod?.Identifier == "1")
                ViewModel.PriceShipping = 0.00M;
            else
                ViewModel.PriceShipping = ViewModel.DeliveryShippingOptions?.FirstOrDefault(x => x.Id == payment.ShippingMethod?.Identifier)?.Cost;

            //place any other required variables into the BodyRequest
            deviceToken.BodyRequest.AmountPaid = ViewModel.PriceTotal;

            //now call AuthorizePayment to finalize the order
            ViewModel.AuthorizePayment(deviceToken);

            // Reporting Success lets the sheet finish, after which it calls
            // PaymentAuthorizationViewControllerDidFinish.
            completion(PKPaymentAuthorizationStatus.Success);
        }

        //calculate shipping costs AFTER the user selects a new shipping method
        [Export("paymentAuthorizationViewController:didSelectShippingMethod:handler:")]
        async void DidSelectShippingMethod2(PKPaymentAuthorizationViewController controller, PKShippingMethod shippingMethod, Action<PKPaymentRequestShippingMethodUpdate> completion)
        {
            //get the selected option
            var shippingOption = ViewModel.DeliveryShippingOptions?.FirstOrDefault(x => x.Id == shippingMethod.Identifier);

            //recalculate shipping & costs
            ViewModel.SelectedShippingOption = shippingOption;

            // Called by the sheet when the customer picks another shipping method.
            // SelectedShippingOption is set first (null if no option has that Identifier) so
            // CalculateOrderSummary can recompute, and these summary items are built only after
            // that await, so the sheet's completion receives the updated figures.
            var updateAction = new Action(() =>
            {

                // * PREPARE PAYMENT ITEM VALUES                
                var tax = ViewModel.PriceTax;                
                var subtotal = ViewModel.PriceSubTotal.GetValueOrDefault();
                var shipping = ViewModel.PriceShipping.GetValueOrDefault();
                var isTaxable = ViewModel.PriceShippingTax.GetValueOrDefault() > 0;

                {
                    if (ViewModel.SelectedShippingOption?.TaxRate.HasValue ?? false)
                    {  
                        // Here the shipping tax uses PriceShipping as recalculated by the view
                        // model rather than the option's Cost. Example: PriceShipping 12.00 at
                        // rate 0.05 adds 0.60 to PriceTax, then the sum is rounded.
                        var shippingTax = shipping * ViewModel.SelectedShippingOption.TaxRate.Value;
                        tax = ((tax ?? 0) + shippingTax).ToCurrencyAmountBy2DecimalPlaces();
                    }
                }

                var surcharge = 0M;
                // Same surcharge rule as in AuthorizeApplePay, except that the subtracted shipping
                // is PriceShipping instead of the selected option's cost.
                if (ViewModel.PointsApplied > 0 && ViewModel.PriceTotal - surcharge - ((decimal?)ViewModel.PointsApplied * (ViewModel.PointsCashDiscountSetting?.PointsValueWeight ?? (decimal?).01M)) == 0)
                    surcharge = Convert.ToDecimal(ViewModel.PriceTotal ?? 0.00M) - Convert.ToDecimal(ViewModel.PriceTax ?? 0.00M) - Convert.ToDecimal(ViewModel.PriceShipping ?? 0.00M) - Convert.ToDecimal(ViewModel.PriceSurcharge ?? 0.00M);

                // * PREPARE PAYMENT ITEM LIST AND PROPERTY VALUES                
                var total = Convert.ToDecimal((ViewModel.PriceTotal - surcharge) ?? 0).ToCurrencyAmountBy2DecimalPlaces();            

                // Items keep the same order as the first request, line items then Surcharge, Tax
                // and Total, with total equal to PriceTotal minus surcharge rounded to two places.
                var updatedItems = (ViewModel.PaymentLineItems ?? new PaymentLineItem[]{}).Select(line => {
                    return new PKPaymentSummaryItem
                    {
                        Label = line.Name,
                        Amount = (NSDecimalNumber)(decimal)line.Amount,
                        Type = PKPaymentSummaryItemType.Final
                    };
                }).Append(new PKPaymentSummaryItem
                {
                    Label = "Surcharge",
                    Amount = (NSDecimalNumber)(decimal)surcharge,
                    Type = PKPaymentSummaryItemType.Final
                }).Append(new PKPaymentSummaryItem
                {
                    Label = "Tax",
                    Amount = (NSDecimalNumber)(decimal)(tax ?? 0.00M),
                    Type = PKPaymentSummaryItemType.Final
                }).Append(new PKPaymentSummaryItem
                {
                    Label = "Total",
                    Amount = (NSDecimalNumber)(decimal)total,
                    Type = PKPaymentSummaryItemType.Final
                }).ToArray();

                var update = new PKPaymentRequestShippingMethodUpdate()
                {
                    PaymentSummaryItems = updatedItems
                };

                // The sheet waits on this call; it happens once, after CalculateOrderSummary has
                // finished.
                completion(update);
            });

            //refresh view to clean up and refresh shipping cost            
            await ViewModel.CalculateOrderSummary();


            updateAction();
        }

        /// <summary>
        /// Called by the sheet when the shipping contact changes. Without a postal address the
        /// contact is accepted with no shipping methods and no summary items.
        /// </summary>
        [Export("paymentAuthorizationViewController:didSelectShippingContact:completion:")]
        async void DidSelectShippingContact(PKPaymentAuthorizationViewController controller, PKContact contact, PKPaymentShippingAddressSelected completion)
        {
            // Street, city, state, postal code and country are passed to
            // GetAvailableShippingOptions, and the sheet waits until that lookup finishes.
            if (contact.PostalAddress != null)
            {
                //check if state, zip & country are valid - gate - if true proceed to check if they are serviceable
                var checkedShippingOptions = await ViewModel.GetAvailableShippingOptions(contact.PostalAddress.Street, contact.PostalAddress.City, contact.PostalAddress.State, contact.PostalAddress.PostalCode, contact.PostalAddress.Country);

                // An empty result shows an alert on the sheet and rejects the address.
                if (checkedShippingOptions.Any())
                {
                    //this is to bypass the logic in the viewmodel to simulate the SelectedShippingOption being nil so it force refreshes the shipping options
                    ViewModel.SelectedShippingOption = null;

                    // Built and run at once: maps each option to a PKShippingMethod, estimates tax
                    // and total from the first method, and answers the sheet with Success, the
                    // methods and the items.
                    var updateAction = new Action(() =>
                    {
                        // the shipping options available for the selected address
                        var availableShippingMethods = checkedShippingOptions;

                        // * CONFIGURE SHIPPING METHODS                        
                        var shippingMethods = availableShippingMethods.Select(method => new PKShippingMethod
                        {
                            Label = $"{method.Label}",
                            Amount = (NSDecimalNumber)method.Amount,
                            Identifier = method.Id
                        }).ToArray();

                        // * PREPARE PAYMENT ITEM LIST AND PROPERTY VALUES
                        decimal? estimatedTax = null;

                        if (shippingMethods.Count() > 0)
                        {
                            var shippingTax = 0.00M;

                            // The first method is looked up again in DeliveryShippingOptions by
                            // Id; if it is missing or has no rate, estimatedTax stays null and the
                            // Tax item falls back to PriceTax. Example: PriceTax 4.00, rate 0.08
                            // and cost 25.00 give 6.00.
                            var firstOption = ViewModel.DeliveryShippingOptions.FirstOrDefault(option =>
                                option.Id == shippingMethods.First().Identifier);

                            if (firstOption?.TaxRate is not null)
                            {
                                shippingTax = firstOption.TaxRate.Value * firstOption.Cost;
                                estimatedTax = ((ViewModel.PriceTax ?? 0.00M) + shippingTax).ToCurrencyAmountBy2DecimalPlaces();
                            }
                        }

                        var surcharge = 0M;

                        // Same surcharge rule as in the other two summaries, subtracting
                        // PriceShipping.
                        if (ViewModel.PointsApplied > 0 && ViewModel.PriceTotal - surcharge - ((decimal?)ViewModel.PointsApplied * (ViewModel.PointsCashDiscountSetting?.PointsValueWeight ?? (decimal?).01M)) == 0)
                            surcharge = Convert.ToDecimal(ViewModel.PriceTotal ?? 0.00M) - Convert.ToDecimal(ViewModel.PriceTax ?? 0.00M) - Convert.ToDecimal(ViewModel.PriceShipping ?? 0.00M) - Convert.ToDecimal(ViewModel.PriceSurcharge ?? 0.00M);
                            
                        // Swaps the current shipping for the first new method's amount: PriceTotal
                        // minus surcharge minus PriceShipping plus that amount, rounded. Example:
                        // 50.00 − 0 − 10.00 + 15.00 gives 55.00; with no methods the current
                        // shipping is just removed.
                        var estimatedTotal = Convert.ToDecimal(((ViewModel.PriceTotal - surcharge) ?? 0) - ((decimal?)ViewModel.PriceShipping ?? 0.00M) + (shippingMethods.Count() > 0 ? (decimal)shippingMethods.First().Amount : 0)).ToCurrencyAmountBy2DecimalPlaces();

                        var paymentSummaryItems = (ViewModel.PaymentLineItems ?? new PaymentLineItem[] { }).Select(line =>
                        {
                            return new PKPaymentSummaryItem
                            {
                                Label = line.Name,
                                Amount = (NSDecimalNumber)(decimal)line.Amount,
                                Type = PKPaymentSummaryItemType.Final
                            };
                        }).Append(new PKPaymentSummaryItem
                        {
                            Label = "Surcharge",
                            Amount = (NSDecimalNumber)(decimal)surcharge,
                            Type = PKPaymentSummaryItemType.Final
                        }).Append(new PKPaymentSummaryItem
                        {
                            Label = "Tax",
                            Amount = (NSDecimalNumber)(decimal)(estimatedTax ?? ViewModel.PriceTax ?? 0.00M),
                            Type = PKPaymentSummaryItemType.Final
                        }).Append(new PKPaymentSummaryItem
                        {
                            Label = "Total",
                            Amount = (NSDecimalNumber)(decimal)estimatedTotal,
                            Type = PKPaymentSummaryItemType.Final
                        }).ToArray();

                        // * PERFORM UPDATE TO SET THE NEW SHIPPING OPTIONS                        
                        completion(PKPaymentAuthorizationStatus.Success, shippingMethods.Length > 0 ? shippingMethods : new PKShippingMethod[] { }, paymentSummaryItems);
                    });

                    updateAction();
                }
                else
                {
                    // this alert is displayed after "Expedited Shipping" has been changed to zero cost (1/28/22)
                    var errorAlertController = UIAlertController.Create("", "The item you are attempting to order can only be delivered to your nearest Bluewater Pool Supply store.", UIAlertControllerStyle.Alert);


                    // The OK action only closes the alert; the rejected status below keeps the
                    // sheet open for another address.
                    errorAlertController.AddAction(UIAlertAction.Create("Ok", UIAlertActionStyle.Cancel, (_) => { return; }));

                    // The alert is presented over the payment sheet itself, and the sheet is then
                    // told the postal address is invalid, with no methods or items.
                    controller.PresentViewController(errorAlertController, true, null);

                    completion(PKPaymentAuthorizationStatus.InvalidShippingPostalAddress, new PKShippingMethod[] { }, new PKPaymentSummaryItem[] { });
                }
            }
            else
                completion(PKPaymentAuthorizationStatus.Success, new PKShippingMethod[] { }, new PKPaymentSummaryItem[] { });
        }

        /// <summary>
        /// Called when the sheet closes, approved or not. After dismissal it passes the current
        /// _didAuthorize to HandleApplePayAuthorization, so an approved payment leads to
        /// ShowAuthorizationAlert and an unapproved close records CANCELLED and calls
        /// NoticeToProceed for ApplePay with the rounded PriceTotal.
        /// </summary>
        public void PaymentAuthorizationViewControllerDidFinish(PKPaymentAuthorizationViewController controller)
        {
            controller.DismissViewController(true, () => HandleApplePayAuthorization(_didAuthorize));
        }

        /// <summary>
        /// Left empty; the approval work happens in DidAuthorizePayment.
        /// </summary>
        public void WillAuthorizePayment(PKPaymentAuthorizationViewController controller)
        {
        }

        #endregion
        #region UTILITY METHODS

        /// <summary>
        /// With the flag set it builds the success alert; otherwise it records CANCELLED and still
        /// calls NoticeToProceed for Affirm with PriceTotal rounded to two places.
        /// </summary>
        private void HandleAffirmPayAuthorization()
        {
            if (_didAuthorizeAffirm)
                ShowAffirmAuthorizationAlert();
            else
            {
                ViewModel.AuthorizationErrors.Add("CANCELLED");
                ViewModel.NoticeToProceed(ReferenceType.Affirm, ViewModel.PriceTotal.ToCurrencyAmountBy2DecimalPlaces());
            }
        }

        private void HandleApplePayAuthorization(bool needsShippingInfo)
        {
            // A true argument leads only to the alert path; a false one also covers the
            // cancellation, where CANCELLED is recorded and NoticeToProceed is called.
            if (needsShippingInfo)
            {
                if (_didAuthorize)
                    ShowAuthorizationAlert();
            }
            else
            {
                if (_didAuthorize)
                    ShowAuthorizationAlert();
                else
                {
                    ViewModel.AuthorizationErrors.Add("CANCELLED");
                    ViewModel.NoticeToProceed(ReferenceType.ApplePay, ViewModel.PriceTotal.ToCurrencyAmountBy2DecimalPlaces());
                }
            }
        }

        private void ShowAuthorizationAlert()
        {
            // The title depends on whether the view model already holds a LastAuthorizedPayment;
            // the alert gets a single OK action with no handler.
            var authorizationAlert = UIAlertController.Create(ViewModel.LastAuthorizedPayment == null ? "Payment Authorization Success!" : "Informacion Saved!", null, UIAlertControllerStyle.Alert);

            authorizationAlert.AddAction(UIAlertAction.Create("OK", UIAlertActionStyle.Cancel, null));
        }

        private void ShowAffirmAuthorizationAlert()
        {
            // Same shape as ShowAuthorizationAlert but with a fixed success title for Affirm.
            var authorizationAlert = UIAlertController.Create("Payment Authorization Success!", null, UIAlertControllerStyle.Alert);

            authorizationAlert.AddAction(UIAlertAction.Create("OK", UIAlertActionStyle.Cancel, null));
        }

        #endregion
        #region INTERFACE IMPLEMENTATION

        /// <summary>
        /// Called when the Affirm checkout signals a successful authorization. The checkout
        /// token is kept on the view model and the ordering process continues.
        /// </summary>
        public void Checkout(AffirmCheckoutViewController checkoutViewController, string checkoutToken)
        {
            // The token is stored on the view model before NoticeToProceed runs below.
            ViewModel.AffirmToken = checkoutToken;
            checkoutViewController.DismissViewController(true, null);
            // Marks success for this checkout; each failure and cancel callback clears it again.
            _didAuthorizeAffirm = true;

            //now finish the ordering process because Affirm has authorized the purchase
            ViewModel.NoticeToProceed(ReferenceType.Affirm, ViewModel.PriceTotal.ToCurrencyAmountBy2DecimalPlaces());

        }

        /// <summary>
        /// Only writes a console line; the card argument is not read.
        /// </summary>
        public void VcnCheckout(UIViewController checkoutViewController, AffirmCreditCard creditCard)
        {
            Console.WriteLine("VcnCheckout");
        }

        /// <summary>
        /// Each failure and cancel callback follows the same steps: dismiss the Affirm controller,
        /// clear the flag, then queue HandleAffirmPayAuthorization on the main thread, which with
        /// the flag cleared records CANCELLED and calls NoticeToProceed.
        /// </summary>
        public void CheckoutCancelled(UIViewController checkoutViewController)
        {
            checkoutViewController.DismissViewController(true, null);
            _didAuthorizeAffirm = false;
            BeginInvokeOnMainThread(() => HandleAffirmPayAuthorization());
        }

        public void CheckoutCancelled(AffirmCheckoutViewController checkoutViewController, AffirmReasonCode reasonCode)
        {            
            checkoutViewController.DismissViewController(true, null);
            _didAuthorizeAffirm = false;
            BeginInvokeOnMainThread(() => HandleAffirmPayAuthorization());
        }

        /// <summary>
        /// The error overload of Checkout ends a failed checkout the same way as a cancellation;
        /// the error itself is not read.
        /// </summary>
        public void Checkout(AffirmCheckoutViewController checkoutViewController, NSError error)
        {
            checkoutViewController.DismissViewController(true, null);
            _didAuthorizeAffirm = false;
            BeginInvokeOnMainThread(() => HandleAffirmPayAuthorization());
        }

        /// <summary>
        /// Web view failures end the same way; the NSError is not inspected.
        /// </summary>
        public void DidFailWithError(AffirmBaseWebViewController webViewController, NSError error)
        {
            webViewController.DismissViewController(true, null);            
            _didAuthorizeAffirm = false;
            BeginInvokeOnMainThread(() => HandleAffirmPayAuthorization());
        }
        #endregion
        #region OUTLETS

        /// <summary>
        /// The table that ViewDidLoad fills and TableView exposes.
        /// </summary>
        [Outlet]
        UITableView CheckoutTableView { get; set; }

        #endregion
    }
}
