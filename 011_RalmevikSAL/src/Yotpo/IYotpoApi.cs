/*
 * Exposes the Yotpo reviews client through a single entry-point interface.
 */
namespace Ralmevik.SAL.Yotpo
{
	public interface IYotpoApi
	{
		IReviewsClient ReviewsClient { get; }
	}
}
