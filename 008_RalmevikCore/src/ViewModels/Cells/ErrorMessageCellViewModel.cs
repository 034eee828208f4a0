/*
 * Backs a list cell that shows an error title, message and reload button; the owner supplies the
 * texts, the visibility flags and a reload callback, and ReloadCommand awaits that callback when
 * the button is pressed. Each text and visibility setter raises a change notification, so bound
 * views refresh when the owner changes them after construction.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Commands;
using Ralmevik.Core.Tools.Enums;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class ErrorMessageCellViewModel : BaseCellViewModel
    {

        IMvxAsyncCommand _onReloadCommand;
        readonly Func<Task> _dismissCallback;
        readonly Func<Task> _reloadCallback;
        /// <summary>
        /// The constructor replaces this default with its errorTitle argument, even when that
        /// argument is null.
        /// </summary>
        string _errorTitle = Ralmevik.Core.Tools.Strings.Error;
        bool _errorMesgevisibility;
        string _errorMsg;
        string _reloadBtnMsg;
        bool _reloadvisibility;
       
        /// <summary>
        /// The value is fixed and has no setter, so it never needs a change notification.
        /// </summary>
        public ButtonStyle ReloadButtonStyle => ButtonStyle.Primary;
        public IMvxAsyncCommand ReloadCommand => _onReloadCommand;

        public string ErrorTitle
        {
            get => _errorTitle;
            set
            {
                _errorTitle = value;
                RaisePropertyChanged(() => ErrorTitle);
            }
        }

        public bool ErrorMesgVisibility
        {
            get => _errorMesgevisibility;
            set
            {
                _errorMesgevisibility = value;
                RaisePropertyChanged(() => ErrorMesgVisibility);
            }
        }

        public string ErrorMsg
        {
            get => _errorMsg;
            set
            {
                _errorMsg = value;
                RaisePropertyChanged(() => ErrorMsg);
            }
        }

        public string ReloadBtnMsg
        {
            get => _reloadBtnMsg;
            set
            {
                _reloadBtnMsg = value;
                RaisePropertyChanged(() => ReloadBtnMsg);
            }
        }

        public bool ReloadVisibility
        {
            get => _reloadvisibility;
            set
            {
                _reloadvisibility = value;
                RaisePropertyChanged(() => ReloadVisibility);
            }
        }

        public ErrorMessageCellViewModel(
            Func<Task> reloadCallback, string errorTitle, string errorMsg, string reloadTitle, System.Drawing.Color _BackgroundColor,bool errorMesgVisibility = true , bool reloadVisiblity = true)
            : base(_BackgroundColor)
        {
            // The constructor writes the backing fields directly, so no PropertyChanged events
            // fire during construction.
            _errorTitle = errorTitle;
            _errorMsg = errorMsg;
            _reloadBtnMsg = reloadTitle;
            // Both flags default to true, so callers that omit them show the message and the
            // button.
            _errorMesgevisibility = errorMesgVisibility;
            _reloadvisibility = reloadVisiblity;
            
            _dismissCallback = () =>
            {
                return Task.CompletedTask;
            };

            _reloadCallback = reloadCallback;

            // If reloadCallback was null, the failure surfaces only when the command runs, not
            // when the cell is built.
            _onReloadCommand = new MvxAsyncCommand(async () =>
            {
                await _reloadCallback.Invoke();
            });
        }
    }
}
