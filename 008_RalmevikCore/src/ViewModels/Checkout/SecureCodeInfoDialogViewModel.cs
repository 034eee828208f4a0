/*
 * Backs a secure-code information dialog that closes with a bool result, exposing update, dismiss
 * and closed commands and two bindable button styles. ButtonTappedCommand and CheckoutViewModel
 * give the view other names for the dismiss and update commands. ViewDestroy cancels the close
 * source while it is still pending.
 */
using System.Threading.Tasks;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Services;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using MvvmCross.Logging;
using Ralmevik.Core.Routing.Presentation;
using Ralmevik.Core.Interfaces;

namespace Ralmevik.Core.ViewModels.Checkout
{
    public class  SecureCodeInfoDialogViewModel : BaseListViewModel, IMvxViewModelResult<bool>
	{
        IMvxAsyncCommand _updateCommand;

        public SecureCodeInfoDialogViewModel(IAggregatedServices aggregatedServices) : base(aggregatedServices)
        {
        }

        IMvxAsyncCommand _onDismissCommand;
        IMvxAsyncCommand _onClosedCommand;
        ButtonStyle _applyButtonStyle;
        ButtonStyle _applyPButtonStyle;
        public IMvxAsyncCommand UpdateCommand => _updateCommand;
        public IMvxAsyncCommand OnDismissCommand => _onDismissCommand;
        public IMvxAsyncCommand OnClosedCommand => _onClosedCommand;

        // The names the dialog binds its buttons by: the dismiss button's command, and the update
        // command the checkout side runs.
        public IMvxAsyncCommand ButtonTappedCommand => OnDismissCommand;
        /// <summary>
        /// Each read creates a new SecureCodeCheckoutCommands wrapping the current UpdateCommand,
        /// so it reflects whatever command is set at that moment.
        /// </summary>
        public SecureCodeCheckoutCommands CheckoutViewModel => new SecureCodeCheckoutCommands(UpdateCommand);
        public ButtonStyle ApplyButtonStyle { get => _applyButtonStyle; set => SetProperty(ref _applyButtonStyle, value); }
        public ButtonStyle ApplyPButtonStyle { get => _applyPButtonStyle; set => SetProperty(ref _applyPButtonStyle, value); }
        TaskCompletionSource<object> _completionSource;
        public TaskCompletionSource<object> CloseCompletionSource { get => _completionSource; set => _completionSource = value; }

        public override void ViewDestroy(bool viewFinishing = true)
		{
			// A source that has already run to completion, faulted or been cancelled is left
			// untouched.
			if (_completionSource != null &&
				_completionSource.Task.Status != TaskStatus.RanToCompletion &&
				_completionSource.Task.Status != TaskStatus.Faulted &&
				_completionSource.Task.Status != TaskStatus.Canceled)
				_completionSource.TrySetCanceled();

			base.ViewDestroy(viewFinishing);
		}
    }
}
