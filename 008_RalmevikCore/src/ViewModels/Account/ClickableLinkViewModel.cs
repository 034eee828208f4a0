/*
 * Drives a small prompt whose text and button depend on a boolean passed in through Prepare.
 * Prepare copies Item1 of the tuple into both the result field and the Result property, then fills
 * Title, ActionTitle and the sorry message for that case. ActionCommand branches on the same
 * field. When it is false, the screen completes its close task with true and closes itself. When
 * it is true, it opens the perks explanation sheet and stays open.
 */
using System;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.Routing.Parameters;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Account
{
    public class ClickableLinkViewModel : BaseListViewModel<Tuple<bool, bool> , bool>
    {
        private string _title;
        private bool _sorryMsgvisibility;
        private IMvxAsyncCommand _actionCommand;
        /// <summary>
        /// Copy of the incoming Item1 that ActionCommand branches on; Result can change later, but
        /// this field is set only in Prepare.
        /// </summary>
        private bool result;
        private string _actionTitle;
        private string _sorryMsg;

        public ClickableLinkViewModel(IAggregatedServices services) : base(services) { }

        /// <summary>
        /// The value the screen closes with.
        /// </summary>
        public bool Result { get; private set; }

        private Task UpdateResultValue(bool value)
        {
            Result = value;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Hands the result to the caller waiting on this screen.
        /// </summary>
        private Task CloseInstruction()
        {
            // The null-conditional skips this when no caller is waiting.
            CloseCompletionSource?.TrySetResult(Result);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Opens the sheet that tells how perks work.
        /// </summary>
        private Task OpenInstruction() => NavigationService.Navigate<HowPerksWorkViewModel>();
        
        public string Title { get => _title; set => SetProperty(ref _title, value); }

        public bool SorryMsgVisibility { get => _sorryMsgvisibility; set => SetProperty(ref _sorryMsgvisibility, value); }
        public IMvxAsyncCommand ActionCommand => _actionCommand ?? (_actionCommand = new MvxAsyncCommand(async () =>
        {
            // IsBusy is cleared only in the second branch; the first branch closes the screen
            // instead.
            IsBusy = true;
            if (!result)
            {
                await UpdateResultValue(true);
                await CloseInstruction();
                await NavigationService.Close(this);
            }
            else
            { 
                await OpenInstruction();
                await Task.Delay(500);
                IsBusy = false;
            }
        }));

        public string ActionTitle { get => _actionTitle; set => SetProperty(ref _actionTitle, value); }

        public string SorryMsg { get => _sorryMsg; set => SetProperty(ref _sorryMsg, value); }

        /// <summary>
        /// Only runs its setup when parameter is non-null; for null nothing is set and IsBusy stays
        /// true. Example: (true, x) shows the hide title with the sorry message visible, while
        /// (false, x) shows the view-perks title with it hidden.
        /// </summary>
        public override async void Prepare(Tuple<bool, bool> parameter)
        {
            IsBusy = true;
            if (parameter != null)
            {
                Result = result = parameter.Item1;
                await UpdateResultValue(result);
                if (result)
                {
                    Title = Strings.hideAutoshipPerksTitle;
                    ActionTitle = Strings.yesPleaseHide;
                    SorryMsg = Strings.noProblem;
                    SorryMsgVisibility = true;
                }
                else
                {
                    Title = Strings.alreadyGotPerksTitle;
                    ActionTitle = Strings.viewExistingPerksBtn;
                    SorryMsgVisibility = false;
                }
                await Task.Delay(500);
                IsBusy = false;
            }
        }
    }
}
