/*
 * Backs the water test cell in the manage pool list. It shows the pool name, the latest water
 * score with an optional trend image, one dated score row, and a command that opens a treatment
 * plan. One constructor takes a list of recent scores and fills the first row from the newest
 * entry. The other loads a single result by id through WaterTestResultModel and shows only the
 * score. Both constructors pass the stored result id to the treatment plan callback.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Commands;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools;
using Ralmevik.DTO.Responses;

namespace Ralmevik.Core.ViewModels.Cells
{
    public partial class ManagePoolWaterTestCellViewModel : BaseCellViewModel, IHandleSelection
    {
        /// <summary>
        /// Receives the result id when the treatment plan command runs; the id may be null.
        /// </summary>
        Func<string, Task> _openTreatmentPlanAction;
        readonly string _resultId;

        private IMvxAsyncCommand _openTreatmentPlanCommand;
        public IMvxAsyncCommand OpenTreatmentPlanCommand => _openTreatmentPlanCommand;
        string _poolNameText;

        bool _isWaterScoreVisible;
        bool _isProgressView1Visible;
        bool _isProgressView2Visible;
        string _waterScorePercentage;

        /// <summary>
        /// Both constructors treat index 0 as the newest score; later entries are only held.
        /// </summary>
        List<RecentWaterTestScore> _recentWaterTestScores;

        string _dateLabel1;
        string _percentLabel1;
        double _percent1;

        string _dateLabel2;
        string _percentLabel2;
        double _percent2;
        string _imageSource;

        public string PoolNameText
        {
            get => _poolNameText;
            set
            {
                _poolNameText = value;
                RaisePropertyChanged(() => PoolNameText);
            }
        }


        public bool IsWaterScoreVisible
        {
            get => _isWaterScoreVisible;
            set
            {
                _isWaterScoreVisible = value;
                RaisePropertyChanged(() => IsWaterScoreVisible);
            }
        }

        public bool IsProgressView1Visible
        {
            get => _isProgressView1Visible;
            set
            {
                _isProgressView1Visible = value;
                RaisePropertyChanged(() => IsProgressView1Visible);
            }
        }


        public bool IsProgressView2Visible

        {
            get => _isProgressView2Visible;
            set
            {
                _isProgressView2Visible = value;
                RaisePropertyChanged(() => IsProgressView2Visible);
            }
        }

        public string WaterScorePercentage
        {
            get => _waterScorePercentage;
            set
            {
                _waterScorePercentage = value;
                RaisePropertyChanged(() => WaterScorePercentage);
            }
        }

        public string DateLabel1
        {
            get => _dateLabel1;
            set
            {
                _dateLabel1 = value;
                RaisePropertyChanged(() => DateLabel1);
            }
        }

        public string PercentLabel1
        {

            get => _percentLabel1;

            set
            {
                _percentLabel1 = value;
                RaisePropertyChanged(() => PercentLabel1);
            }
        }

        public double Percent1 {

            get => _percent1;

            set
            {
                _percent1 = value;
                RaisePropertyChanged(() => Percent1);
            }
        }

        public string DateLabel2
        {

            get => _dateLabel2;

            set
            {
                _dateLabel2 = value;
                RaisePropertyChanged(() => DateLabel2);
            }
        }

        public string PercentLabel2
        {

            get => _percentLabel2;

            set
            {
                _percentLabel2 = value;
                RaisePropertyChanged(() => PercentLabel2);
            }
        }

        public double Percent2
        {

            get => _percent2;

            set
            {
                _percent2 = value;
                RaisePropertyChanged(() => Percent2);
            }
        }


        public string ImageSource
        {
            get => _imageSource;
            set
            {
                _imageSource = value;
                RaisePropertyChanged(() => ImageSource);
            }
        }

        public string WaterScoreTitle => ResourceManagerShared.WaterScoreVisible;
        public string ViewTreatmentPlan => ResourceManagerShared.ViewTreatmentPlan;

        /// <summary>
        /// OnCellSelected is null in both constructors; the cell's own callback runs through
        /// OpenTreatmentPlanCommand.
        /// </summary>
        public bool HandleSelection { get; } = true;

        public Func<Task> OnCellSelected { get; } = null;

        public ManagePoolWaterTestCellViewModel(
            Func<string, Task> openTreatmentPlanAction,
            string poolName,
            List<DateTime> testDate,
            List<RecentWaterTestScore> recentWaterTestScores,
             string resultId = null
            ) : base()
        {
            // A null or empty list throws here, before any field is set, so the later reads of
            // index 0 cannot go out of range.
            if (recentWaterTestScores == null || recentWaterTestScores.Count == 0)
            {
                throw new Exception("Recent Water Test Scores can't be null or empty");
            }

            this._openTreatmentPlanAction = openTreatmentPlanAction;
            this._resultId = resultId;
            // When the action is null, the command completes at once instead of failing.
            this._openTreatmentPlanCommand = new MvxAsyncCommand(() => _openTreatmentPlanAction?.Invoke(_resultId) ?? Task.CompletedTask);
            // A null pool name falls back to the shared AquariumPool text.
            this.PoolNameText = poolName ?? ResourceManagerShared.AquariumPool;

            this._recentWaterTestScores = recentWaterTestScores;

            this.IsWaterScoreVisible = true;
            string latestWaterScorePercentage = _recentWaterTestScores[0]?.WaterQualityScore;
            this.WaterScorePercentage = latestWaterScorePercentage ?? "0";
            // The trend image is set only when the score does not start with "<", and a missing
            // score counts as "0", so it also gets the image. Otherwise ImageSource stays null.
            if (!(latestWaterScorePercentage ?? "0").StartsWith("<"))
            {
                this.ImageSource = "trending_up_g";
            }

            this.IsProgressView1Visible = true;
            // Formats the first date as dd-MM-yyyy before the suffix is added. A null or empty
            // date list passes "" instead.
            var dateString1 = WaterTestUtil.AppendWaterTestResultDateSuffix(testDate?.Count > 0 ? testDate[0].ToString("dd-MM-yyyy") : "");

            this.DateLabel1 = dateString1;

            var waterScoreString1 = _recentWaterTestScores[0]?.WaterQualityScore ?? "0";
            // Scores starting with "<" or ">" are shown verbatim. Any other score goes through
            // waterScoreString1ToStringScore, is parsed as a decimal and printed with at most two
            // decimals, so "72.500" shows as "72.5" and "80" stays "80". A string that does not
            // parse throws FormatException.
            var waterScoreDecimalString1 =
                waterScoreString1.StartsWith("<") || waterScoreString1.StartsWith(">")
                ? $"{ waterScoreString1}"
                : decimal.Parse(waterScoreString1ToStringScore(waterScoreString1)).ToString("0.##");

            this.PercentLabel1 = waterScoreDecimalString1;

            // The bar value comes from the same converted string, computed by
            // WaterTestUtil.GetWaterPercent.
            this.Percent1 = WaterTestUtil.GetWaterPercent(waterScoreString1ToStringScore(waterScoreString1));

            // Only the first row is filled; the second row's labels stay unset and hidden.
            this.IsProgressView2Visible = false;

        }
        public ManagePoolWaterTestCellViewModel(
            Func<string, Task> openTreatmentPlanAction,
            string poolName,
            DateTime testDate,
            string resultId = null
            ) : base()
        {
            this._openTreatmentPlanAction = openTreatmentPlanAction;
            this._resultId = resultId;
            this._openTreatmentPlanCommand = new MvxAsyncCommand(() => _openTreatmentPlanAction?.Invoke(_resultId) ?? Task.CompletedTask);
            this.PoolNameText = poolName ?? ResourceManagerShared.AquariumPool;

            // Loads the result for resultId; this constructor reads only its ResultScore.
            WaterTestResultModel document = new WaterTestResultModel(resultId);

            var resultInfo = document.GetResultInfo();



            // Builds a one-entry list so the fields have the same shape as in the list
            // constructor. A missing score becomes "0".
            this._recentWaterTestScores = new List<RecentWaterTestScore> {
                    new RecentWaterTestScore
                    {
                     WaterQualityScore =$"{resultInfo.ResultScore ?? "0"}",
                     WaterTestDate = $"{WaterTestUtil.AppendWaterTestResultDateSuffix(testDate.ToString("dd-MM-yyyy"))}",
                    }
               };


            this.IsWaterScoreVisible = true;
            string latestWaterScorePercentage = _recentWaterTestScores[0]?.WaterQualityScore;
            this.WaterScorePercentage = latestWaterScorePercentage ?? "0";
            // The score is built by string interpolation, so it is never null and StartsWith
            // cannot fail here.
            if (!latestWaterScorePercentage.StartsWith("<"))
            {
                this.ImageSource = "trending_up_g";
            }

            // Both rows stay hidden, so this constructor never sets the date or percent labels.
            this.IsProgressView1Visible = false;

            this.IsProgressView2Visible = false;

        }
    }
}
