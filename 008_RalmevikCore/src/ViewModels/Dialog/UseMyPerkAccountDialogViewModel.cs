/*
 * Holds the bindable state of a dialog that shows a perks-account title, context text and a
 * barcode value, plus a busy flag. Three commands, each created on first read and then reused,
 * cover dismissing, the closed event and closing on a touch. The two Func<Task> callbacks are
 * readonly, so they can only be set at declaration or in a constructor and stay fixed for the
 * dialog's lifetime.
 */
using System;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Core.Services;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.DTO;
using MvvmCross.Commands;
using Ralmevik.Core.Tools.Extensions;
using MvvmCross;
using MvvmCross.ViewModels;

namespace Ralmevik.Core.ViewModels.Dialog
{
	public partial class UseMyPerkAccountDialogViewModel : BaseDialogViewModel
	{

		private readonly ISessionProvider _sessionProvider;
		private readonly INotificationService _notificationService;

		private IMvxAsyncCommand _dismissCommand;
		public IMvxAsyncCommand DismissDialogCommand => _dismissCommand ?? (_dismissCommand = new MvxAsyncCommand(OnDismiss));

		private IMvxAsyncCommand _onClosedCommand;
		public IMvxAsyncCommand OnClosedCommand =>
		   _onClosedCommand ?? (_onClosedCommand =
			   new MvxAsyncCommand(OnClosed));


		private IMvxAsyncCommand _closeDialogonTouchCommand;
		public IMvxAsyncCommand CloseDialogonTouchCommand =>
_closeDialogonTouchCommand ?? (_closeDialogonTouchCommand =
	new MvxAsyncCommand(CloseDialogonTouch));


		private readonly Func<Task> _dismissCallback;
		private readonly Func<Task> _closeDialogCallback;

		private ButtonStyle _applyButtonStyle;
		/// <summary>
		/// The setter raises a change notification through SetProperty.
		/// </summary>
		public ButtonStyle ApplyButtonStyle { get => _applyButtonStyle; set { SetProperty(ref _applyButtonStyle, value); } }

		private string _Title;
		/// <summary>
		/// Bindings go through the property name, so it must keep this exact spelling even though
		/// its backing field is _Title.
		/// </summary>
		public string UseMyPerksAccoutTitle { get => _Title; set { SetProperty(ref _Title, value); } }

		private string _titleContext;
		public string UseMyPerksAccoutContext { get => _titleContext; set { SetProperty(ref _titleContext, value); } }

		private string _barcodeValue;
		public string BarcodeValue { get => _barcodeValue; set { SetProperty(ref _barcodeValue, value); } }

		private bool _isAPIWorking;
		/// <summary>
		/// Lower-case property name; views binding to it must use this exact spelling.
		/// </summary>
		public bool isAPIWorking { get => _isAPIWorking; set { SetProperty(ref _isAPIWorking, value); } }

		private bool HandleOutsideTap;
	}
}
