/*
 * Reads a product's paged reviews and its rating summary through the inherited RequestDataAsync,
 * with the product id and a fixed last segment under EndpointDefinitions.ProductReviews.
 */
using Ralmevik.DTO.Yotpo;
using Ralmevik.SAL.Clients;
using Ralmevik.SAL.Interfaces;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Ralmevik.SAL.Yotpo
{
    /// <summary>
    /// A product's reviews and its rating summary, under v1/widget/{app key}/products/{product id}.
    /// </summary>
    public class ReviewsClient : YotpoClient, IReviewsClient
    {
        private const string ReviewsSegment = "reviews.json";
        private const string BottomlineSegment = "bottomline";

        private const string Page = "page";
        private const string PerPage = "per_page";
        private const string Star = "star";
        private const string SortQuery = "sort";
        private const string Direction = "direction";

        public ReviewsClient(IEnvironmentConfig configuration, ISecureStorageProvider secureStorage, IConnectionStatusProvider connectionStatusProvider) : base(configuration, secureStorage, connectionStatusProvider)
        {
        }

        /// <summary>
        /// Star, sort and direction are sent only when given.
        /// </summary>
        public Task<ReviewResponse> GetReviewsForProductIdAsync(string productId, int page = 1, int perPage = 10, int? star = null, Sort? sort = null, SortDirection? direction = null, CancellationToken token = default)
        {
            // page and perPage are always sent, 1 and 10 by default; sort and direction are sent
            // as their C# member names from ToString, not through JSON serialization as in
            // BasketsClient's DeliveryQuery.
            var query = new Dictionary<string, string>
            {
                [Page] = page.ToString(),
                [PerPage] = perPage.ToString(),
                [Star] = star?.ToString(),
                [SortQuery] = sort?.ToString(),
                [Direction] = direction?.ToString()
            };

            // The last segment is the literal reviews.json, after the product id.
            return RequestDataAsync<ReviewResponse>(EndpointDefinitions.ProductReviews, HttpMethod.Get, new[] { productId, ReviewsSegment }, query, token: token);
        }

        public Task<BottomLineResponse> GetProductReviewsBottomlineAsync(string productId, CancellationToken token = default)
        {
            // The summary call sends no query, only the product id and the bottomline segment.
            return RequestDataAsync<BottomLineResponse>(EndpointDefinitions.ProductReviews, HttpMethod.Get, new[] { productId, BottomlineSegment }, token: token);
        }
    }
}
