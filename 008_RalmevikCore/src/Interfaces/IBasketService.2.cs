namespace Ralmevik.Core.Interfaces
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using Ralmevik.DTO.Enums;
    using Ralmevik.DTO.Salesforce;

    /// <summary>
    /// Basket service.
    /// </summary>
    public interface IBasketService
    {
        /// <summary>
        /// Create the basket async.
        /// </summary>
        /// <returns>The basket.</returns>
        /// <param name="customerId">Customer identifier.</param>
        Task<Basket> CreateBasketAsync(string customerId);

        /// <summary>
        /// Create the basket async.
        /// </summary>
        /// <returns>The basket.</returns>
        /// <param name="basket">Basket.</param>
        Task<Basket> CreateBasketAsync(Basket basket);

        /// <summary>
        /// Gets the basket async.
        /// </summary>
        /// <returns>The basket async.</returns>
        Task<Basket> GetCurrentBasketAsync();

        /// <summary>
        /// Merges the or transfer basket async.
        /// </summary>
        /// <returns>The or transfer basket async.</returns>
        /// <param name="guestBasket">Guest basket.</param>
        Task<bool> MergeOrTransferBasketAsync(Basket guestBasket);

        /// <summary>
        /// Creates the payment method async.
        /// </summary>
        /// <returns>The payment method async.</returns>
        /// <param name="basketId">Basket identifier.</param>
        /// <param name="body">Payment instrument.</param>
        Task<Basket> CreateBasketPaymentMethodAsync(
            string basketId,
            BasketPaymentInstrumentRequest body,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Updates the payment method async.
        /// </summary>
        /// <returns>The payment method async.</returns>
        /// <param name="basketId">Basket identifier.</param>
        /// <param name="paymentInstrumentId">Payment instrument identifier.</param>
        /// <param name="body">Payment instrument.</param>
        Task<Basket> UpdateBasketPaymentMethodAsync(
            string basketId,
            string paymentInstrumentId,
            BasketPaymentInstrumentRequest body,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Removes the payment method async.
        /// </summary>
        /// <returns>The payment method async.</returns>
        /// <param name="basketId">Basket identifier.</param>
        /// <param name="paymentInstrumentId">Payment instrument identifier.</param>
        Task<Basket> RemovePaymentMethodAsync(
            string basketId,
            string paymentInstrumentId,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Updates the billing address async.
        /// </summary>
        /// <returns>The billing address async.</returns>
        /// <param name="basketId">Basket identifier.</param>
        /// <param name="address">Address.</param>
        /// <param name="useAsShipping">Use as shipping or not.</param>
        Task<Basket> UpdateBasketBillingAddressAsync(
            string basketId,
            OrderAddress address,
            bool useAsShipping = false,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Updates the shipping address async.
        /// </summary>
        /// <returns>The shipping address async.</returns>
        /// <param name="basketId">Basket identifier.</param>
        /// <param name="shippingAddressId">Shipping address identifier.</param>
        /// <param name="address">Address.</param>
        /// <param name="useAsBilling">Use as billing or not.</param>
        Task<Basket> UpdateBasketShippingAddressAsync(
            string basketId,
            string shippingAddressId,
            OrderAddress address,
            bool useAsBilling,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Gets the basket shipping methods async.
        /// </summary>
        /// <returns>The basket shipping methods async.</returns>
        /// <param name="basketId">Basket identifier.</param>
        Task<ShippingMethodResult> GetBasketShippingMethodsAsync(
            string basketId,
            string shipmentId,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Updates the basket shipping methods async.
        /// </summary>
        /// <returns>The basket shipping methods async.</returns>
        /// <param name="basketId">Basket identifier.</param>
        /// <param name="shippingMethod">Shipping method.</param>
        Task<Basket> UpdateBasketShippingMethodsAsync(
            string basketId,
            string shipmentId,
            ShippingMethod shippingMethod,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Deletes the basket async.
        /// </summary>
        /// <returns>The basket async.</returns>
        Task DeleteBasketAsync(
            string basketId,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Adds the product to basket async.
        /// </summary>
        /// <returns>The product to basket async.</returns>
        /// <param name="item">Item.</param>
        Task<Basket> AddItemToBasketAsync(
            ProductItem item,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Adds the item to basket async.
        /// </summary>
        /// <returns>The item to basket async.</returns>
        /// <param name="item">Item.</param>
        /// <param name="storeId">Store identifier.</param>
        Task<Basket> AddStorePickupItemToBasketAsync(
            ProductItem item,
            string storeId,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Removes the product from basket async.
        /// </summary>
        /// <returns>The product from basket async.</returns>
        /// <param name="basketId">Basket identifier.</param>
        /// <param name="productId">Product identifier.</param>
        Task<Basket> RemoveItemFromBasketAsync(
            string basketId,
            string productId,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Updates the product from basket async.
        /// </summary>
        /// <returns>The product from basket async.</returns>
        /// <param name="basketId">Basket identifier.</param>
        /// <param name="item">Item.</param>
        Task<Basket> UpdateItemInBasketAsync(
            string basketId,
            ProductItem item,
            DeliveryMethod? method,
            string storeId = null,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Applies the coupon code async.
        /// </summary>
        /// <returns>The coupon code async.</returns>
        /// <param name="basketId">Basket identifier.</param>
        /// <param name="coupon">Coupon.</param>
        Task<Basket> ApplyCouponCodeAsync(
            string basketId,
            CouponItem coupon,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Removes the coupon code async.
        /// </summary>
        /// <returns>The coupon code async.</returns>
        /// <param name="basketId">Basket identifier.</param>
        /// <param name="coupon">Coupon.</param>
        Task<Basket> RemoveCouponCodeAsync(
            string basketId,
            CouponItem coupon,
            CancellationToken token = default(CancellationToken));


        /// <summary>
        /// Applies the perks.
        /// </summary>
        /// <returns>The perks.</returns>
        /// <param name="codes">Codes.</param>
        Task<Basket> ApplyPerksAsync(
            IEnumerable<string> codes,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Removes the perks.
        /// </summary>
        /// <returns>The perks.</returns>
        Task<Basket> RemovePerksAsync(
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Updates the pickup person.
        /// </summary>
        /// <returns>The pickup person.</returns>
        /// <param name="firstName">First name.</param>
        /// <param name="lastName">Last name.</param>
        /// <param name="phone">Phone.</param>
        /// <param name="email">Email.</param>
        Task<Basket> UpdatePickupPersonAsync(
            string firstName,
            string lastName,
            string phone,
            string email,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Clears the pickup person.
        /// </summary>
        /// <returns>The pickup person.</returns>
        Task<Basket> ClearPickupPersonAsync(CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Updates the shipment contact.
        /// </summary>
        /// <returns>The shipment contact.</returns>
        /// <param name="basketId">Basket identifier.</param>
        /// <param name="firstName">First name.</param>
        /// <param name="lastName">Last name.</param>
        /// <param name="phone">Phone.</param>
        Task<Basket> UpdateShipmentContactAsync(
            string basketId,
            string firstName,
            string lastName,
            string phone,
            Shipment shipment,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Updates the basket customer email async.
        /// </summary>
        /// <returns>The basket customer email async.</returns>
        /// <param name="basketId">Basket identifier.</param>
        /// <param name="customerInfo">Customer info.</param>
        Task<Basket> UpdateBasketCustomerEmailAsync(
            string basketId,
            CustomerInfo customerInfo,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Places the order async
        /// </summary>
        /// <returns>The order async.</returns>
        /// <param name="basket">Basket.</param>
        Task<Order> PlaceOrderAsync(Basket basket, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Removes basket from storage
        /// </summary>
        /// <returns>The basket async.</returns>
        Task ClearBasketAsync(CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Removes the payment method on login.
        /// </summary>
        /// <returns>The payment method on login.</returns>
        /// <param name="token">Token.</param>
        Task RemovePaymentMethodOnLoginAsync(
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Gets the gift certificate details.
        /// </summary>
        /// <returns>The gift certificate details.</returns>
        /// <param name="token">Token.</param>
        Task<ClutchGiftCertificate> GetGiftCertificateDetails(
            string gcCode,
            string gcPin,
            CancellationToken token = default(CancellationToken));

    }
}
