/*
 * Dialog showing a reward description and a button. It closes either with no result through
 * UpdateCommand, or with true through OnClosedCommand for an opener awaiting a bool. Once the view
 * finishes, ViewDestroy completes a still-pending wait with null so the opener is not left
 * waiting.
 */
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;

namespace Ralmevik.Core.ViewModels.Dialog
{
    public class RewardDialogViewModel : BaseListViewModel, IMvxViewModelResult<bool>
    {
        private int _rewards;

        public RewardDialogViewModel(IAggregatedServices aggregatedServices) : base(aggregatedServices)
        {
        }

        private IMvxAsyncCommand _updateCommand;
        public IMvxAsyncCommand UpdateCommand => _updateCommand ?? (_updateCommand = new MvxAsyncCommand(async () =>
        {
            await NavigationService.Close(this);
        }));


        private IMvxAsyncCommand _onClosedCommand;
        public IMvxAsyncCommand OnClosedCommand => _onClosedCommand ?? (_onClosedCommand = new MvxAsyncCommand(async () =>
        {
            // The value true is handed back because the class implements
            // IMvxViewModelResult<bool>. The close in UpdateCommand passes no value.
            await NavigationService.Close(this, true);
        }));

        private ButtonStyle __applyButtonStyle;
        public ButtonStyle ApplyButtonStyle
        {
            get => __applyButtonStyle;
            set => SetProperty(ref __applyButtonStyle, value);
        }

        private string _description;
        public string Description
        {
            get => _description;
            set => SetProperty(ref _description, value);
        }

        private string _buttonTitle;
        public string ButtonTitle
        {
            get => _buttonTitle;
            set => SetProperty(ref _buttonTitle, value);
        }

        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);

            // Nothing happens when viewFinishing is false, which leaves the wait open for a later
            // close. TrySetResult does nothing if the task has already completed.
            if (viewFinishing && CloseCompletionSource is not null && !CloseCompletionSource.Task.IsCompleted)
                CloseCompletionSource?.TrySetResult(null);
        }
    }
}
