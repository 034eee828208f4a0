/*
 * Turns a product's review summary into header values: star and label visibility, the average
 * score, and a count label. It also keeps the command that opens the reviews.
 */
using System.Runtime.CompilerServices;

namespace Ralmevik.Core.ViewModels.Cells
{
    using DTO.Salesforce;
    using DTO.Yotpo;
    using MvvmCross.Commands;
    using Product = Ralmevik.DTO.Salesforce.Product;

    public class ReviewHeaderCellViewModel : BaseCellViewModel
    {
        /// <summary>
        /// The summary must be non-null, since its fields are read without a check. Values are
        /// written straight to the fields rather than through the setters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReviewHeaderCellViewModel(Product product, Bottomline bottomline, IMvxAsyncCommand openReviewsCommand)
        {
            // The review count sets the visibility of both the label and the stars, so they always show or
            // hide together.
            _isReviewsLabelVisible = bottomline.TotalReview > 0;
            _areReviewStarsVisible = bottomline.TotalReview > 0;
            _averageReviewScore = bottomline.AverageScore;
            // Singular only for exactly one review: 1 gives "1 Review", 0 gives "0 Reviews" and 12
            // gives "12 Reviews".
            _numberOfStarsText = bottomline.TotalReview == 1 ? $"{bottomline.TotalReview} Review" : $"{bottomline.TotalReview} Reviews";
            // The command comes from the caller, so what opening the reviews does is decided
            // outside this cell.
            OpenReviewsCommand = openReviewsCommand;
        }

        private bool _isReviewsLabelVisible = default(bool);

        public bool IsReviewsLabelVisible
        {
            get => _isReviewsLabelVisible;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._isReviewsLabelVisible = value;
        }

        private bool _areReviewStarsVisible = default(bool);

        public bool AreReviewStarsVisible
        {
            get => _areReviewStarsVisible;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._areReviewStarsVisible = value;
        }

        private double _averageReviewScore = default(double);

        public double AverageReviewScore
        {
            get => _averageReviewScore;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._averageReviewScore = value;
        }

        private string _numberOfStarsText = default(string);

        public string NumberOfStarsText
        {
            get => _numberOfStarsText;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._numberOfStarsText = value;
        }

        /// <summary>
        /// Starts false, and the constructor does not set it.
        /// </summary>
        private bool _isSubscriptionEnabled = default(bool);
        private IMvxAsyncCommand _openReviewsCommand = default(IMvxAsyncCommand);

        public bool IsSubscriptionEnabled
        {
            get => _isSubscriptionEnabled;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._isSubscriptionEnabled = value;
        }

        public IMvxAsyncCommand OpenReviewsCommand
        {
            get => _openReviewsCommand;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._openReviewsCommand = value;
        }

        /// <summary>
        /// Getter-only and not assigned in the constructor, so it reads null.
        /// </summary>
        public string SubscriptionText
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }
    }
}
