/*
 * Connects the customer's store purchases with the shop. It fetches the session customer's store
 * transactions, loads products by SKU, and copies a transaction's items into the basket. Every
 * call goes to an injected client or service; the root store and memory cache are only handed on
 * to BaseService.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.DTO.Responses;
using Ralmevik.DTO.Salesforce;
using Ralmevik.SAL.Interfaces;
using Microsoft.Extensions.Caching.Memory;

namespace Ralmevik.Core.Services
{
    public class StoreTransactionService : BaseService, IStoreTransactionService
    {
        private readonly IStoreTransactionClient _storeTransactionClient;
        private readonly ISessionProvider _sessionProvider;
        private readonly IShopService _shopService;
        private readonly IBasketService _basketService;

        public StoreTransactionService(IStoreTransactionClient storeTransactionClient, ISessionProvider sessionProvider, IShopService shopService, IBasketService basketService, IRootStore rootStore, IMemoryCache memoryCache) : base(rootStore, memoryCache)
        {
            _storeTransactionClient = storeTransactionClient;
            _sessionProvider = sessionProvider;
            _shopService = shopService;
            _basketService = basketService;
        }

        /// <summary>
        /// The store system knows the customer by the relate id.
        /// </summary>
        public Task<StoreTransactionsResponses> GetStoreTransactions() =>
            _storeTransactionClient.GetStoreTransactionsAsync(_sessionProvider.Session.Customer.CRelateCustomerID);

        public Task<List<Product>> GetProductListProducts(List<string> skus) => _shopService.GetProductsAsync(skus);

        /// <summary>
        /// Adds each line with a SKU to the customer's basket in its quantity; the basket after the last add.
        /// </summary>
        public async Task<Basket> AssociateBasketToCustomerWithAdHocReplacement(List<TransactionItem> items)
        {
            // Stays null until an item is added, which tells the last line whether any add took
            // place.
            Basket basket = null;
            foreach (var item in items)
            {
                if (item.Product_SKU == null) continue;
                // Adds run one at a time in list order, and each result replaces basket. A
                // quantity of 0 or less becomes 1, so Quantity 0 adds 1 and Quantity 3 adds 3.
                basket = await _basketService.AddItemToBasketAsync(new ProductItem { ProductId = item.Product_SKU, Quantity = item.Quantity > 0 ? item.Quantity : 1 });
            }
            // An empty list, or one whose items all lack a SKU, still returns the current basket.
            return basket ?? await _basketService.GetCurrentBasketAsync();
        }
    }
}
