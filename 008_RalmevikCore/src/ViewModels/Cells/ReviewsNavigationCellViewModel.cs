/*
 * Summarizes a product's Yotpo review bottom line for a row that leads to the review list. It
 * holds the average score from AverageScoreRoundedToNearestHalf, whether the stars and the count
 * label show, and the count text.
 */
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.DTO.Yotpo;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class ReviewsNavigationCellViewModel : BaseCellViewModel
    {
        #region Properties
        private bool _isReviewsLabelVisible;
        public bool IsReviewsLabelVisible
        {
            get { return _isReviewsLabelVisible; }
            set { SetProperty(ref _isReviewsLabelVisible, value); }
        }

        private bool _areReviewStarsVisible;
        public bool AreReviewStarsVisible
        {
            get { return _areReviewStarsVisible; }
            set { SetProperty(ref _areReviewStarsVisible, value); }
        }


        private double _averageReviewScore;
        public double AverageReviewScore
        {
            get { return _averageReviewScore; }
            set { SetProperty(ref _averageReviewScore, value); }
        }

        private string _numberOfStarsText;
        public string NumberOfStarsText
        {
            get { return _numberOfStarsText; }
            set { SetProperty(ref _numberOfStarsText, value); }
        }

        private string _title;
        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        /// <summary>Opens the product's reviews; the screen that lists this row gives it.</summary>
        public IMvxAsyncCommand ViewReviewsCommand { get; set; }
        #endregion

        #region Constructor


        public ReviewsNavigationCellViewModel(Bottomline bottomline)
        {
            Title = Strings.Reviews;
            // With a null bottom line, every property except Title keeps its default, so the stars
            // and count label stay hidden and NumberOfStarsText stays null.
            if (bottomline != null)
            {
                AverageReviewScore = bottomline.AverageScoreRoundedToNearestHalf();
                // The stars show whenever data exists, but the count label shows only when there
                // is at least one review. With 12 reviews the text reads 12 followed by the
                // localized Reviews string.
                IsReviewsLabelVisible = bottomline.TotalReview > 0;
                AreReviewStarsVisible = true;
                NumberOfStarsText = $"{bottomline.TotalReview} {Strings.Reviews}";
            }
        }
        #endregion
    }
}
