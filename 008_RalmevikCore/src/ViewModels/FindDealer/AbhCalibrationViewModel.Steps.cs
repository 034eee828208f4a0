using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Constants;

namespace Ralmevik.Core.ViewModels.FindDealer
{
    // The rows and the troubleshoot command the kit calibration screen binds, computed from the
    // tester the view model holds.
    public partial class AbhCalibrationViewModel
    {
        private IMvxAsyncCommand _troubleShootHelpCommand;

        /// <summary>Opens the customer care page.</summary>
        public IMvxAsyncCommand TroubleShootHelpCommand => _troubleShootHelpCommand ??=
            new MvxAsyncCommand(() => OpenUrlHelper.OpenUrlInAppAsync(UrlConstants.CustomerCareServices));

        /// <summary>
        /// The steps as the tester stands: connected, calibrated, and a test result in. All done
        /// turns the button into "Setup Complete".
        /// </summary>
        public override void ViewAppearing()
        {
            base.ViewAppearing();
            var steps = new List<AbhCalibrationStepViewModel>
            {
                new AbhCalibrationStepViewModel(1, "Connect your kit", _accuBlueService.Status == AccuBlueServiceStatus.Connected),
                new AbhCalibrationStepViewModel(2, "Calibrate your kit", !_accuBlueService.IsCalibrationRequired()),
                new AbhCalibrationStepViewModel(3, "Run your first test", LastTestResult != null),
            };
            AllStepsDone = steps.All(s => s.IsDone);
            RaisePropertyChanged(nameof(ButtonTitle));
            var rows = new List<BaseCellViewModel> { new AbhCalibrationStepsSectionHeaderViewModel(Strings.Follow_these_easy_steps) };
            rows.AddRange(steps);
            ListItems = new ObservableCollection<BaseCellViewModel>(rows);
        }
    }

    /// <summary>The title row above the calibration steps.</summary>
    public class AbhCalibrationStepsSectionHeaderViewModel : BaseCellViewModel
    {
        public AbhCalibrationStepsSectionHeaderViewModel(string title) => Title = title;

        public string Title { get; }
    }

    /// <summary>One calibration step: its number, text, and whether it is done.</summary>
    public class AbhCalibrationStepViewModel : BaseCellViewModel
    {
        public AbhCalibrationStepViewModel(int number, string text, bool isDone)
        {
            Number = number;
            Text = text;
            IsDone = isDone;
        }

        public int Number { get; }

        public string Text { get; }

        public string StepTitle => $"{Strings.Step} {Number}";

        public bool IsDone { get; }
    }
}
