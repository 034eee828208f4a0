/*
 * Declares async Yotpo review queries for a product: a paged list that can be filtered by star and
 * sorted, plus a bottom-line summary.
 */
using Ralmevik.DTO.Yotpo;
using System.Threading;
using System.Threading.Tasks;

namespace Ralmevik.SAL.Yotpo
{
	public interface IReviewsClient
	{
		/// <summary>
		/// Paging defaults to page 1 with 10 reviews per page.
		/// </summary>
		Task<ReviewResponse> GetReviewsForProductIdAsync(string productId, int page = 1, int perPage = 10, int? star = null, Sort? sort = null, SortDirection? direction = null, CancellationToken token = default);
		Task<BottomLineResponse> GetProductReviewsBottomlineAsync(string productId, CancellationToken token = default);
	}
}
