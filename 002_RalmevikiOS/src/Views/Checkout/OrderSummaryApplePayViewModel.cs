using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Foundation;
using PassKit;
using Ralmevik.Core.Models;
using Ralmevik.DTO.Enums;
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.iOS.Views.Checkout
{
    /// <summary>
    /// What the order summary's Apple Pay sheet shows, read off the basket the summary holds: the
    /// subtotal, shipping, tax and grand total lines, and the basket's shipping method as the one
    /// option. Choosing an option or a contact on the sheet recomputes the grand total here; the
    /// basket itself is changed only through the summary's own cells.
    /// </summary>
    public class OrderSummaryApplePayViewModel
    {
        private readonly Basket _basket;
        private readonly List<PlatformShippingOption> _shippingOptions;
        private double _grandTotal;

        public OrderSummaryApplePayViewModel(Basket basket)
        {
            _basket = basket;
            _grandTotal = basket?.OrderTotal ?? 0;

            var shippingMethod = basket?.Shipments?
                .FirstOrDefault(x => x.DeliveryMethod == DeliveryMethod.ShipToAddress || x.DeliveryMethod == null)?
                .ShippingMethod;
            _shippingOptions = shippingMethod == null
                ? new List<PlatformShippingOption>()
                : new List<PlatformShippingOption>
                {
                    new PlatformShippingOption { Id = shippingMethod.Id, Name = shippingMethod.Name, Price = shippingMethod.Price, Description = shippingMethod.Description, IsDefault = true }
                };
        }

        /// <summary>
        /// The grand total the sheet shows (the basket's order total until an option changes it).
        /// </summary>
        public double? ApplePayGrandTotal
        {
            get => _grandTotal;
            set => _grandTotal = value ?? 0;
        }

        /// <summary>
        /// The last line is the grand total; with no basket there is none.
        /// </summary>
        public PKPaymentSummaryItem GrandTotalSummaryItem => _basket == null ? null : Item(Core.Tools.Strings.OrderTotal, _grandTotal);

        public PKPaymentSummaryItem[] PaymentSummaryItems
        {
            get
            {
                if (_basket == null)
                    return new PKPaymentSummaryItem[0];

                return new[]
                {
                    Item(Core.Tools.Strings.CartSubtotal, _basket.ProductSubTotal),
                    Item(Core.Tools.Strings.Shipping, _basket.ShippingTotal),
                    Item("Tax", _basket.TaxTotal),
                    GrandTotalSummaryItem
                };
            }
        }

        public List<PlatformShippingOption> GetShippingOptions() => _shippingOptions;

        /// <summary>
        /// The grand total with the chosen option's price in place of the basket's shipping total.
        /// </summary>
        public Task<double?> ApplyApplePayShippingMethod(string identifier)
        {
            var option = _shippingOptions.FirstOrDefault(x => x.Id == identifier);
            double? total = option == null ? _basket?.OrderTotal : (_basket?.OrderTotal ?? 0) - (_basket?.ShippingTotal ?? 0) + option.Price;
            return Task.FromResult(total);
        }

        /// <summary>
        /// The options that ship to the contact's address: the basket's own, when it has a postal
        /// address.
        /// </summary>
        public Task<List<PlatformShippingOption>> ApplyApplePayAddressRequired(PKContact contact)
            => Task.FromResult(contact?.PostalAddress == null ? new List<PlatformShippingOption>() : _shippingOptions);

        private static PKPaymentSummaryItem Item(string label, double amount)
            => PKPaymentSummaryItem.Create(label, new NSDecimalNumber(amount.ToString("0.00", CultureInfo.InvariantCulture)), PKPaymentSummaryItemType.Final);
    }
}
