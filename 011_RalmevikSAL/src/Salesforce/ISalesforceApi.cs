/*
 * Groups the Salesforce-facing clients behind one interface, so callers reach baskets, catalog,
 * search, customers, orders, stores, promotions and gift certificates through a single dependency.
 */
using Ralmevik.SAL.Interfaces.Salesforce;

namespace Ralmevik.SAL.Salesforce
{
	/// <summary>
	/// Every property is get-only, so consumers cannot replace a client through this interface.
	/// </summary>
	public interface ISalesforceApi
	{
		IBasketsClient BasketsClient { get; }
		ICategoriesClient CategoriesClient { get; }
		ICustomerClient CustomerClient { get; }
		IOrdersClient OrdersClient { get; }
		IOrderSearchClient OrderSearchClient { get; }
		IProductListsClient ProductListsClient { get; }
		IProductsClient ProductsClient { get; }
		IProductSearchClient ProductSearchClient { get; }
		IPromotionsClient PromotionsClient { get; }
		ISearchSuggestionsClient SearchSuggestionsClient { get; }
		IStoresClient StoresClient { get; }
		IGiftCertificateClient GiftCertificateClient { get; }
	}
}
