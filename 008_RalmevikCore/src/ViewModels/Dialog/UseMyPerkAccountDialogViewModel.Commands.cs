using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using MvvmCross.Navigation;

namespace Ralmevik.Core.ViewModels.Dialog
{
	/// <summary>
	/// The dialog's construction and the handlers its commands run, in the way of the other pop-up
	/// dialogs: a given callback runs instead of closing; without one the dialog closes, reporting
	/// whether an outside tap closed it.
	/// </summary>
	public partial class UseMyPerkAccountDialogViewModel
	{
		public UseMyPerkAccountDialogViewModel(IMvxNavigationService navigationService, ISessionProvider sessionProvider,
			INotificationService notificationService) : base(navigationService)
		{
			_sessionProvider = sessionProvider;
			_notificationService = notificationService;
		}

		private async Task OnDismiss()
		{
			if (_dismissCallback != null)
			{
				await _dismissCallback();
			}
			else
			{
				await CloseAsync(this, HandleOutsideTap);
			}
		}

		private async Task OnClosed()
		{
			if (_closeDialogCallback != null)
			{
				await _closeDialogCallback();
			}
			else
			{
				await CloseAsync(this, HandleOutsideTap);
			}
		}

		private Task CloseDialogonTouch()
		{
			HandleOutsideTap = true;
			return CloseAsync(this, HandleOutsideTap);
		}
	}
}
