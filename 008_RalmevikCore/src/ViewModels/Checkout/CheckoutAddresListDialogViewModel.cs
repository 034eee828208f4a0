/*
 * Drives a dialog that lists customer addresses during checkout and closes with the address to
 * use. Prepare records the checkout step and the address passed in. OnUpdate closes with the
 * chosen address, falling back to the passed-in one, while dismiss and closed both close with no
 * result. Fetch errors are split: an out-of-service ZIP code opens the ZIP code screen, and any
 * other error is logged. A pending completion source is cancelled when the view is destroyed while
 * finishing.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Services;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.Dialog;
using Ralmevik.DTO;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Ralmevik.Core.ViewModels.Checkout
{
	public partial class CheckoutAddresListDialogViewModel : BaseListViewModel<CheckoutAddressDetailParameter, CustomerAddress>
	{
		private CustomerAddress _customerAddress;
		private CheckoutStep _checkoutStep;
		private CheckoutStep _previousStep;
		private readonly IModelState<Models.ModelState.CheckoutState> _checkoutState;

		private IMvxAsyncCommand _updateCommand;
		/// <summary>
		/// Lazily created and cached; the other two commands follow the same pattern.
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

		private string _storeId;

		private TaskCompletionSource<object> liqueCompletionSource;
		List<CustomerAddress> addList;

		public CheckoutAddresListDialogViewModel(IAggregatedServices services) : base(services) { }

		/// <summary>
		/// Closes with the chosen address, or the one given at navigation when none was chosen.
		/// </summary>
		private Task OnUpdate() => NavigationService.Close(this, selectedAddress ?? _customerAddress);

		/// <summary>
		/// Closes without a result.
		/// </summary>
		private Task OnDismiss() => NavigationService.Close(this);

		/// <summary>
		/// Routes the view's closed event through OnDismiss, so closing from the view behaves the
		/// same as dismissing and returns no address.
		/// </summary>
		private Task OnClosed() => OnDismiss();

		/// <summary>
		/// Asks for another ZIP code.
		/// </summary>
		private Task UpdateZipCode() => NavigationService.Navigate<Shop.ZipCodeViewModel>();

		private void OnError(Exception e) => Logger.Error(e);


		private int _AddressListItems;
		public int AddressListItems { get => _AddressListItems; set { SetProperty(ref _AddressListItems, value); } }

		public override bool HandleSelection => false;

		public override async void ViewAppearing()
		{
            base.ViewAppearing();
		}
		/// <summary>
		/// Virtual so a derived dialog can turn selection display off; this class always answers
		/// true.
		/// </summary>
		protected virtual bool ShowSelection { get { return true; } }
		public override void Prepare(CheckoutAddressDetailParameter parameter)
		{
			// The parameter must not be null, since its fields are read directly here.
			this._checkoutStep = parameter.checkoutStep;
			this._customerAddress = parameter.customerAddress;
            
		}

		public void OnFetchError(Exception e, int requestedPage)
		{
			// Only a SmartApiException whose code is ZipCodeOutOfService leads to the ZIP code
			// screen. The type pattern is false for a null exception, so null falls through to
			// OnError.
			if (e is SmartApiException apiEx && apiEx.ErrorCode == ErrorTypes.ZipCodeOutOfService)
			{
				// The returned navigation task is not awaited, so OnFetchError returns before the
				// ZIP code screen finishes.
				UpdateZipCode();
			}
			else
			{
				OnError(e);
			}
		}
		private string _title;
		public string Title { get => _title; set { SetProperty(ref _title, value); } }

		private CustomerAddress selectedAddress;

		public TaskCompletionSource<object> CloseCompletionSource { get => liqueCompletionSource; set { liqueCompletionSource = value; } }
		public override void ViewDestroy(bool viewFinishing = true)
		{
			// Cancels only a task that is still pending, and only when the view is finishing;
			// TrySetCanceled does not throw if the task has already ended.
			if (viewFinishing && liqueCompletionSource != null && !liqueCompletionSource.Task.IsCompleted && !liqueCompletionSource.Task.IsFaulted)
				liqueCompletionSource?.TrySetCanceled();
			base.ViewDestroy(viewFinishing);
		}
	}
}
