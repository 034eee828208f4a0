namespace Ralmevik.SAL.Salesforce
{
    using System.Threading;
    using System.Threading.Tasks;

    using Ralmevik.DTO.Salesforce;

    /// <summary>
    /// Order creation and updates. Creation expects a basket that has completed checkout, and
    /// near-duplicate orders are rejected.
    /// </summary>
    public interface IOrdersClient
    {
        /// <summary>
        /// Create Order
        /// </summary>
        /// <remarks>
        /// This method creates an order from a basket. You must set the last modified time or created from values, which have been queried from the basket/order via the GET basket/order call. The basket must have gone through a full checkout flow where all steps have been completed (shipping-address, shipping-method, payment information and taxation calls). After creation the order is in status 'new', the payment status is either 'not paid' or 'paid' if the payment instrument includes a captured payment transaction. When the order is created, the standard storefront processing kicks off, that sets the order status to 'open' and performs standard order export. If a new order would be identical to another order created just a few seconds earlier, the creation request fails to avoid duplicate orders due to (for example) multiple clicks on checkout button.
        /// </remarks>
        /// <param name="body"></param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="Order"/>.</returns>
        Task<Order> PostOrderAsync(Basket body, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Get Order by ID
        /// </summary>
        /// <remarks>
        /// The method returns the order for the provided order number. Additional query parameters allow to retrieve the complete set of available order properties. The order identifier or order number is the external representation of the order.
        /// </remarks>
        /// <param name="orderId">The order identifier.</param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="Order"/>.</returns>
        Task<Order> GetOrderByIdAsync(string orderId, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Update Order
        /// </summary>
        /// <remarks>
        /// This method updates the payment status for the provided order number. By default the status update fails if the order has been modified by any other concurrent method call or when the status value is invalid. The method refreshes the order state, updates the expected order status and updates a modified date, so you can change the order status withour loading the actual order status first. Changing payment, confirmation or shipping status triggers either automatic order state or payment state changes, so there's no need for the client to understand the order processing in depth. By default the data is read and modified in a transactional way, this means that the order is locked while the status is modified and no other concurrent order status change is possible. You can disable the transaction handling in such a way that parallel updates are possible without collisions. After modifying the payment state the modified order is saved in a transactional way. In some cases such an automated processing causes trouble, because it is rolled back. For example if a shopper cancels or fails a payment, the payment failure causes information sent to the customer with the returned transaction state and a retry URL to restart the payment. If the payment process, the payment status update, the payment failure successful customer information fail or the shopper leaves the process because of other reasons, then the state change cannot be properly saved and the process rolls back. You can disable transactions to circumvent this problem, but usage of the API then needs to be carefully considered, since the shopper will be left with a failed payment process, even though the order has been updated. The modification can be either set by parameter for each status value or for the general or order status.
        /// </remarks>
        /// <param name="orderId">The order identifier.</param>
        /// <param name="body"></param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="Order"/>.</returns>
        Task<Order> PatchOrderAsync(string orderId, Order body, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Replace Order
        /// </summary>
        /// <remarks>
        /// This method updates order attributes based on an existing basket. The basket replaces all elements (addresses, price adjustments, etc.) in the order with the basket content. As a result, this method can invalidate the order data. Use this method for order correction tasks if the order data has become invalid through PATCH /orders. The modification can be either set by parameter for each status value or for the general or order status. The method updates the order status, but fails if any other concurrent modification has been successfully applied to the order.
        /// </remarks>
        /// <param name="orderId">The order identifier.</param>
        /// <param name="body"></param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="Order"/>.</returns>
        Task<Order> PutOrderAsync(string orderId, Basket body, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Create Order Note
        /// </summary>
        /// <remarks>
        /// The method creates a order note for an orderId.
        /// </remarks>
        /// <param name="orderId">The order identifier.</param>
        /// <param name="body"></param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="Order"/>.</returns>
        Task<Order> PostOrderNotesAsync(string orderId, Note body, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Remove Order Note
        /// </summary>
        /// <remarks>
        /// The method removes a order note for an orderId.
        /// </remarks>
        /// <param name="orderId">The order identifier.</param>
        /// <param name="noteId">The note identifier.</param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="Order"/>.</returns>
        Task<Order> DeleteOrderNotesAsync(string orderId, string noteId, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Add Order Payment Instrument
        /// </summary>
        /// <remarks>
        /// Adds the given payment instrument to the order. If the payment instrument is of type credit card the server automatically authorizes the payment for the amount. If this authorization fails, the payment instrument itself is no longer meaningful and hence removed from the order.
        /// </remarks>
        /// <param name="orderId">The order identifier.</param>
        /// <param name="body"></param>
        /// <param name="skipAuthorization">Indicates if payment authorization should be skipped.</param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="Order"/>.</returns>
        Task<Order> PostOrderPaymentInstrumentsAsync(string orderId, OrderPaymentInstrumentRequest body, bool? skipAuthorization, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Remove Order Payment Instrument
        /// </summary>
        /// <remarks>
        /// Removes the payment instrument from the order.
        /// </remarks>
        /// <param name="orderId">The order identifier.</param>
        /// <param name="paymentInstrumentId">The payment instrument identifier.</param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="Order"/>.</returns>
        Task<Order> DeleteOrderPaymentInstrumentsAsync(string orderId, string paymentInstrumentId, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Update Order Payment Instrument
        /// </summary>
        /// <remarks>
        /// Updates the specified payment instrument of the order. Changes to the amount trigger a recalculation of the order, while authorizing the credit card again. Changing the amount only works for credit card payment instruments.
        /// </remarks>
        /// <param name="orderId">The order identifier.</param>
        /// <param name="paymentInstrumentId">The payment instrument identifier.</param>
        /// <param name="body"></param>
        /// <param name="skipAuthorization">Indicates if payment authorization should be skipped.</param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="Order"/>.</returns>
        Task<Order> PatchOrderPaymentInstrumentsAsync(string orderId, string paymentInstrumentId, OrderPaymentInstrumentRequest body,
            bool? skipAuthorization, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Get Payment Methods for Order
        /// </summary>
        /// <remarks>
        /// Returns the applicable payment methods and payment cards for the order. The results may vary depending on the total gross price of the order.
        /// </remarks>
        /// <param name="orderId">The order identifier.</param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="PaymentMethodResult"/>.</returns>
        Task<PaymentMethodResult> GetOrderPaymentMethodsAsync(string orderId, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Get Order by transactionId
        /// </summary>
        /// <remarks>
        /// The method returns the order for the provided order number. Additional query parameters allow to retrieve the complete set of available order properties. The order identifier or order number is the external representation of the order.
        /// </remarks>
        /// <param name="transactionId">transactionId linked with an order</param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="Order"/>.</returns>
        Task<Order> GetOrderAsync(string transactionId, CancellationToken token = default(CancellationToken));
    }
}
