/*
 * Error popup whose title, message and buttons are bound properties, each with its own visibility
 * flag. Each of the three commands runs its own callback when one is present and otherwise closes
 * the dialog, passing HandleOutsideTap along with the close. Only the touch-outside command sets
 * that flag to true first. A close from dismiss or reload therefore carries false, unless an
 * earlier outside touch already set the flag.
 */
using Ralmevik.Core.Interfaces;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Threading.Tasks;
using Ralmevik.Core.Tools.Enums;

namespace Ralmevik.Core.ViewModels.Dialog
{
    public class ErrorPopupDialogViewModel : BaseDialogViewModel
    {
        private IMvxAsyncCommand _dismissCommand;
        public IMvxAsyncCommand DismissDialogCommand => _dismissCommand ?? (_dismissCommand = new MvxAsyncCommand(async () =>
        {
            // A callback bound to a static method has a null Target, so it counts as absent here
            // and the dialog closes instead. The same check guards the other two commands.
            if (_dismissCallback != null && _dismissCallback.Target != null)
            {
                // When the callback runs, this command does not close the dialog itself.
                await _dismissCallback();
            }
            else
            {
                await CloseAsync(this, HandleOutsideTap);
            }
        }));

        private IMvxAsyncCommand _onReloadCommand;
        public IMvxAsyncCommand ReloadCommand => _onReloadCommand ?? (_onReloadCommand = new MvxAsyncCommand(async () =>
        {
            if (_reloadCallback != null && _reloadCallback.Target != null)
            {
                await _reloadCallback();
            }
            else
            {
                await CloseAsync(this, HandleOutsideTap);
            }
        }));

        private IMvxAsyncCommand _closeDialogonTouchCommand;
        public IMvxAsyncCommand CloseDialogonTouchCommand => _closeDialogonTouchCommand ?? (_closeDialogonTouchCommand = new MvxAsyncCommand(async () =>
        {
            if (_closeDialogCallback != null && _closeDialogCallback.Target != null)
            {
                await _closeDialogCallback();
            }
            else
            {
                // Set before closing so that the close carries true, marking that the dialog went
                // away through a touch outside it. The flag stays true afterwards.
                HandleOutsideTap = true;
                await CloseAsync(this, HandleOutsideTap);
            }
        }));
        

        private readonly Func<Task> _reloadCallback;
        private readonly Func<Task> _dismissCallback;
        private readonly Func<Task> _closeDialogCallback;
        private string _errorTitle;
        private bool _errorTitlevisibility;
        private string _errorMsg;
        private string _dismissBtnMsg;
        private bool _dismissTitlevisibility;
        private bool _cancelvisibility;
        private string _reloadBtnMsg;
        private bool _reloadvisibility;
        /// <summary>
        /// Starts false and is only ever set to true, by CloseDialogonTouchCommand.
        /// </summary>
        private bool HandleOutsideTap;

        public string ErrorTitle
        {
            get => _errorTitle;
            set => SetProperty(ref _errorTitle, value);
        }

        public bool ErrorTitleVisibility
        {
            get => _errorTitlevisibility;
            set => SetProperty(ref _errorTitlevisibility, value);
        }

        public string ErrorMsg
        {
            get => _errorMsg;
            set => SetProperty(ref _errorMsg, value);
        }

        public string DismissBtnMsg
        {
            get => _dismissBtnMsg;
            set => SetProperty(ref _dismissBtnMsg, value);
        }

        public bool DismissTitleVisibility
        {
            get => _dismissTitlevisibility;
            set => SetProperty(ref _dismissTitlevisibility, value);
        }
        public bool CancelVisibility
        {
            get => _cancelvisibility;
            set => SetProperty(ref _cancelvisibility, value);
        }

        public string ReloadBtnMsg
        {
            get => _reloadBtnMsg;
            set => SetProperty(ref _reloadBtnMsg, value);
        }

        public bool ReloadVisibility
        {
            get => _reloadvisibility;
            set => SetProperty(ref _reloadvisibility, value);
        }
    }
}
