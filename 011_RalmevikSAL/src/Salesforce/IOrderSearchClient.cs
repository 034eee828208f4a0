namespace Ralmevik.SAL.Salesforce
{
    using System.Threading;
    using System.Threading.Tasks;

    using Ralmevik.DTO.Salesforce;

    /// <summary>
    /// Single search call over indexed orders.
    /// </summary>
    public interface IOrderSearchClient
    {
        /// <summary>
        /// Search Orders.
        /// </summary>
        /// <remarks>
        /// This interface runs a query against the indexed order dataset and returns any orders that match the provided search criteria. Operators used to build the search query are passed as part of the request body. Results can be sorted and paged. If not explicitly specified, online orders are sorted in descending order of their last modified date. Offline orders are sorted in descending order of the import date.
        /// </remarks>
        /// <param name="body"></param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="OrderSearchResult"/>.</returns>
        Task<OrderSearchResult> PostOrderSearchAsync(OrderSearchRequest body, CancellationToken token = default(CancellationToken));
    }
}
