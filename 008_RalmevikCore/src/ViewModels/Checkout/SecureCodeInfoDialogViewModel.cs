using System.Threading.Tasks;
using Ralmevik.Core.Resources.Text;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Services;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using MvvmCross.Logging;
using Ralmevik.Core.Presentation;

namespace Ralmevik.Core.ViewModels.Checkout
{
    /// <summary>
    /// Dialog for the secure-code hint. The close task source is cancelled if the view goes away
    /// before a result is set.
    /// </summary>
    public class  SecureCodeInfoDialogViewModel : BaseListViewModel, IMvxViewModelResult<bool>
	{
        IMvxAsyncCommand _updateCommand;
        IMvxAsyncCommand _onDismissCommand;
        IMvxAsyncCommand _onClosedCommand;
        ButtonStyle _applyButtonStyle;
        ButtonStyle _applyPButtonStyle;
        public IMvxAsyncCommand UpdateCommand => _updateCommand;
        public IMvxAsyncCommand OnDismissCommand => _onDismissCommand;
        public IMvxAsyncCommand OnClosedCommand => _onClosedCommand;
        public ButtonStyle ApplyButtonStyle { set => Set(ref _applyButtonStyle, value, () => ApplyButtonStyle); }
        public ButtonStyle ApplyPButtonStyle { set => Set(ref _applyPButtonStyle, value, () => ApplyPButtonStyle); }
        TaskCompletionSource<object> _completionSource;
        public TaskCompletionSource<object> CloseCompletionSource { set => _completionSource = value; }

        public override void ViewDestroy(bool viewFinishing = true)
		{
			// Only a pending task is cancelled. A task that finished, failed or was already
			// cancelled is left as it is.
			if (_completionSource != null &&
				_completionSource.Task.Status != TaskStatus.RanToCompletion &&
				_completionSource.Task.Status != TaskStatus.Faulted &&
				_completionSource.Task.Status != TaskStatus.Canceled)
				_completionSource.TrySetCanceled();

			base.ViewDestroy(viewFinishing);
		}
    }
}
