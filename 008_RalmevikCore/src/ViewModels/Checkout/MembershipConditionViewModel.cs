using System;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Resources.Text;
using Ralmevik.Core.Services;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.ViewModels.Cells;
using MvvmCross.Commands;
using MvvmCross.Logging;
using MvvmCross.ViewModels;
using DotNetABHApi.Extensions;
using Ralmevik.Core.Presentation;

namespace Ralmevik.Core.ViewModels.Checkout
{
    /// <summary>
    /// Dialog for accepting membership terms, exposing button styles, the commands and a close task
    /// source.
    /// </summary>
    public class MembershipConditionViewModel : BaseViewModel, IMvxViewModelResult<bool>
    {
        IMvxAsyncCommand<Tuple<string, bool>> _checkBoxClickCommand;
        IMvxAsyncCommand _okCommand;
        IMvxAsyncCommand _cancelCommand;
        ButtonStyle _applyButtonStyle;
        ButtonStyle _applyPButtonStyle;
        IMvxAsyncCommand<string> _openUrl;
        /// <summary>
        /// A caption of "OK", in any letter case, switches the button to the link style on a white
        /// background. Any other text uses the apply style.
        /// </summary>
        public ButtonStyle CancelButtonStyle => Strings.Cancel.EqualsIc("OK")? ButtonStyle.OrangeMilanoReadMoreLinkWhiteBG : ApplyButtonStyle;
        public ButtonStyle OKButtonStyle => Strings.OK.EqualsIc("OK") ? ButtonStyle.OrangeMilanoReadMoreLinkWhiteBG : ApplyButtonStyle;
        public IMvxAsyncCommand<Tuple<string, bool>> CheckBoxClickCommand => _checkBoxClickCommand;
        public IMvxAsyncCommand OkCommand => _okCommand;
        public IMvxAsyncCommand CancelCommand => _cancelCommand;
        public ButtonStyle ApplyButtonStyle { set => Set(ref _applyButtonStyle, value, () => ApplyButtonStyle); }
        public ButtonStyle ApplyPButtonStyle { set => Set(ref _applyPButtonStyle, value, () => ApplyPButtonStyle); }

        public IMvxAsyncCommand<string> OpenUrl => _openUrl;
        public string WebPageUrl { get; }
        System.Collections.Generic.Dictionary<string, bool> _acceptanceList;
        TaskCompletionSource<object> _completionSource;
        public TaskCompletionSource<object> CloseCompletionSource { set => _completionSource = value; }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            // A result set before the view is destroyed is kept. Only a pending task is cancelled.
            if (_completionSource != null &&
                _completionSource.Task.Status != TaskStatus.RanToCompletion &&
                _completionSource.Task.Status != TaskStatus.Faulted &&
                _completionSource.Task.Status != TaskStatus.Canceled)
                _completionSource.TrySetCanceled();
            base.ViewDestroy(viewFinishing);
        }
    }
}
