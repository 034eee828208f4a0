using Ralmevik.Core.Tools.Enums;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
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

        public BaseBottomSheetDialogViewModel(IAggregatedServices aggregatedServices) : base(aggregatedServices)
        {
        }

        /// <summary>For sheets that take no services of their own: the services come from the container.</summary>
        protected BaseBottomSheetDialogViewModel() : this(Mvx.IoCProvider.Resolve<IAggregatedServices>())
        {
        }

        /// <summary>Closes the sheet, handing the result to a caller that awaits one.</summary>
        protected Task<bool> CloseAsync<TResult>(IMvxViewModel viewModel, TResult result)
        {
            return viewModel is IMvxViewModelResult<TResult> resultViewModel
                ? NavigationService.Close(resultViewModel, result)
                : NavigationService.Close(viewModel);
        }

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
