/*
 * Wraps the injected reviews client behind IYotpoApi, read-only to outside callers.
 */
using Ralmevik.SAL.Yotpo;

namespace Ralmevik.SAL
{
    public class YotpoApi : IYotpoApi
    {
        public IReviewsClient ReviewsClient { get; private set; }

        public YotpoApi(IReviewsClient reviewsClient)
        {
            ReviewsClient = reviewsClient;
        }
    }
}
