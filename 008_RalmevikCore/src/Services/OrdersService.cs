/*
 * Serves Salesforce orders: a single order comes through the base class's cache, keyed by order id
 * with the order expiration. Order lists and payment instrument calls go straight to the
 * Salesforce clients on every call.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.DTO.Salesforce;
using Ralmevik.SAL;
using Ralmevik.SAL.Salesforce;
using Microsoft.Extensions.Caching.Memory;

namespace Ralmevik.Core.Services
{
    public class OrdersService : BaseService, IOrdersService
    {
        private readonly IRalmevikApi _ralmevikApi;
        private readonly ISalesforceApi _salesforceApi;

        public OrdersService(IRalmevikApi ralmevikApi, IRootStore rootStore, IMemoryCache memoryCache, ISalesforceApi salesforceApi) : base(rootStore, memoryCache)
        {
            _ralmevikApi = ralmevikApi;
            _salesforceApi = salesforceApi;
        }

        #region Order

        public async Task<Order> GetOrderAsync(string orderId, CancellationToken token = default(CancellationToken))
        {
            // Passes a per-order key, a request delegate and `OrderExpiration` to the base helper;
            // the delegate captures `orderId` and `token`.
            return await GetFromCacheOrRequestAsync(CachingConfiguration.GetOrderCacheKey(orderId),
                    () => _salesforceApi.OrdersClient.GetOrderAsync(orderId, token), CachingConfiguration.OrderExpiration)
                .ConfigureAwait(false);
        }

        public async Task<IPaginationInfo<Order>> GetOrdersListAsync(string customerId, int pageNumber = 1, int pageSize = 10, List<OrderStatusEnum> status = null, CancellationToken token = default(CancellationToken))
        {
            // Converts the 1-based page to a 0-based item offset, e.g. page 3 with size 10 gives
            // 20 and page 1 gives 0.
            var startIndex = (pageNumber - 1) * pageSize;
            var response = await _salesforceApi.CustomerClient.GetOrdersAsync(customerId, startIndex, pageSize, false, null, null, status, token);
            // `PageStartIndex` holds the item offset, not the page number; `TotalResults` comes
            // from the response's `Count`.
            return new PaginationInfo<Order>
            {
                PageStartIndex = startIndex,
                PageTotal = pageSize,
                Items = response.Data,
                TotalResults = response.Count
            };
        }

        public Task<Order> AddPaymentAsync(string orderId, OrderPaymentInstrumentRequest request, CancellationToken token = default(CancellationToken))
        {
            // Not cached and does not invalidate the cached order, so `GetOrderAsync` may return
            // the order as it was before the payment was added.
            return _salesforceApi.OrdersClient.PostOrderPaymentInstrumentsAsync(orderId, request, false, token);
        }

        public Task<Order> AuthorizePaymentAsync(string orderId, string paymentInstrumentId, OrderPaymentInstrumentRequest request, CancellationToken token = default(CancellationToken))
        {
            return _salesforceApi.OrdersClient.PatchOrderPaymentInstrumentsAsync(orderId, paymentInstrumentId, request, false, default(CancellationToken));
        }

        #endregion
    }
}
