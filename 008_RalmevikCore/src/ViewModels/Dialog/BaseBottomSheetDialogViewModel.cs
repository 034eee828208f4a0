using Ralmevik.Core.Tools.Enums;
using Ralmevik.SAL.Services.Analytics;
using MvvmCross.Commands;
using Newtonsoft.Json;

namespace Ralmevik.Core.ViewModels.Dialog
{
    /// <summary>
    /// Shared base for bottom-sheet dialogs; subclasses override HandleCloseCommand to react to the
    /// close button.
    /// </summary>
    public class BaseBottomSheetDialogViewModel : BaseListViewModel
    {
        private IMvxCommand _closeCommand;

        public IMvxCommand CloseCommand => _closeCommand ?? (_closeCommand = new MvxCommand(() => HandleCloseCommand()));

        /// <summary>
        /// Does nothing by default, so the close button has no effect unless a subclass overrides
        /// this.
        /// </summary>
        protected virtual void HandleCloseCommand()
        {

        }
    }
}
