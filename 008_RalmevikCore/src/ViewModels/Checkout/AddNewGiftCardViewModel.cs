/*
 * A checkout screen collects a gift card number and PIN, looks the card up, and attaches it to the
 * basket as a payment instrument. Navigation hands the basket to Prepare, and then Initialize
 * builds the two required entry cells shown in the list. The anchor button runs DoAddGiftCard,
 * which validates the cells, queries the card and, after creating the payment method, closes the
 * screen with true. OnApiError handles gift-certificate-not-found errors from the API call, and
 * ViewDestroy cancels a pending close result when the view finishes.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;
using System.Collections.ObjectModel;
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.ViewModels.Checkout
{
    public class AddNewGiftCardViewModel : BaseListViewModel, IMvxViewModel<Basket, bool>
    {
        Basket _basket;

        EntryCellViewModel _cardNumberCell;
        EntryCellViewModel _cardPinCell;

        MvxAsyncCommand _anchorButtonCommand;
        public MvxAsyncCommand AnchorButtonCommand =>
                _anchorButtonCommand ?? (_anchorButtonCommand = new MvxAsyncCommand(async () => await DoAddGiftCard()));

        string _anchorButtonTitle;
        public string AnchorButtonTitle
        {
            get => _anchorButtonTitle;
            set => SetProperty(ref _anchorButtonTitle, value);
        }
     

        public AddNewGiftCardViewModel(IAggregatedServices aggregatesServices) : base(aggregatesServices)
        {
			ViewTitle = Strings.AddGiftCard;
			AnchorButtonTitle = Strings.Save;
           
		}

        /// <summary>
        /// Stores the basket whose OrderTotal and BasketId DoAddGiftCard later reads, so it must
        /// run before the button is used.
        /// </summary>
        public void Prepare(Basket parameter)
        {
            _basket = parameter;
        }

        public override Task Initialize()
        {
            // The card number accepts only letters and digits and the PIN only digits, and both
            // cells are required.
            _cardNumberCell = EntryCellViewModel.RequiredCell(Strings.GiftCardNumber.ToUpper(),Strings.EnterCardNumber, "^[a-zA-Z0-9]+$");
            _cardPinCell = EntryCellViewModel.RequiredCell(Strings.Pin.ToUpper(), Strings.EnterCardPin, "^[0-9]+$");
            _cardPinCell.InputType = TextInputType.Password;
            _cardPinCell.ContentType = TextContentType.Pin;

            ListItems = new ObservableCollection<BaseCellViewModel>()
			{
				_cardNumberCell,
                _cardPinCell
            };

            return base.Initialize();
        }

        private Task DoAddGiftCard()
        {
            // If any required cell is invalid, nothing is sent and a completed task is returned.
            if (GetAllRequiredEntryFieldsAreValid())
            {
                return GetFromApi(async () =>
                {
                    var giftCertificate = await BasketService.GetGiftCertificateDetails(_cardNumberCell.Value, _cardPinCell.Value);
                    // A failed lookup shows the server's message and leaves the screen open so the
                    // user can retry.
                    if (!giftCertificate.ClutchResponse.Success)
                    {
                        await UserDialogs.AlertAsync(giftCertificate.ClutchResponse.ErrorMessage, Strings.Oops_Server);
                        return;
                    }

                    var giftCard = giftCertificate.GetCardDetails(_cardNumberCell.Value);
                    if (giftCard == null)
                    {
                        await UserDialogs.AlertAsync(Strings.Please_verify_card_and_pin_numbers, Strings.Oops_Server);
                        return;
                    }
                    // A card with a zero balance is rejected before any payment method is created.
                    if(giftCard.Balance == 0)
                    {
                        await UserDialogs.AlertAsync(Strings.AvailableBalanceIsZero, Strings.Oops_Client);
                        return;
                    }

                    // Charges the smaller of order total and card balance: a total of 80 with a
                    // balance of 50 gives 50, and a total of 30 gives 30.
                    double amount = _basket.OrderTotal > giftCard.Balance ? giftCard.Balance : _basket.OrderTotal;
                    var basketPaymentInstrumentRequest = new BasketPaymentInstrumentRequest
                    {
                        PaymentMethodId = DTO.Enums.PaymentMethodIdEnum.GiftCertificate,
                        GiftCardNumber = _cardNumberCell.Value,
                        GiftCardPin = _cardPinCell.Value,
                        Amount = amount
                    };

                    await BasketService.CreateBasketPaymentMethodAsync(_basket.BasketId, basketPaymentInstrumentRequest);
                    await NavigationService.Close(this, true);
                    
                }, true, null, OnApiError);
            }
            return Task.CompletedTask;
        }

		/// <summary>
		/// Returns true only for GiftCertificateNotFoundException, after showing its fault message
		/// or a fallback text, and returns false for any other exception.
		/// </summary>
		async Task<bool> OnApiError(SAL.SALException ex)
		{
			switch (ex)
			{
				case SAL.Salesforce.GiftCertificateNotFoundException error:
					await UserDialogs.AlertAsync(error.Fault?.Message ?? Strings.Unknown_Error, Strings.Server_Error);
					return true;  
			}
			return false;

		}

		public new TaskCompletionSource<object> CloseCompletionSource { get; set; }
		public override void ViewDestroy(bool viewFinishing = true)
		{
			// Cancels the close result only when the view is finishing and the task has not
			// already completed.
			if (viewFinishing && CloseCompletionSource != null && !CloseCompletionSource.Task.IsCompleted && !CloseCompletionSource.Task.IsFaulted)
			{

				CloseCompletionSource?.TrySetCanceled();
			}

			base.ViewDestroy(viewFinishing);
		}
	}
}
