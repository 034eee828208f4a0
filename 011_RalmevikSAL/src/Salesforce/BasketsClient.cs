/*
 * Builds the basket REST calls by joining path segments under EndpointDefinitions.Baskets and
 * passing each one to the inherited RequestDataAsync. RequestDataAsync takes, in order, an
 * endpoint, an HTTP method, optional segments, an optional query dictionary, an optional body and
 * a cancellation token. Most calls answer with the whole updated Basket, so callers replace their
 * copy after each change; deleting a basket answers with nothing. The class keeps no state of its
 * own beyond constants, and every sub-resource call needs a basketId taken from a Basket such as
 * the one PostBasketsAsync returns. Two static helpers build query values and give null for any
 * argument that was not supplied.
 */
using Ralmevik.DTO.Enums;
using Ralmevik.DTO.Salesforce;
using Ralmevik.SAL.Clients;
using Ralmevik.SAL.Interfaces;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Ralmevik.SAL.Salesforce
{
    /// <summary>
    /// Baskets and their items, coupons, payment instruments, price adjustments, shipments and
    /// addresses, under the baskets endpoint.
    /// </summary>
    public class BasketsClient : SalesforceClient, IBasketsClient
    {
        /// <summary>
        /// Route words placed as literal elements of the segments array after the basket id; each
        /// spelling has to match the server route, and ShippingMethodsSegment and
        /// ShippingMethodSegment differ by one letter but serve different calls.
        /// </summary>
        private const string ReferenceSegment = "reference";
        private const string ItemsSegment = "items";
        private const string CouponsSegment = "coupons";
        private const string PaymentInstrumentsSegment = "payment_instruments";
        private const string PriceAdjustmentsSegment = "price_adjustments";
        private const string ShipmentsSegment = "shipments";
        private const string ShippingMethodsSegment = "shipping_methods";
        private const string ShippingMethodSegment = "shipping_method";
        private const string ShippingAddressSegment = "shipping_address";
        private const string BillingAddressSegment = "billing_address";
        private const string CustomerSegment = "customer";
        private const string StorefrontSegment = "storefront";
        private const string PaymentMethodsSegment = "payment_methods";
        private const string ApproachingDiscountsSegment = "approaching_discounts";

        /// <summary>
        /// Query parameter names; boolean values reach them through ToQueryValue, and string values
        /// go in as given.
        /// </summary>
        private const string UseAsBilling = "use_as_billing";
        private const string UseAsShipping = "use_as_shipping";
        private const string CustomerAddressId = "customer_address_id";
        private const string Exchange = "exchange";

        public BasketsClient(IEnvironmentConfig configuration, ISecureStorageProvider secureStorage, IConnectionStatusProvider connectionStatusProvider) : base(configuration, secureStorage, connectionStatusProvider)
        {
        }

        #region Baskets

        /// <summary>
        /// With no arguments, null is passed as the body, and RequestDataAsync decides what is
        /// posted; there are no segments, so the request goes to the bare baskets endpoint.
        /// </summary>
        public Task<Basket> PostBasketsAsync(Basket body = default(Basket), CancellationToken token = default(CancellationToken))
        {
            return RequestDataAsync<Basket>(EndpointDefinitions.Baskets, HttpMethod.Post, body: body, token: token);
        }

        public Task<Basket> PostBasketsReferenceAsync(BasketReference body, CancellationToken token = default(CancellationToken))
        {
            // Uses the same verb and endpoint as PostBasketsAsync, so only the extra reference
            // segment separates the two routes.
            return RequestDataAsync<Basket>(EndpointDefinitions.Baskets, HttpMethod.Post, new[] { ReferenceSegment }, body: body, token: token);
        }

        public Task<Basket> GetBasketsByIdAsync(string basketId, CancellationToken token = default(CancellationToken))
        {
            // The id is put in the path exactly as given; any escaping is up to RequestDataAsync.
            return RequestDataAsync<Basket>(EndpointDefinitions.Baskets, HttpMethod.Get, new[] { basketId }, token: token);
        }

        /// <summary>
        /// The basket is addressed by its own id.
        /// </summary>
        public Task<Basket> PatchBasketsByIdAsync(Basket body, CancellationToken token = default(CancellationToken))
        {
            // body.BasketId is read before RequestDataAsync runs, so a null body throws right
            // here, synchronously, instead of inside the returned task.
            return RequestDataAsync<Basket>(EndpointDefinitions.Baskets, HttpMethod.Patch, new[] { body.BasketId }, body: body, token: token);
        }

        public Task DeleteBasketsByIdAsync(string basketId, CancellationToken token = default(CancellationToken))
        {
            // Uses the non-generic overload, so the caller learns only whether the call finished
            // or failed and gets no Basket back.
            return RequestDataAsync(EndpointDefinitions.Baskets, HttpMethod.Delete, new[] { basketId }, token: token);
        }

        public Task<Basket> PutBasketsByIdCustomerAsync(string basketId, CustomerInfo body, CancellationToken token = default(CancellationToken))
        {
            // Sends the CustomerInfo as the body of baskets/{basketId}/customer.
            return RequestDataAsync<Basket>(EndpointDefinitions.Baskets, HttpMethod.Put, new[] { basketId, CustomerSegment }, body: body, token: token);
        }

        public Task<Basket> PutBasketsByIdStorefrontAsync(string basketId, bool? exchange = default(bool?), CancellationToken token = default(CancellationToken))
        {
            // Passes the query as the fourth argument and sends no body; for example, exchange
            // true gives exchange=true, and a null exchange leaves a null value.
            var query = new Dictionary<string, string> { [Exchange] = ToQueryValue(exchange) };
            return RequestDataAsync<Basket>(EndpointDefinitions.Baskets, HttpMethod.Put, new[] { basketId, StorefrontSegment }, query, token: token);
        }

        public Task<PaymentMethodResult> GetBasketsByIdPaymentMethodsAsync(string basketId, CancellationToken token = default(CancellationToken))
        {
            // A read-only GET whose answer is a PaymentMethodResult, not a Basket.
            return RequestDataAsync<PaymentMethodResult>(EndpointDefinitions.Baskets, HttpMethod.Get, new[] { basketId, PaymentMethodsSegment }, token: token);
        }

        public Task<ApproachingDiscountResult> GetBasketsByIdApproachingDiscountsAsync(string basketId, CancellationToken token = default(CancellationToken))
        {
            // Same form as the payment-method lookup, aimed at the approaching_discounts segment.
            return RequestDataAsync<ApproachingDiscountResult>(EndpointDefinitions.Baskets, HttpMethod.Get, new[] { basketId, ApproachingDiscountsSegment }, token: token);
        }

        #endregion

        #region Items

        /// <summary>
        /// The item goes out as a one-element list; delivery method and store go in the query
        /// ("dm", "sid") and are left out when null.
        /// </summary>
        public Task<Basket> PostBasketsByIdItemsAsync(string basketId, ProductItem body, DeliveryMethod? deliveryMethod = default(DeliveryMethod?), string storeId = null, CancellationToken token = default(CancellationToken))
        {
            // Arguments go by position here: the query, then the one-element array body, then the
            // token; for example, a null deliveryMethod with storeId "42" gives a null
            // delivery-method value and a store id of "42".
            return RequestDataAsync<Basket>(EndpointDefinitions.Baskets, HttpMethod.Post, new[] { basketId, ItemsSegment }, DeliveryQuery(deliveryMethod, storeId), new[] { body }, token);
        }

        public Task<Basket> PatchBasketsByIdItemsByIdAsync(string basketId, string itemId, ProductItem body, DeliveryMethod? method, string storeId = null, CancellationToken token = default(CancellationToken))
        {
            // Unlike the POST, this sends the item itself, not wrapped in an array, to
            // items/{itemId}; method has no default, so callers must pass it, even as null.
            return RequestDataAsync<Basket>(EndpointDefinitions.Baskets, HttpMethod.Patch, new[] { basketId, ItemsSegment, itemId }, DeliveryQuery(method, storeId), body, token);
        }

        public Task<Basket> DeleteBasketsByIdItemsByIdAsync(string basketId, string itemId, CancellationToken token = default(CancellationToken))
        {
            // Removing an item answers with the updated Basket, unlike DeleteBasketsByIdAsync,
            // which answers with nothing.
            return RequestDataAsync<Basket>(EndpointDefinitions.Baskets, HttpMethod.Delete, new[] { basketId, ItemsSegment, itemId }, token: token);
        }

        #endregion

        #region Coupons

        public Task<Basket> PostBasketsByIdCouponsAsync(string basketId, CouponItem body, CancellationToken token = default(CancellationToken))
        {
            // Posts one CouponItem, not wrapped, to the coupons collection.
            return RequestDataAsync<Basket>(EndpointDefinitions.Baskets, HttpMethod.Post, new[] { basketId, CouponsSegment }, body: body, token: token);
        }

        public Task<Basket> DeleteBasketsByIdCouponsByIdAsync(string basketId, string couponItemId, CancellationToken token = default(CancellationToken))
        {
            // couponItemId names a coupon entry in this basket and becomes the last path segment.
            return RequestDataAsync<Basket>(EndpointDefinitions.Baskets, HttpMethod.Delete, new[] { basketId, CouponsSegment, couponItemId }, token: token);
        }

        #endregion

        #region Payment Instruments

        public Task<Basket> PostBasketsByIdPaymentInstrumentsAsync(string basketId, BasketPaymentInstrumentRequest body, CancellationToken token = default(CancellationToken))
        {
            // The instrument request goes to the payment_instruments collection, and the updated
            // Basket comes back.
            return RequestDataAsync<Basket>(EndpointDefinitions.Baskets, HttpMethod.Post, new[] { basketId, PaymentInstrumentsSegment }, body: body, token: token);
        }

        public Task<Basket> PatchBasketsByIdPaymentInstrumentsByIdAsync(string basketId, string paymentInstrumentId,
            BasketPaymentInstrumentRequest body, CancellationToken token = default(CancellationToken))
        {
            // Three segments give the path
            // baskets/{basketId}/payment_instruments/{paymentInstrumentId}.
            return RequestDataAsync<Basket>(EndpointDefinitions.Baskets, HttpMethod.Patch, new[] { basketId, PaymentInstrumentsSegment, paymentInstrumentId }, body: body, token: token);
        }

        public Task<Basket> DeleteBasketsByIdPaymentInstrumentsByIdAsync(string basketId, string paymentInstrumentId, CancellationToken token = default(CancellationToken))
        {
            return RequestDataAsync<Basket>(EndpointDefinitions.Baskets, HttpMethod.Delete, new[] { basketId, PaymentInstrumentsSegment, paymentInstrumentId }, token: token);
        }

        #endregion

        #region Price Adjustments

        public Task<Basket> PatchBasketsByIdPriceAdjustmentsByIdAsync(string basketId, string priceAdjustmentId,
            PriceAdjustment body, CancellationToken token = default(CancellationToken))
        {
            // Price adjustments can only be changed or removed here; this client has no POST for
            // them.
            return RequestDataAsync<Basket>(EndpointDefinitions.Baskets, HttpMethod.Patch, new[] { basketId, PriceAdjustmentsSegment, priceAdjustmentId }, body: body, token: token);
        }

        public Task<Basket> DeleteBasketsByIdPriceAdjustmentsByIdAsync(string basketId, string priceAdjustmentId, CancellationToken token = default(CancellationToken))
        {
            return RequestDataAsync<Basket>(EndpointDefinitions.Baskets, HttpMethod.Delete, new[] { basketId, PriceAdjustmentsSegment, priceAdjustmentId }, token: token);
        }

        #endregion

        #region Shipments and Addresses

        public Task<Basket> PostBasketsByIdShipmentsAsync(string basketId, Shipment body, CancellationToken token = default(CancellationToken))
        {
            // Adds a Shipment and answers with the Basket that holds it; the new shipment's id has
            // to be read from that Basket.
            return RequestDataAsync<Basket>(EndpointDefinitions.Baskets, HttpMethod.Post, new[] { basketId, ShipmentsSegment }, body: body, token: token);
        }

        public Task<Basket> PatchBasketsByIdShipmentsByIdAsync(string basketId, string shipmentId, Shipment body, CancellationToken token = default(CancellationToken))
        {
            return RequestDataAsync<Basket>(EndpointDefinitions.Baskets, HttpMethod.Patch, new[] { basketId, ShipmentsSegment, shipmentId }, body: body, token: token);
        }

        public Task<Basket> DeleteBasketsByIdShipmentsByIdAsync(string basketId, string shipmentId, CancellationToken token = default(CancellationToken))
        {
            return RequestDataAsync<Basket>(EndpointDefinitions.Baskets, HttpMethod.Delete, new[] { basketId, ShipmentsSegment, shipmentId }, token: token);
        }

        public Task<ShippingMethodResult> GetBasketsByIdShipmentsByIdShippingMethodsAsync(string basketId, string shipmentId, CancellationToken token = default(CancellationToken))
        {
            // Four segments give shipments/{shipmentId}/shipping_methods (plural) for the GET,
            // while setting a method uses the singular shipping_method.
            return RequestDataAsync<ShippingMethodResult>(EndpointDefinitions.Baskets, HttpMethod.Get, new[] { basketId, ShipmentsSegment, shipmentId, ShippingMethodsSegment }, token: token);
        }

        public Task<Basket> PutBasketsByIdShipmentsByIdShippingMethodAsync(string basketId, string shipmentId,
            ShippingMethod body, CancellationToken token = default(CancellationToken))
        {
            // Sends one ShippingMethod as the body; the answer is the Basket, not a
            // ShippingMethodResult.
            return RequestDataAsync<Basket>(EndpointDefinitions.Baskets, HttpMethod.Put, new[] { basketId, ShipmentsSegment, shipmentId, ShippingMethodSegment }, body: body, token: token);
        }

        public Task<Basket> PutBasketsByIdShipmentsByIdShippingAddressAsync(string basketId, string shipmentId,
            OrderAddress body, bool? useAsBilling = default(bool?), string customerAddressId = null, CancellationToken token = default(CancellationToken))
        {
            // Both keys are always added; for example, useAsBilling false and no customerAddressId
            // give use_as_billing=false and a null customer_address_id.
            var query = new Dictionary<string, string>
            {
                [UseAsBilling] = ToQueryValue(useAsBilling),
                [CustomerAddressId] = customerAddressId
            };
            return RequestDataAsync<Basket>(EndpointDefinitions.Baskets, HttpMethod.Put, new[] { basketId, ShipmentsSegment, shipmentId, ShippingAddressSegment }, query, body, token);
        }

        /// <summary>
        /// Unlike the shipping-address call, body comes after the query arguments and is optional,
        /// so a caller can give only customerAddressId; the path sits under the basket, not under a
        /// shipment.
        /// </summary>
        public Task<Basket> PutBasketsByIdBillingAddressAsync(string basketId, bool? useAsShipping = default(bool?), string customerAddressId = null, OrderAddress body = null, CancellationToken token = default(CancellationToken))
        {
            var query = new Dictionary<string, string>
            {
                [UseAsShipping] = ToQueryValue(useAsShipping),
                [CustomerAddressId] = customerAddressId
            };
            return RequestDataAsync<Basket>(EndpointDefinitions.Baskets, HttpMethod.Put, new[] { basketId, BillingAddressSegment }, query, body, token);
        }

        #endregion

        /// <summary>
        /// Always returns both keys, with null for whichever of deliveryMethod or storeId was not
        /// supplied.
        /// </summary>
        private static Dictionary<string, string> DeliveryQuery(DeliveryMethod? deliveryMethod, string storeId)
        {
            // SerializeObject writes a string-named enum as a quoted JSON string and Trim('"')
            // removes the quotes; if the enum is written as a number instead, the digits pass
            // through unchanged.
            return new Dictionary<string, string>
            {
                // The enum's own wire name (its EnumMember value).
                [Constants.Parameters.DeliveryMethod] = deliveryMethod == null ? null : JsonConvert.SerializeObject(deliveryMethod.Value).Trim('"'),
                [Constants.Parameters.StoreId] = storeId
            };
        }

        /// <summary>
        /// bool.ToString gives "True" or "False", which is lowered to "true" or "false"; null stays
        /// null through the ?. operator.
        /// </summary>
        private static string ToQueryValue(bool? value) => value?.ToString().ToLowerInvariant();
    }
}
