/*
 * Gift card balance check: a form of two validated entry cells, the card number and a PIN, with an
 * anchor button that runs the lookup. On a valid form, the lookup signs in as a guest if no
 * session exists and then asks the basket service for the certificate. It reports failure, a
 * missing card or the balance in an alert. A not-found exception is handled by showing its fault
 * message, and other API errors are left to GetFromApi.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using MvvmCross.Commands;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Cells;
using Acr.UserDialogs;
using Ralmevik.SAL;
using Ralmevik.SAL.Salesforce;

namespace Ralmevik.Core.ViewModels.Rewards
{
    public class CheckBalanceViewModel : BaseListViewModel
    {
        /// <summary>
        /// Both cells are made in the constructor, so they exist before Initialize puts them in the
        /// list.
        /// </summary>
        public readonly EntryCellViewModel GiftCardNumberEntry;
        public readonly EntryCellViewModel PinEntry;

        public string BalanceTitle => Strings.Balance;

        public string AnchorButtonTitle => Strings.CheckBalance;

        /// <summary>
        /// Built lazily on first access and then reused.
        /// </summary>
        public MvxAsyncCommand AnchorButtonCommand => _anchorButtonCommand ?? (_anchorButtonCommand = new MvxAsyncCommand(DoCheckBalanceAsync));

        public CheckBalanceViewModel(IAggregatedServices services) : base(services)
        {
            ViewTitle = Strings.CheckRalmevikGiftCardBalance;

            // Required cell whose value must match letters and digits only, with an "is required"
            // message built from the field name.
            GiftCardNumberEntry = EntryCellViewModel.RequiredCell(Strings.GiftCardNumber.ToUpper(), Strings.EnterCardNumber, @"^[a-zA-Z0-9]+$", $"{Strings.GiftCardNumber} {Strings.is_required}");
            GiftCardNumberEntry.InputType = TextInputType.Numeric;
            GiftCardNumberEntry.KeyboardAction = KeyboardAction.Next;

            // The PIN must be digits only and is entered in a masked password cell.
            PinEntry = new PasswordEntryCellViewModel(Strings.Pin.ToUpper(), Strings.EnterCardPin, @"^[0-9]+$", $"{Strings.Pin} {Strings.is_required}");
            PinEntry.InputType = TextInputType.Numeric;
            PinEntry.ContentType = TextContentType.Pin;
            PinEntry.KeyboardAction = KeyboardAction.Go;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            var items = new List<BaseCellViewModel>
            {
                GiftCardNumberEntry,
                PinEntry
            };
            ListItems = new System.Collections.ObjectModel.ObservableCollection<BaseCellViewModel>(items);
        }

        MvxAsyncCommand _anchorButtonCommand;
        protected async Task DoCheckBalanceAsync()
        {
            // Required fields are checked first; if an optional field is invalid the method
            // returns without any request or alert.
            if (GetAllRequiredEntryFieldsAreValid())
            {
                if (!GetAllOptionalEntryFieldsAreValid())
                {
                    return;
                }

                await GetFromApi(async () =>
                {
                    // A guest session is created when none exists, so the balance lookup can run
                    // for a signed-out user.
                    if (!SessionProvider.HasSession)
                    {
                        await AuthenticationService.LoginGuestAsync();
                    }

                    var cardNumber = GiftCardNumberEntry.Value;
                    var pin = PinEntry.Value;

                    var cert = await BasketService.GetGiftCertificateDetails(cardNumber, pin);
                    // Recorded once the lookup returns, whether or not it succeeded.
                    TrackEvent("Click", AnalyticsHelper.CheckBalance);

                    // A failed response shows the service's own error message and stops.
                    if (!cert.ClutchResponse.Success)
                    {
                        await UserDialogs.AlertAsync(cert.ClutchResponse.ErrorMessage, Strings.Oops_Server);
                        return;
                    }

                    // A success response may still hold no entry for this card number; that case
                    // asks the user to verify the card and PIN.
                    var cardInfo = cert.GetCardDetails(cardNumber);
                    if (cardInfo == null)
                    {
                        await UserDialogs.AlertAsync(Strings.Please_verify_card_and_pin_numbers, Strings.Oops_Server);
                        return;
                    }

                    // The "F" format uses the culture's default decimals, e.g. 25.5 shows as
                    // $25.50 where that default is two.
                    await UserDialogs.AlertAsync("$" + cardInfo.Balance.ToString("F"), BalanceTitle);

                }, onApiError: async e => !await OnApiError(e));
            }
        }

        /// <summary>
        /// Only GiftCertificateNotFoundException is handled here; its fault message is shown, with
        /// a generic text when there is none.
        /// </summary>
        async Task<bool> OnApiError(SALException ex)
        {
            if (ex is GiftCertificateNotFoundException certEx)
            {
                await UserDialogs.AlertAsync(certEx.Fault?.Message ?? Strings.Unknown_Error, Strings.Server_Error);
                return true;
            }

            return false;
        }
    }
}
