/*
 * Shows a titled score as a whole-number percentage on a white background.
 */
using Ralmevik.Core.Tools.Constants;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class WaterTestQualityScoreCellViewModel : BaseCellViewModel
    {
        private string _title;
        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }


        private string _percentange;
        public string Percentage
        {
            get => _percentange;
            set => SetProperty(ref _percentange, value);
        }

        public WaterTestQualityScoreCellViewModel(string title, int percentage)
        {
            Title = title;
            // The integer is shown as given with a percent sign appended, with no clamping: 87
            // becomes "87%" and 120 becomes "120%".
            Percentage = $"{percentage}%";
            BackgroundColor = Colors.White;
        }
    }
}
