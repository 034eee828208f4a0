using Ralmevik.DTO.Salesforce;
using Ralmevik.SAL.Clients;
using Ralmevik.SAL.Interfaces;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Ralmevik.SAL.Salesforce
{
    /// <summary>
    /// Orders, their notes and payment instruments, under the orders endpoint.
    /// </summary>
    public class OrdersClient : SalesforceClient, IOrdersClient
    {
        private const string SkipAuthorization = "skip_authorization";
        private const string NotesSegment = "notes";
        private const string PaymentInstrumentsSegment = "payment_instruments";
        private const string PaymentMethods = "payment_methods";

        /// <summary>
        /// Constructor for the client
        /// </summary>
        /// <param name="configuration"></param>
        /// <param name="secureStorage"></param>
        /// <param name="connectionStatusProvIder"></param>
        public OrdersClient(IEnvironmentConfig configuration, ISecureStorageProvider secureStorage, IConnectionStatusProvider connectionStatusProvIder) : base(configuration, secureStorage, connectionStatusProvIder)
        {
        }

        #region Orders

        /// <summary>
        /// Creates an order
        /// </summary>
        /// <param name="body"></param>
        /// <param name="token"></param>
        /// <returns>Task of type Order</returns>
        public Task<Order> PostOrderAsync(Basket body, CancellationToken token = default(CancellationToken))
        {
            // Only the basket id is sent; the rest of the basket is not part of the request.
            return RequestDataAsync<Order>(EndpointDefinitions.SalesforceOrders, HttpMethod.Post, body: new { basketId = body.BasketId }, token: token);
        }

        /// <summary>
        /// Get a single order with the expected id
        /// </summary>
        /// <param name="orderId"></param>
        /// <param name="token"></param>
        /// <returns>Task of type Order</returns>
        public Task<Order> GetOrderByIdAsync(string orderId, CancellationToken token = default(CancellationToken))
        {
            var segments = new string[] { orderId };
            return RequestDataAsync<Order>(EndpointDefinitions.SalesforceOrders, HttpMethod.Get, segments: segments, token: token);
        }

        /// <summary>
        /// Update an order with the expected orderId
        /// </summary>
        /// <param name="orderId"></param>
        /// <param name="body"></param>
        /// <param name="token"></param>
        /// <returns>Task of type Order</returns>
        public Task<Order> PatchOrderAsync(string orderId, Order body, CancellationToken token = default(CancellationToken))
        {
            var segments = new string[] { orderId };
            return RequestDataAsync<Order>(EndpointDefinitions.SalesforceOrders, HttpMethod.Patch, segments: segments, body: body, token: token);
        }

        /// <summary>
        /// Replace an order with the expected orderId
        /// </summary>
        /// <param name="orderId"></param>
        /// <param name="body"></param>
        /// <param name="token"></param>
        /// <returns>Task of type Order</returns>
        public Task<Order> PutOrderAsync(string orderId, Basket body, CancellationToken token = default(CancellationToken))
        {
            var segments = new string[] { orderId };
            return RequestDataAsync<Order>(EndpointDefinitions.SalesforceOrders, HttpMethod.Put, segments: segments, body: body, token: token);
        }

        /// <summary>
        /// Create an order note for an order with the expected orderId
        /// </summary>
        /// <param name="orderId"></param>
        /// <param name="body"></param>
        /// <param name="token"></param>
        /// <returns>Task of type Order</returns>
        public Task<Order> PostOrderNotesAsync(string orderId, Note body, CancellationToken token = default(CancellationToken))
        {
            var segments = new string[] { orderId, NotesSegment };
            return RequestDataAsync<Order>(EndpointDefinitions.SalesforceOrders, HttpMethod.Post, segments: segments, body: body, token: token);
        }

        /// <summary>
        /// Delete an order note from an order with the expected orderId and noteId
        /// </summary>
        /// <param name="orderId"></param>
        /// <param name="noteId"></param>
        /// <param name="token"></param>
        /// <returns>Task of type Order</returns>
        public Task<Order> DeleteOrderNotesAsync(string orderId, string noteId, CancellationToken token = default(CancellationToken))
        {
            var segments = new string[] { orderId, NotesSegment, noteId };
            return RequestDataAsync<Order>(EndpointDefinitions.SalesforceOrders, HttpMethod.Delete, segments: segments, token: token);
        }

        #endregion

        #region Order Payment Instruments

        /// <summary>
        /// Add a payment instrument to the order
        /// </summary>
        /// <param name="orderId"></param>
        /// <param name="body"></param>
        /// <param name="skipAuthorization">If set to false the order total will be dynamically checked and payments will be authorized for the remaining order total.</param>
        /// <param name="token"></param>
        /// <returns>Task of type Order</returns>

        public Task<Order> PostOrderPaymentInstrumentsAsync(string orderId, OrderPaymentInstrumentRequest body, bool? skipAuthorization, CancellationToken token = default(CancellationToken))
        {
            // A null skipAuthorization is sent as False, and bool.ToString gives "True" or "False"
            // with a capital letter here.
            var query = new Dictionary<string, string>
            {
                [SkipAuthorization] = skipAuthorization.GetValueOrDefault().ToString()
            };
            var segments = new string[] { orderId, PaymentInstrumentsSegment };
            return RequestDataAsync<Order>(EndpointDefinitions.SalesforceOrders, HttpMethod.Post, segments: segments, queryParams: query, body: body, token: token);
        }

        /// <summary>
        /// Delete the payment instrument for an order
        /// </summary>
        /// <param name="orderId"></param>
        /// <param name="paymentInstrumentId"></param>
        /// <param name="token"></param>
        /// <returns>Task of type Order</returns>
        public Task<Order> DeleteOrderPaymentInstrumentsAsync(string orderId, string paymentInstrumentId, CancellationToken token = default(CancellationToken))
        {
            var segments = new string[] { orderId, PaymentInstrumentsSegment, paymentInstrumentId };
            return RequestDataAsync<Order>(EndpointDefinitions.SalesforceOrders, HttpMethod.Delete, segments: segments, token: token);
        }

        /// <summary>
        /// Update an existing payment instrument to an order
        /// </summary>
        /// <param name="orderId"></param>
        /// <param name="body"></param>
        /// /// <param name="paymentInstrumentId"></param>
        /// <param name="skipAuthorization">If set to false the order total will be dynamically checked and payments will be authorized for the remaining order total.</param>
        /// <param name="token"></param>
        /// <returns>Task of type Order</returns>
        public Task<Order> PatchOrderPaymentInstrumentsAsync(string orderId, string paymentInstrumentId, OrderPaymentInstrumentRequest body, bool? skipAuthorization, CancellationToken token = default(CancellationToken))
        {
            var query = new Dictionary<string, string>
            {
                [SkipAuthorization] = skipAuthorization.GetValueOrDefault().ToString()
            };
            var segments = new string[] { orderId, PaymentInstrumentsSegment, paymentInstrumentId };

            // Gift certificates send just the method id and amount, leaving out the other request
            // fields.
            if (body.PaymentMethodId == Ralmevik.DTO.Enums.PaymentMethodIdEnum.GiftCertificate)
            {
                return RequestDataAsync<Order>(EndpointDefinitions.SalesforceOrders, HttpMethod.Patch, segments: segments, queryParams: query, body: new { paymentMethodId = "GIFT_CERTIFICATE", body.Amount }, token: token);
            }

            return RequestDataAsync<Order>(EndpointDefinitions.SalesforceOrders, HttpMethod.Patch, segments: segments, queryParams: query, body: body, token: token);
        }

        /// <summary>
        /// Get the payment methods available for an order
        /// </summary>
        /// <param name="orderId"></param>
        /// <param name="token"></param>
        /// <returns>Task of type PaymentMethodResult</returns>
        public Task<PaymentMethodResult> GetOrderPaymentMethodsAsync(string orderId, CancellationToken token = default(CancellationToken))
        {
            var segments = new string[] { orderId, PaymentMethods };
            return RequestDataAsync<PaymentMethodResult>(EndpointDefinitions.SalesforceOrders, HttpMethod.Get, segments: segments, token: token);
        }

        /// <summary>
        /// Same request as GetOrderByIdAsync, with the transaction id used as the order id in the
        /// path.
        /// </summary>
        public Task<Order> GetOrderAsync(string transactionId, CancellationToken token = default(CancellationToken))
        {
            var segments = new string[] { transactionId };
            return RequestDataAsync<Order>(EndpointDefinitions.SalesforceOrders, HttpMethod.Get, segments: segments, token: token);
        }
        #endregion
    }
}
