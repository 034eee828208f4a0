namespace Ralmevik.SAL.Salesforce
{
    using System.Threading;
    using System.Threading.Tasks;

    using Ralmevik.DTO.Enums;
    using Ralmevik.DTO.Salesforce;

    /// <summary>
    /// Basket operations. Most calls return the updated basket, so callers should replace their
    /// copy with the result. Pickup requires a store id.
    /// </summary>
    public interface IBasketsClient
    {
        /// <summary>
        /// Delete Basket.
        /// </summary>
        /// <remarks>
        /// Deletes the basket identified by the given basket ID.
        /// </remarks>
        /// <param name="basketId">The basket identifier.</param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type void.</returns>
        Task DeleteBasketsByIdAsync(string basketId, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Delete Basket Coupon.
        /// </summary>
        /// <remarks>
        /// Removes the specified coupon from the specified basket.
        /// </remarks>
        /// <param name="basketId">The basket identifier.</param>
        /// <param name="couponItemId">The coupon item identifier.</param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="Basket"/>.</returns>
        Task<Basket> DeleteBasketsByIdCouponsByIdAsync(string basketId, string couponItemId, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Delete Basket Item.
        /// </summary>
        /// <remarks>
        /// Removes the item that has the given item ID from the basket.
        /// </remarks>
        /// <param name="basketId">The basket identifier.</param>
        /// <param name="itemId">The item identifier.</param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="Basket"/>.</returns>
        Task<Basket> DeleteBasketsByIdItemsByIdAsync(string basketId, string itemId, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Delete Basket Payment Instrument.
        /// </summary>
        /// <remarks>
        /// Removes the specified payment instrument from the basket.
        /// </remarks>
        /// <param name="basketId">The basket identifier.</param>
        /// <param name="paymentInstrumentId">The payment instrument identifier.</param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="Basket"/>.</returns>
        Task<Basket> DeleteBasketsByIdPaymentInstrumentsByIdAsync(string basketId, string paymentInstrumentId, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Delete Basket Price Adjustment.
        /// </summary>
        /// <remarks>
        /// Removes the specified price adjustment from the basket.
        /// </remarks>
        /// <param name="basketId">The basket identifier.</param>
        /// <param name="priceAdjustmentId">The price adjustment identifier.</param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="Basket"/>.</returns>
        Task<Basket> DeleteBasketsByIdPriceAdjustmentsByIdAsync(string basketId, string priceAdjustmentId, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Delete Basket Shipment.
        /// </summary>
        /// <remarks>
        /// Removes the specified shipment from the basket.
        /// </remarks>
        /// <param name="basketId">The basket identifier.</param>
        /// <param name="shipmentId">The shipment identifier.</param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="Basket"/>.</returns>
        Task<Basket> DeleteBasketsByIdShipmentsByIdAsync(string basketId, string shipmentId, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Get Basket
        /// </summary>
        /// <remarks>
        /// Gets a basket.
        /// </remarks>
        /// <param name="basketId">The basket identifier.</param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="Basket"/>.</returns>
        Task<Basket> GetBasketsByIdAsync(string basketId, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Get Approaching Basket Discounts
        /// </summary>
        /// <remarks>
        /// Returns the approaching order discounts of a basket.
        /// </remarks>
        /// <param name="basketId">The basket identifier.</param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="ApproachingDiscountResult"/>.</returns>
        Task<ApproachingDiscountResult> GetBasketsByIdApproachingDiscountsAsync(string basketId, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Get Payment Methods for Basket
        /// </summary>
        /// <remarks>
        /// returns the applicable payment methods and payment cards for the basket. The results may vary depending on the total gross price of the order.
        /// </remarks>
        /// <param name="basketId">The basket identifier.</param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="PaymentMethodResult"/>.</returns>
        Task<PaymentMethodResult> GetBasketsByIdPaymentMethodsAsync(string basketId, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Get Applicable Shipping Methods For Shipment.
        /// </summary>
        /// <remarks>
        /// Get all the applicable shipping methods (including pricing) for a given shipping address within the basket. In addition to all the publicly available shipping methods that are assigned to the current site.
        /// </remarks>
        /// <param name="basketId">The basket identifier.</param>
        /// <param name="shipmentId">The shipment identifier.</param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="ShippingMethodResult"/>.</returns>
        Task<ShippingMethodResult> GetBasketsByIdShipmentsByIdShippingMethodsAsync(string basketId, string shipmentId, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Update Basket.
        /// </summary>
        /// <remarks>
        /// Updates the basket. Currently is is not supported to add additional basket items within the basket resource nor to update existing basket items.
        /// </remarks>
        /// <param name="body"></param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="Basket"/>.</returns>
        Task<Basket> PatchBasketsByIdAsync(Basket body, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Update Basket Item.
        /// </summary>
        /// <remarks>
        /// Updates the given basket item. Supports changing inventory ID, quantity and shipment. Will fail to change to out of stock.
        /// </remarks>
        /// <param name="basketId">The basket identifier.</param>
        /// <param name="itemId">The item identifier.</param>
        /// <param name="body"></param>
        /// <param name="method">Can be 'ship' or 'pickup'</param>
        /// <param name="storeId">StoreId if delivery method is 'pickup'</param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="Basket"/>.</returns>
        Task<Basket> PatchBasketsByIdItemsByIdAsync(string basketId, string itemId, ProductItem body, DeliveryMethod? method, string storeId = null, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Update Basket Payment Instrument.
        /// </summary>
        /// <remarks>
        /// Updates the specified payment instrument of the basket. Supported is amount, selected card and credit card information for direct payment.
        /// </remarks>
        /// <param name="basketId">The basket identifier.</param>
        /// <param name="paymentInstrumentId">The payment instrument identifier.</param>
        /// <param name="body"></param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="Basket"/>.</returns>
        Task<Basket> PatchBasketsByIdPaymentInstrumentsByIdAsync(string basketId, string paymentInstrumentId,
            BasketPaymentInstrumentRequest body, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Update Basket Price Adjustment.
        /// </summary>
        /// <remarks>
        /// Updates the given basket's price adjustment. Only supports updating the manualCouponCode and manualPriceAdjustment.
        /// </remarks>
        /// <param name="basketId">The basket identifier.</param>
        /// <param name="priceAdjustmentId">The price adjustment identifier.</param>
        /// <param name="body"></param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="Basket"/>.</returns>
        Task<Basket> PatchBasketsByIdPriceAdjustmentsByIdAsync(string basketId, string priceAdjustmentId,
            PriceAdjustment body, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Update Basket Shipment.
        /// </summary>
        /// <remarks>
        /// Updates the given basket shipment. Only supports updating singleShipping and adjustedMerchandizeTotalNetPrice.
        /// </remarks>
        /// <param name="basketId">The basket identifier.</param>
        /// <param name="shipmentId">The shipment identifier.</param>
        /// <param name="body"></param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="Basket"/>.</returns>
        Task<Basket> PatchBasketsByIdShipmentsByIdAsync(string basketId, string shipmentId, Shipment body, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Create Basket.
        /// </summary>
        /// <remarks>
        /// Creates a basket which represents the starting point in the order flow.
        /// When creating a basket a source code, product list item, and/or currency can be specified as URL parameters. Doing so will cause those pieces of information to be copied from those potential candidates to the basket. If there are coupon codes with the candidates of the basket, the coupons are also copied to the basket.
        /// If a product ID and a basket total price are specified as URL parameters, the basket will be discarded and the response will contain a basket which holds the product and its price in the inventory list only. All other properties are NULL. This variant of the POST method exists to provide a transient basket that is used to display an off-site list representation, e.g. We also use this method as an Ajax callback from the product detail page footer in cases where we can properly leverage it.
        /// </remarks>
        /// <param name="body"></param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="Basket"/>.</returns>
        Task<Basket> PostBasketsAsync(Basket body = default(Basket), CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Add Basket Coupon.
        /// </summary>
        /// <remarks>
        /// Adds the given coupon to the specified basket and performs a recalculation. Currently all coupons are allowed except if another coupon has already been issued.
        /// </remarks>
        /// <param name="basketId">The basket identifier.</param>
        /// <param name="body"></param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="Basket"/>.</returns>
        Task<Basket> PostBasketsByIdCouponsAsync(string basketId, CouponItem body, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Add Basket Item.
        /// </summary>
        /// <remarks>
        /// Adds the given item to the basket.
        /// </remarks>
        /// <param name="basketId">The basket identifier.</param>
        /// <param name="body"></param>
        /// <param name="deliveryMethod">Can be 'ship' or 'pickup'</param>
        /// <param name="storeId">StoreId if delivery method is 'pickup'</param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="Basket"/>.</returns>
        Task<Basket> PostBasketsByIdItemsAsync(string basketId, ProductItem body, DeliveryMethod? deliveryMethod = default(DeliveryMethod?), string storeId = null, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Create Basket Payment Instrument.
        /// </summary>
        /// <remarks>
        /// Creates a payment instrument within a basket. Typically this API is not necessary as the Create Order API can be called with the payment instruments. The primary reason for creating a payment instrument manually is to populate the gift card balance.
        /// </remarks>
        /// <param name="basketId">The basket identifier.</param>
        /// <param name="body"></param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="Basket"/>.</returns>
        Task<Basket> PostBasketsByIdPaymentInstrumentsAsync(string basketId, BasketPaymentInstrumentRequest body, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Create Basket Shipment.
        /// </summary>
        /// <remarks>
        /// Creates a new basket shipment. The new shipment only has an assigned ID and default values (e.g. shipping rate) and no shipping address and no products. Hence this method is much rather for internal purposes. The primary client for this resource is the frontend shopping cart to support multi-shipment. The service also uses this resource to implement multi-shipping cart addition of individual products.
        /// </remarks>
        /// <param name="basketId">The basket identifier.</param>
        /// <param name="body"></param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="Basket"/>.</returns>
        Task<Basket> PostBasketsByIdShipmentsAsync(string basketId, Shipment body, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Create basket from order
        /// </summary>
        /// <param name="body"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        Task<Basket> PostBasketsReferenceAsync(BasketReference body, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Update Basket Billing Address.
        /// </summary>
        /// <remarks>
        /// Sets or updates the billing address for this basket. If the useAsShipping parameter is provided and set to true, the shipping address will be assigned to this order's shipping address. The useAsShipping can be used when the shopper provides an identical billing and shipping address. It is possible to provide either an address body or a customerAddressId parameter, but not both in the same request.
        /// </remarks>
        /// <param name="basketId">The basket identifier.</param>
        /// <param name="useAsShipping">Use this address as shipping address</param>
        /// <param name="customerAddressId">Reference to a customer address</param>
        /// <param name="body"></param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="Basket"/>.</returns>
        Task<Basket> PutBasketsByIdBillingAddressAsync(string basketId, bool? useAsShipping = default(bool?), string customerAddressId = null, OrderAddress body = null, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Update Basket Customer.
        /// </summary>
        /// <remarks>
        /// Sets or updates the customer for this basket. The customer needs a firstName, lastName and email when provided as a new billing address. The possible types for the customer are 'registered' and 'guest'. The registered customer must provide a customer number and login, while the guest customer only needs the email.
        /// </remarks>
        /// <param name="basketId">The basket identifier.</param>
        /// <param name="body"></param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="Basket"/>.</returns>
        Task<Basket> PutBasketsByIdCustomerAsync(string basketId, CustomerInfo body, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Update Shipping Address For Shipment.
        /// </summary>
        /// <remarks>
        /// Sets or updates the shipping address for this shipment. If the useAsBilling parameter is provided and set to true, the shipping address will be assigned to this order's billing address.
        /// The useAsBilling can be used when the shopper provides an identical billing and shipping address. It is possible to provide either an address body or a customerAddressId parameter, but not both in the same request.
        /// </remarks>
        /// <param name="basketId">The basket identifier.</param>
        /// <param name="shipmentId">The shipment identifier.</param>
        /// <param name="useAsBilling">Use this address as billing address</param>
        /// <param name="customerAddressId">Reference to a customer address</param>
        /// <param name="body"></param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="Basket"/>.</returns>
        Task<Basket> PutBasketsByIdShipmentsByIdShippingAddressAsync(string basketId, string shipmentId,
            OrderAddress body, bool? useAsBilling = default(bool?), string customerAddressId = null, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Select Shipping Method For Shipment.
        /// </summary>
        /// <remarks>
        /// Updates the shipping method applied to a basket shipment. Make sure to refresh the basket after changing it as the shipping price may have changed.
        /// </remarks>
        /// <param name="basketId">The basket identifier.</param>
        /// <param name="shipmentId">The shipment identifier.</param>
        /// <param name="body"></param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="Basket"/>.</returns>
        Task<Basket> PutBasketsByIdShipmentsByIdShippingMethodAsync(string basketId, string shipmentId,
            ShippingMethod body, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Update Storefront Selections.
        /// </summary>
        /// <remarks>
        /// Sets or updates the storefront selections to the basket. This call is usually performed after the storefront checkout Shipping step on page load.
        /// </remarks>
        /// <param name="basketId">The basket identifier.</param>
        /// <param name="exchange">Are we exchanging stuff</param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="Basket"/>.</returns>
        Task<Basket> PutBasketsByIdStorefrontAsync(string basketId, bool? exchange = default(bool?), CancellationToken token = default(CancellationToken));
    }
}
