using Ralmevik.Core.Interfaces;
using MvvmCross.Commands;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.DTO;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Messages;

namespace Ralmevik.Core.ViewModels.FindDealer
{
    public class AbhCalibrationViewModel : BaseListViewModel
    {
        private IAccuBlueService _accuBlueService;
        private bool _allStepsDone;

        private IMvxAsyncCommand? _buttonCommand;

        public ButtonStyle ButtonStyle => ButtonStyle.AccentOutline;

        /// <summary>
        /// The label switches between the two texts on _allStepsDone, which is changed only through
        /// AllStepsDone; ButtonTitle itself raises no change notice.
        /// </summary>
        public string ButtonTitle => _allStepsDone ? Texts.SetupComplete.ToUpper() : Texts.Continue.ToUpper();

        public bool AllStepsDone { set => _allStepsDone = value; }
        /// <summary>
        /// The command is created on first access and reused after that.
        /// </summary>
        public IMvxAsyncCommand ButtonCommand => _buttonCommand ??=
            new MvxAsyncCommand(async () =>
            {
                // The message is published before the close, so subscribers receive the result
                // while this view model is still open; the null-forgiving operator assumes
                // LastTestResult is set.
                MessagingService.Publish(new CalibrationCompleteMessage(this, Data.LastTestResult!));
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
