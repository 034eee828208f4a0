namespace Ralmevik.Core.Interfaces
{
    using System.Collections.Generic;
    using System.Threading.Tasks;

    using Ralmevik.DTO.Responses;
    using Ralmevik.DTO.Salesforce;

    /// <summary>
    /// The signed-in customer's in-store purchases, and putting a past purchase back in the basket.
    /// </summary>
    public interface IStoreTransactionService
    {
        Task<StoreTransactionsResponses> GetStoreTransactions();

        Task<List<Product>> GetProductListProducts(List<string> skus);

        Task<Basket> AssociateBasketToCustomerWithAdHocReplacement(List<TransactionItem> items);
    }
}
