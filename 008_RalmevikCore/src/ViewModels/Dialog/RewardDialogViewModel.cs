using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO.Salesforce;
using Ralmevik.SAL.Services.Analytics;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System.Threading.Tasks;
using EventHandler = Ralmevik.Core.Events.EventHandler;

namespace Ralmevik.Core.ViewModels.Dialog
{
    /// <summary>
    /// Dialog telling the user about rewards, with one action button.
    /// </summary>
    public class RewardDialogViewModel : BaseListViewModel
    {
        private int _rewards;
        private IMvxAsyncCommand _updateCommand;
        public IMvxAsyncCommand UpdateCommand => _updateCommand ?? (_updateCommand = new MvxAsyncCommand(async () =>
        {
            await CloseAsync();
        }));


        private IMvxAsyncCommand _onClosedCommand;
        public IMvxAsyncCommand OnClosedCommand => _onClosedCommand ?? (_onClosedCommand = new MvxAsyncCommand(async () =>
        {
            // Closes with true, while UpdateCommand closes without a result.
            await CloseAsync(true);
        }));

        private ButtonStyle __applyButtonStyle;
        public ButtonStyle ApplyButtonStyle
        {
            set => SetProperty(ref __applyButtonStyle, value);
        }

        private string _description;
        public string Description
        {
            set => SetProperty(ref _description, value);
        }

        private string _buttonTitle;
        public string ButtonTitle
        {
            set => SetProperty(ref _buttonTitle, value);
        }

        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        /// <summary>
        /// If the view is destroyed for good before a close command runs, this resolves the pending
        /// close with null; an already completed source is left alone.
        /// </summary>
        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);

            if (viewFinishing && CloseCompletionSource is not null && !CloseCompletionSource.Task.IsCompleted)
                CloseCompletionSource?.TrySetResult(null);
        }
    }
}
