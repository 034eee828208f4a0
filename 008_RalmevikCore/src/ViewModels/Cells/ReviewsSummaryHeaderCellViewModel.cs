/*
 * Builds the header of a review list. It holds an average-rating title, a subtitle with the
 * average score and the review count, and a rounded score for the star display. It also holds five
 * bars titled 1 to 5 stars, each showing that star level's share of all reviews. The bar and bar
 * background colors are fixed in the constructor.
 */
using System.Drawing;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.DTO.Yotpo;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class ReviewsSummaryHeaderCellViewModel : BaseCellViewModel
    {
        #region Properties

        private Color _progressBarColor;
        public Color ProgressBarColor { get => _progressBarColor; set => SetProperty(ref _progressBarColor, value); }


        private string _barTitleOne;
        public string BarTitleOne
        {
            get { return _barTitleOne; }
            set { SetProperty(ref _barTitleOne, value); }
        }


        private string _barTitleTwo;
        public string BarTitleTwo
        {
            get { return _barTitleTwo; }
            set { SetProperty(ref _barTitleTwo, value); }
        }

        private string _barTitleThree;
        public string BarTitleThree
        {
            get { return _barTitleThree; }
            set { SetProperty(ref _barTitleThree, value); }
        }

        private string _barTitleFour;
        public string BarTitleFour
        {
            get { return _barTitleFour; }
            set { SetProperty(ref _barTitleFour, value); }
        }

        private string _barTitleFive;
        public string BarTitleFive
        {
            get { return _barTitleFive; }
            set { SetProperty(ref _barTitleFive, value); }
        }

        private double _barOneProgress;
        public double BarOneProgress
        {
            get { return _barOneProgress; }
            set { SetProperty(ref _barOneProgress, value); }
        }

        private double _barTwoProgress;
        public double BarTwoProgress
        {
            get { return _barTwoProgress; }
            set { SetProperty(ref _barTwoProgress, value); }
        }


        private double _barThreeProgress;
        public double BarThreeProgress
        {
            get { return _barThreeProgress; }
            set { SetProperty(ref _barThreeProgress, value); }
        }

        private double _barFourProgress;
        public double BarFourProgress
        {
            get { return _barFourProgress; }
            set { SetProperty(ref _barFourProgress, value); }
        }

        private double _barFiveProgress;
        public double BarFiveProgress
        {
            get { return _barFiveProgress; }
            set { SetProperty(ref _barFiveProgress, value); }
        }

        private string _title;
        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        private string _subtitle;
        public string Subtitle
        {
            get { return _subtitle; }
            set { SetProperty(ref _subtitle, value); }
        }

        private double _averageReviewScore;
        public double AverageReviewScore
        {
            get { return _averageReviewScore; }
            set { SetProperty(ref _averageReviewScore, value); }
        }

        private Color _progressBackgroundColor;
        public Color ProgressBackgroundColor
        {
            get => _progressBackgroundColor;
            set => SetProperty(ref _progressBackgroundColor, value);
        }

        #endregion

        #region Constructor

        public ReviewsSummaryHeaderCellViewModel(Bottomline bottomline)
        {
            Title = Strings.AverageRating;
            // The average is formatted with at most one decimal place, so 4.0 prints as 4 and 4.56
            // as 4.6, and is placed into the localized format string along with TotalReview.
            Subtitle = string.Format(Strings.ReviewAverageSubtitle, bottomline.AverageScore.ToString("0.#"), bottomline.TotalReview);
            // The subtitle shows the unrounded average, while this value feeds the star display
            // through AverageScoreRoundedToNearestHalf.
            AverageReviewScore = bottomline.AverageScoreRoundedToNearestHalf();
            BarTitleOne = $"1 {Strings.Stars}";
            BarTitleTwo = $"2 {Strings.Stars}";
            BarTitleThree = $"3 {Strings.Stars}";
            BarTitleFour = $"4 {Strings.Stars}";
            BarTitleFive = $"5 {Strings.Stars}";
            // Without a star distribution, all five progress values stay 0 and every bar is empty.
            if (bottomline.StarDistribution != null)
            {
                // Keys are the star numbers as strings. TotalReview is cast to double, so 3
                // one-star reviews out of 12 give 0.25 rather than the 0 that integer division
                // would give.
                BarOneProgress = bottomline.StarDistribution["1"] / (double)bottomline.TotalReview;
                BarTwoProgress = bottomline.StarDistribution["2"] / (double)bottomline.TotalReview;
                BarThreeProgress = bottomline.StarDistribution["3"] / (double)bottomline.TotalReview;
                BarFourProgress = bottomline.StarDistribution["4"] / (double)bottomline.TotalReview;
                BarFiveProgress = bottomline.StarDistribution["5"] / (double)bottomline.TotalReview;
            }
            ProgressBarColor = Colors.Gold;
            ProgressBackgroundColor = Colors.LightGrayBackgroundColor;
        }
        #endregion
    }
}
