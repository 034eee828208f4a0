namespace Ralmevik.Core.Interfaces
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    using Ralmevik.Core.Tools.Helpers;
    using Ralmevik.DTO.Salesforce;

    /// <summary>
    /// Orders service.
    /// </summary>
    public interface IOrdersService
    {
        /// <summary>
        /// Gets the orders list async.
        /// </summary>
        /// <returns>The orders list async.</returns>
        /// <param name="customerId">Customer identifier.</param>
        /// <param name="pageNumber">Page number.</param>
        /// <param name="pageSize">Page size.</param>
        /// <param name="status">Status.</param>
        Task<IPaginationInfo<Order>> GetOrdersListAsync(
            string customerId,
            int pageNumber = 1,
            int pageSize = 10,
            List<OrderStatusEnum> status = null,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Gets the order async.
        /// </summary>
        /// <returns>The order async.</returns>
        /// <param name="orderId">Order identifier.</param>
        Task<Order> GetOrderAsync(
            string orderId,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Adds the payment async.
        /// </summary>
        /// <returns>The payment async.</returns>
        /// <param name="orderId">Order identifier.</param>
        /// <param name="request">Request.</param>
        Task<Order> AddPaymentAsync(
            string orderId,
            OrderPaymentInstrumentRequest request,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Authorizes the payment async.
        /// </summary>
        /// <returns>The payment async.</returns>
        /// <param name="orderId">Order identifier.</param>
        /// <param name="paymentInstrumentId">Payment instrument identifier.</param>
        /// <param name="request">Request.</param>
        Task<Order> AuthorizePaymentAsync(
            string orderId,
            string paymentInstrumentId,
            OrderPaymentInstrumentRequest request,
            CancellationToken token = default(CancellationToken));
    }
}
