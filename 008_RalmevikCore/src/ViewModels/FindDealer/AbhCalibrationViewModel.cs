/*
 * A calibration step screen whose single button shows either the setup-complete label or the
 * continue label, depending on AllStepsDone. Pressing the button publishes a
 * CalibrationCompleteMessage carrying the latest unprocessed result from IAccuBlueService, then
 * closes the screen.
 */
using System.Linq;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools;
using MvvmCross.Commands;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.DTO;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Messages;

namespace Ralmevik.Core.ViewModels.FindDealer
{
    public partial class AbhCalibrationViewModel : BaseListViewModel
    {
        private IAccuBlueService _accuBlueService;
        /// <summary>
        /// Written only through the AllStepsDone setter, and read only by ButtonTitle.
        /// </summary>
        private bool _allStepsDone;

        private IMvxAsyncCommand? _buttonCommand;

        public AbhCalibrationViewModel(IAggregatedServices aggregatesServices, IAccuBlueService accuBlueService) : base(aggregatesServices)
        {
            _accuBlueService = accuBlueService;
        }

        /// <summary>
        /// The tester's latest result, if one has come in.
        /// </summary>
        private AccuBlueResult? LastTestResult => _accuBlueService.UnprocessedResults.LastOrDefault();

        public ButtonStyle ButtonStyle => ButtonStyle.Secondary;

        /// <summary>
        /// Computed on each read from _allStepsDone, and both labels are upper-cased.
        /// </summary>
        public string ButtonTitle => _allStepsDone ? Strings.SetupComplete.ToUpper() : Strings.Continue.ToUpper();

        public bool AllStepsDone { set => _allStepsDone = value; }
        public IMvxAsyncCommand ButtonCommand => _buttonCommand ??=
            new MvxAsyncCommand(async () =>
            {
                // The result is read when the button is pressed. If there are no unprocessed
                // results, LastOrDefault yields null, and the null-forgiving operator lets that
                // null pass into the message. The message is published before Close, so
                // subscribers get it before the screen goes.
                Messenger.Publish(new CalibrationCompleteMessage(this, LastTestResult!));
                await NavigationService.Close(this);
            });



        public override void ViewAppeared()
        {
            base.ViewAppeared();
        }

        private void InitView()
        {
        }
    }
}
