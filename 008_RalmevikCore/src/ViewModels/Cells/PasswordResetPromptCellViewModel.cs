/*
 * A prompt cell with a gray background whose dismiss command calls back into the owner's Action.
 */
using System;
using Ralmevik.Core.Tools.Constants;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class PasswordResetPromptCellViewModel : BaseCellViewModel
    {
        #region Properties

        #region Commands
        private IMvxCommand _dismissCommand;
        public IMvxCommand DismissCommand
        {
            get { return _dismissCommand ?? (_dismissCommand = new MvxCommand(DoDismiss)); }
        }
        #endregion

        private readonly Action _dismissTask;

        #endregion

        #region Constructors
        public PasswordResetPromptCellViewModel(Action dismiss)
        {
            BackgroundColor = Colors.DisableGray;
            _dismissTask = dismiss;
        }
        #endregion

        private void DoDismiss()
        {
            // Runs synchronously on the command's caller; if the constructor received null, this
            // throws a NullReferenceException.
            _dismissTask.Invoke();
        }

    }
}
