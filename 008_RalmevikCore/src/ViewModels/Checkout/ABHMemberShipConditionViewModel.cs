/*
 * Backs a membership-conditions screen as an MvvmCross view-model that can report a bool result.
 * Its three commands are built lazily on first read, and its two button styles raise change
 * notifications when set. The completion source handed in from outside is cancelled when the view
 * is torn down while that source is still pending.
 */
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Services;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Extensions;

namespace Ralmevik.Core.ViewModels.Checkout
{
	public partial class ABHMemberShipConditionViewModel : BaseListViewModel, IMvxViewModelResult<bool>
	{
		private IMvxAsyncCommand _updateCommand;
		/// <summary>
		/// Built on first read and cached, so every binding that reads the property gets the same
		/// command instance.
		/// </summary>
		public IMvxAsyncCommand UpdateCommand => _updateCommand ?? (_updateCommand = new MvxAsyncCommand(OnUpdate));

		private IMvxAsyncCommand _onDismissCommand;
		public IMvxAsyncCommand OnDismissCommand => _onDismissCommand ?? (_onDismissCommand = new MvxAsyncCommand(OnDismiss));

		private IMvxAsyncCommand _onClosedCommand;
		public IMvxAsyncCommand OnClosedCommand =>
		   _onClosedCommand ?? (_onClosedCommand =
			   new MvxAsyncCommand(OnClosed));

		private ButtonStyle _applyButtonStyle;
		public ButtonStyle ApplyButtonStyle { get => _applyButtonStyle; set { SetProperty(ref _applyButtonStyle, value); } }
		private ButtonStyle _applyPButtonStyle;
		public ButtonStyle ApplyPButtonStyle { get => _applyPButtonStyle; set { SetProperty(ref _applyPButtonStyle, value); } }

		private TaskCompletionSource<object> liqueCompletionSource;
		/// <summary>
		/// The caller hands in the completion source that the view awaits, and this view-model only
		/// ever cancels it.
		/// </summary>
		public TaskCompletionSource<object> CloseCompletionSource { get => liqueCompletionSource; set { liqueCompletionSource = value; } }
		
		public override void ViewDestroy(bool viewFinishing = true)
		{
			// Cancels only when the view is finishing and the task has not ended, so a caller
			// awaiting the task sees a TaskCanceledException instead of waiting forever. A view
			// destroyed without finishing leaves the task pending.
			if (viewFinishing && liqueCompletionSource != null && !liqueCompletionSource.Task.IsCompleted && !liqueCompletionSource.Task.IsFaulted)
				liqueCompletionSource?.TrySetCanceled();
			base.ViewDestroy(viewFinishing);
		}
	}
}
