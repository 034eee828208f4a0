/*
 * Groups the twelve Salesforce client interfaces into one object, so callers can take a single
 * dependency and reach each client through a property. All twelve are supplied through the
 * constructor, which stores them as given without null checks. The private setters mean only this
 * class can reassign them, and the shown code never does so after construction.
 */
using Ralmevik.SAL.Interfaces.Salesforce;

namespace Ralmevik.SAL.Salesforce
{
    public class SalesforceApi : ISalesforceApi
    {
        public IBasketsClient BasketsClient { get; private set; }
        public ICategoriesClient CategoriesClient { get; private set; }
        public ICustomerClient CustomerClient { get; private set; }
        public IOrdersClient OrdersClient { get; private set; }
        public IOrderSearchClient OrderSearchClient { get; private set; }
        public IProductListsClient ProductListsClient { get; private set; }
        public IProductsClient ProductsClient { get; private set; }
        public IProductSearchClient ProductSearchClient { get; private set; }
        public IPromotionsClient PromotionsClient { get; private set; }
        public ISearchSuggestionsClient SearchSuggestionsClient { get; private set; }
        public IStoresClient StoresClient { get; private set; }
        public IGiftCertificateClient GiftCertificateClient { get; private set; }

        /// <summary>
        /// Each argument maps to the property of the same type. A null argument leaves that
        /// property null, so the failure surfaces only when a caller first uses that client.
        /// </summary>
        public SalesforceApi(IBasketsClient basketsClient, ICategoriesClient categoriesClient, ICustomerClient customerClient, IOrdersClient ordersClient, IOrderSearchClient orderSearchClient, IProductListsClient productListsClient, IProductsClient productsClient, IProductSearchClient productSearchClient, IPromotionsClient promotionsClient, ISearchSuggestionsClient searchSuggestionsClient, IStoresClient storesClient, IGiftCertificateClient giftCertificateClient)
        {
            BasketsClient = basketsClient;
            CategoriesClient = categoriesClient;
            CustomerClient = customerClient;
            OrdersClient = ordersClient;
            OrderSearchClient = orderSearchClient;
            ProductListsClient = productListsClient;
            ProductsClient = productsClient;
            ProductSearchClient = productSearchClient;
            PromotionsClient = promotionsClient;
            SearchSuggestionsClient = searchSuggestionsClient;
            StoresClient = storesClient;
            GiftCertificateClient = giftCertificateClient;
        }
    }
}
