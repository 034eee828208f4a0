/*
 * Turns a review summary into one of two displays: a label shown in place of the stars, or stars
 * with the average score and a count text. The two visibility flags are always set as opposites,
 * and the open-reviews command is stored whatever the count.
 */
using Ralmevik.DTO.Yotpo;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class StarRatingCellViewModel : BaseCellViewModel
    {
        private bool _isReviewsLabelVisible;
        private bool _areReviewStarsVisible;
        private double _averageReviewScore;
        private string _numberOfStarsText;
        private IMvxAsyncCommand _openReviewsCommand;

        public bool IsReviewsLabelVisible
        {
            get => _isReviewsLabelVisible;
            set => SetProperty(ref _isReviewsLabelVisible, value);
        }

        public bool AreReviewStarsVisible
        {
            get => _areReviewStarsVisible;
            set => SetProperty(ref _areReviewStarsVisible, value);
        }

        public double AverageReviewScore
        {
            get => _averageReviewScore;
            set => SetProperty(ref _averageReviewScore, value);
        }

        public string NumberOfStarsText
        {
            get => _numberOfStarsText;
            set => SetProperty(ref _numberOfStarsText, value);
        }

        public IMvxAsyncCommand OpenReviewsCommand
        {
            get => _openReviewsCommand;
            set => SetProperty(ref _openReviewsCommand, value);
        }

        /// <summary>
        /// A null bottomline throws NullReferenceException when TotalReview is read.
        /// </summary>
        public StarRatingCellViewModel(Bottomline bottomline, IMvxAsyncCommand openReviewsCommand)
        {
            OpenReviewsCommand = openReviewsCommand;

            // No reviews shows the label instead of the stars.
            if (bottomline.TotalReview == 0)
            {
                IsReviewsLabelVisible = true;
                AreReviewStarsVisible = false;
            }
            else
            {
                IsReviewsLabelVisible = false;
                AreReviewStarsVisible = true;

                // With zero reviews this branch is skipped, so AverageReviewScore stays 0 and
                // NumberOfStarsText stays null.
                AverageReviewScore = bottomline.AverageScore;
                NumberOfStarsText = bottomline.TotalReview + " review";

                // Example: 12 becomes "12 reviews", while 1 stays "1 review".
                if (bottomline.TotalReview != 1)
                {
                    // Reads the backing field written just above and sets the property again, so
                    // for plural counts the text is set twice.
                    NumberOfStarsText = _numberOfStarsText + "s";
                }
            }
        }
    }
}
