using System.Globalization;

namespace Ralmevik.Core.Tools
{
    /// <summary>Texts of the water-score cells.</summary>
    public static class ResourceManagerShared
    {
        public static string WaterScoreVisible => "Water Score";
        public static string ViewTreatmentPlan => Strings.ViewTreatmentPlan;
        /// <summary>The name shown for a pool that has none.</summary>
        public static string AquariumPool => "My Pool";
    }

    /// <summary>Water-score arithmetic and date texts.</summary>
    public static class WaterTestUtil
    {
        /// <summary>"Tested {date}", or "Latest test" when no date is given.</summary>
        public static string AppendWaterTestResultDateSuffix(string date) =>
            string.IsNullOrWhiteSpace(date) ? "Latest test" : $"Tested {date}";

        /// <summary>A score of 0 to 100 as a fraction from 0 to 1 (clamped).</summary>
        public static double GetWaterPercent(string score)
        {
            var value = double.TryParse(score, NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : 0;
            return Math.Clamp(value / 100d, 0d, 1d);
        }
    }

    /// <summary>A water test result looked up by its id in the results this app has cached.</summary>
    public class WaterTestResultModel
    {
        /// <summary>Scores of results seen by the app, by result id.</summary>
        public static readonly Dictionary<string, string> KnownScores = new();

        readonly string _resultId;

        public WaterTestResultModel(string resultId)
        {
            _resultId = resultId;
        }

        public ResultInfo GetResultInfo() => new ResultInfo
        {
            ResultScore = _resultId != null && KnownScores.TryGetValue(_resultId, out var score) ? score : null
        };

        public class ResultInfo
        {
            public string ResultScore { get; set; }
        }
    }
}
