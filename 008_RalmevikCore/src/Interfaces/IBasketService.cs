/*
 * Declares the app's basket and checkout operations: payment instruments, billing and shipping
 * addresses, line items, coupons, shipping methods, perks, pickup contacts, gift certificate
 * lookup, order placement and the basket's own lifecycle. Most members return the updated Basket
 * so callers can refresh from the result. Several members that take no basket id act on the basket
 * tied to the current session.
 */
using Ralmevik.DTO.Enums;
using Ralmevik.DTO.Salesforce;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Ralmevik.Core.Interfaces
{
    public interface IBasketService
    {
        #region Payment Method

        Task<Basket> CreateBasketPaymentMethodAsync(string basketId, BasketPaymentInstrumentRequest body, CancellationToken token = default);

        Task<Basket> UpdateBasketPaymentMethodAsync(string basketId, string paymentInstrumentId, BasketPaymentInstrumentRequest body, CancellationToken token = default);

        /// <summary>
        /// Strips the payment instruments from the signed-in customer's basket, and completes
        /// without error when that customer has no basket.
        /// </summary>
        Task RemovePaymentMethodOnLoginAsync(CancellationToken token = default);

        Task<Basket> RemovePaymentMethodAsync(string basketId, string paymentInstrumentId, CancellationToken token = default);

        #endregion Payment Method

        Task<Basket> UpdateBasketBillingAddressAsync(string basketId, OrderAddress address, bool useAsShipping = false, CancellationToken token = default);

        Task<Basket> UpdateBasketShippingAddressAsync(string basketId, string shippingAddressId, OrderAddress address, bool useAsBilling, CancellationToken token = default);

        #region Basket

        Task<Basket> AddItemToBasketAsync(ProductItem item, CancellationToken token = default);

        Task<Basket> RemoveItemFromBasketAsync(string basketId, string productId, CancellationToken token = default);

        Task<Basket> UpdateItemInBasketAsync(string basketId, ProductItem item, DeliveryMethod? method, string storeId = null, CancellationToken token = default);

        Task<Basket> ApplyCouponCodeAsync(string basketId, CouponItem coupon, CancellationToken token = default);

        Task<Basket> RemoveCouponCodeAsync(string basketId, CouponItem coupon, CancellationToken token = default);

        Task<ShippingMethodResult> GetBasketShippingMethodsAsync(string basketId, string shipmentId, CancellationToken token = default);

        Task<Basket> UpdateBasketShippingMethodsAsync(string basketId, string shipmentId, ShippingMethod shippingMethod, CancellationToken token = default);

        /// <summary>
        /// Creates an empty server basket; if the customer's basket quota is full, the basket named
        /// by the server is deleted and creation is tried again.
        /// </summary>
        Task<Basket> CreateBasketAsync(string customerId = null);

        Task<Basket> CreateBasketAsync(Basket basket);

        Task<Basket> GetCurrentBasketAsync();

        /// <summary>
        /// Returns true when the guest basket was merged into a newly created account basket;
        /// failures are logged instead of thrown.
        /// </summary>
        Task<bool> MergeOrTransferBasketAsync(Basket guestBasket);

        Task<Basket> UpdateBasketCustomerEmailAsync(string basketId, CustomerInfo customerInfo, CancellationToken token = default);

        Task<Order> PlaceOrderAsync(Basket basket, CancellationToken token = default);

        /// <summary>
        /// Clears only the locally stored basket id and cart count; the server basket is left in
        /// place.
        /// </summary>
        Task ClearBasketAsync(CancellationToken token = default);
        Task<Basket> UpdateShipmentContactAsync(string basketId, string firstName, string lastName, string phone, Shipment shipment, CancellationToken token);
        Task<Basket> AddStorePickupItemToBasketAsync(ProductItem item, string storeId, CancellationToken token = default);
        Task<Basket> ApplyPerksAsync(IEnumerable<string> codes, CancellationToken token = default);
        Task<Basket> RemovePerksAsync(CancellationToken token = default);
        Task<Basket> UpdatePickupPersonAsync(string firstName, string lastName, string phone, string email, CancellationToken token = default);
        Task<Basket> ClearPickupPersonAsync(CancellationToken token = default);
        /// <summary>
        /// Looks up a gift certificate by code and PIN without touching any basket.
        /// </summary>
        Task<ClutchGiftCertificate> GetGiftCertificateDetails(string gcCode, string gcPin, CancellationToken token = default);
        Task DeleteBasketAsync(string basketId, CancellationToken token = default);

        #endregion Basket
    }
}
