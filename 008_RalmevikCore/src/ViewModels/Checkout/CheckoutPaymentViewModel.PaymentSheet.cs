using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Ralmevik.Core.Models;
using Ralmevik.Core.Services;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.ViewModels.Checkout {
    /// <summary>
    /// What the iOS payment screen binds and calls for the device payment sheet: the totals read
    /// off the checkout basket, its shipping options and line items, and the state of the device
    /// (Apple Pay / Affirm) authorization, after which the checkout goes on to the order summary.
    /// </summary>
    public partial class CheckoutPaymentViewModel {

        public IMvxInteraction<PlatformPaymentAuthorizationArgs> AuthorizePaymentAnimation => AuthorizePaymentInPlatform;
        public IMvxInteraction<PlatformPaymentAffirmAuthorizationArgs> AuthorizeAffirmPaymentAnimation => AuthorizeAffirmPaymentInPlatform;
        public IMvxAsyncCommand BackClickCommand => BackCommand;

        public event Action OnDidReceiveMemoryWarning;

        private bool _isLoaded;
        public bool IsLoaded { get => _isLoaded; private set => SetProperty(ref _isLoaded, value); }

        public decimal? PriceTotal { get; private set; }
        public decimal? PriceSubTotal { get; private set; }
        public decimal? PriceTax { get; private set; }
        public decimal? PriceShipping { get; set; }
        public decimal? PriceShippingTax { get; private set; }
        public decimal? PriceSurcharge { get; private set; }

        /// <summary>Points spent on this order, from the loyalty calculation.</summary>
        public int PointsApplied { get; private set; }
        /// <summary>Cash value per point; none held, so the view's default weight applies.</summary>
        public PointsCashDiscountSetting PointsCashDiscountSetting { get; private set; }

        public string CurrencyType => string.IsNullOrEmpty(Basket?.Currency) ? "USD" : Basket.Currency;
        public string CurrencyCountryType => "US";

        public List<ShippingOption> DeliveryShippingOptions { get; private set; } = new List<ShippingOption>();
        public ShippingOption SelectedShippingOption { get; set; }
        public IEnumerable<PaymentLineItem> PaymentLineItems { get; private set; }

        public byte[] ShippingMethodDetail { get; set; }
        public byte[] BillingContactDetail { get; set; }

        public string AffirmToken { get; set; }
        public DevicePaymentData LastAuthorizedPayment { get; private set; }
        public List<string> AuthorizationErrors { get; } = new List<string>();

        public void OnViewAppeared() {
            IsLoaded = true;
            _ = CalculateOrderSummary();
        }

        /// <summary>
        /// Recomputes the totals from the basket; the selected shipping option replaces the
        /// basket's shipping cost.
        /// </summary>
        public async Task CalculateOrderSummary() {
            var basket = Basket;
            if (basket == null)
                return;

            if (DeliveryShippingOptions.Count == 0)
                DeliveryShippingOptions = await LoadShippingOptions();

            var shipping = SelectedShippingOption != null ? SelectedShippingOption.Cost : (decimal)basket.ShippingTotal;
            PriceShipping = shipping;
            PriceSubTotal = (decimal)basket.ProductSubTotal;
            PriceTax = (decimal)basket.TaxTotal;
            PriceShippingTax = (decimal)basket.ShippingTotalTax;
            PriceSurcharge = 0M;
            PriceTotal = ((decimal)basket.OrderTotal - (decimal)basket.ShippingTotal + shipping).ToCurrencyAmountBy2DecimalPlaces();

            if (!isGuestCheckout && IsUserLoggedIn && Settings.IsABHLoyaltyEnabled) {
                var result = await BasketService.GetLoyaltyCalc();
                if (result?.LoyaltyAccount != null)
                    PointsApplied = (int)result.LoyaltyAccount.SpentPoints;
            }

            PaymentLineItems = new List<PaymentLineItem> {
                new PaymentLineItem { Name = "Subtotal", Amount = PriceSubTotal.GetValueOrDefault() },
                new PaymentLineItem { Name = "Shipping", Amount = shipping },
            };
        }

        /// <summary>
        /// The basket's shipping options for an address; none while its state, zip or country is
        /// missing.
        /// </summary>
        public async Task<List<ShippingOption>> GetAvailableShippingOptions(string street, string city, string state, string zip, string country) {
            if (string.IsNullOrWhiteSpace(state) || string.IsNullOrWhiteSpace(zip) || string.IsNullOrWhiteSpace(country))
                return new List<ShippingOption>();
            DeliveryShippingOptions = await LoadShippingOptions();
            return DeliveryShippingOptions;
        }

        private async Task<List<ShippingOption>> LoadShippingOptions() {
            var shipment = Basket?.Shipments?.FirstOrDefault();
            if (shipment == null)
                return new List<ShippingOption>();
            var result = await BasketService.GetBasketShippingMethodsAsync(Basket.BasketId, shipment.ShipmentId);
            return (result?.ApplicableShippingMethods ?? new List<ShippingMethod>()).Select(method => new ShippingOption {
                Id = method.Id,
                Label = method.Name,
                Amount = (decimal)method.Price,
                Cost = (decimal)method.Price,
            }).ToList();
        }

        /// <summary>The device sheet authorized the payment: keep its token and go on.</summary>
        public void AuthorizePayment(DevicePaymentData paymentData) {
            LastAuthorizedPayment = paymentData;
            AuthorizationErrors.Clear();
            NoticeToProceed(ReferenceType.ApplePay, PriceTotal.ToCurrencyAmountBy2DecimalPlaces());
        }

        /// <summary>
        /// The device step is over: a cancelled or failed one stays on this screen; an authorized one
        /// puts its instrument for the amount on the basket and goes on to the order summary, which
        /// places the order.
        /// </summary>
        public async void NoticeToProceed(ReferenceType referenceType, decimal amount) {
            if (AuthorizationErrors.Any()) {
                Logger?.Log($"{referenceType} payment of {amount:F} not authorized: {string.Join(", ", AuthorizationErrors)}", Ralmevik.Core.Tools.Enums.LogPriority.Info);
                AuthorizationErrors.Clear();
                return;
            }
            await GetFromApi(async () => {
                _checkoutState.State.Basket = await BasketService.CreateBasketPaymentMethodAsync(Basket.BasketId, new BasketPaymentInstrumentRequest {
                    Amount = (double)amount,
                    PaymentMethodId = referenceType == ReferenceType.Affirm ? DTO.Enums.PaymentMethodIdEnum.Affirm : DTO.Enums.PaymentMethodIdEnum.ApplePay,
                });
                await CheckoutClickAction();
            }, true);
        }
    }
}
