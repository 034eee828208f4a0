/*
 * Shows the confirmation screen for a placed order passed in through Prepare. Initialize turns the
 * order into a list of cells: a header with the customer email, an optional pickup-person section,
 * payment and address rows under order status, the totals, and a closing button. Signed-in users
 * see a Done button that closes the modal, and guests get a create-account prompt that navigates
 * to account creation. Both that button and the back command clear the basket first.
 */
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO.Salesforce;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Models;
using Ralmevik.DTO.Enums;
using Ralmevik.Core.Routing.Presentation;
using MvvmCross.ViewModels;
using Ralmevik.Core.ViewModels.Account;
using MvvmCross.Commands;
using Acr.UserDialogs;
using Ralmevik.Core.Tools.Extensions;
using Constants = Ralmevik.Core.Tools.Constants;

namespace Ralmevik.Core.ViewModels.Checkout
{
    public class OrderConfirmationViewModel : BaseListViewModel<Order>
    {
        /// <summary>
        /// Set by Prepare, which runs before Initialize reads it; Initialize needs it to be
        /// non-null.
        /// </summary>
        private Order _order;
        private IMvxAsyncCommand _buttonCommand;
        private IMvxAsyncCommand _backCommand;
        private IMvxAsyncCommand _showRewardInfoAlert;

        public IMvxAsyncCommand ButtonCommand
        {
            get
            {
                // Each command is created once on first access and then reused.
                return _buttonCommand ??= new MvxAsyncCommand(OnButtonClicked);
            }
        }

        public IMvxAsyncCommand BackCommand
        {
            get
            {
                return _backCommand ??= new MvxAsyncCommand(OnBackClicked);
            }
        }

        public IMvxAsyncCommand ShowRewardInfoAlert
        {
            get
            {
                // Passes this view model's dialog service to the static helper that the order
                // detail screen also uses.
                return _showRewardInfoAlert ??= new MvxAsyncCommand(() => ShowRewardInfoAlertAsync(UserDialogs));
            }
        }

        public OrderConfirmationViewModel(IAggregatedServices services) : base(services)
        {
            TableBackgroundColor = Constants.Colors.LightGrayBackgroundColor;
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            ViewTitle = $"{Strings.OrderNumber} {_order.Id}";

            var result = new List<BaseCellViewModel>
            {
                new OrderConfirmationHeaderCellViewModel(Strings.OrderConfirmationTitle, string.Format(Strings.OrderConfirmationSubtitle, _order.CustomerInfo.Email))
            };

            // The pickup section is added only when the order names an authorized pickup person.
            if (_order.HasPickupPerson())
            {
                result.Add(new CustomHorizontalSeparatorViewModel(SeparatorThickness.Thick));

                result.Add(new RoundedTextHeaderCellViewModel(Strings.StorePickup, null));
                // The pickup person is rebuilt as a contact from the order's authorized pickup
                // fields so that the review cell can show it.
                var pickupPersonCell = new ReviewPickupPersonCellViewModel(new Contact { FirstName = _order.AuthorizedPickupPersonFirstName, LastName = _order.AuthorizedPickupPersonLastName, Phone = _order.AuthorizedPickupPersonPhone, Email = _order.AuthorizedPickupPersonEmail }, false, null, false);

                // Rounds the bottom of the pickup card, which ends that section.
                pickupPersonCell.SetHasRoundBottom();
                result.Add(pickupPersonCell);
            }

            result.Add(new CustomHorizontalSeparatorViewModel(SeparatorThickness.Thick));

            result.Add(new RoundedTextHeaderCellViewModel(Strings.OrderStatus, null));

            foreach (var paymentInstrument in _order.PaymentInstruments)
            {
                // Zero-amount (reward-covered) payments are left out of the payment rows; they are reflected in the
                // totals cell instead.
                if (paymentInstrument.PaymentMethodId != PaymentMethodIdEnum.Zero)
                {
                    result.Add(new OrderConfirmationPaymentDetailCellViewModel(paymentInstrument));
                }
            }

            foreach (var shipment in _order.Shipments)
            {
                // A shipment without a delivery method is shipped, as the order summary takes it.
                result.Add(new OrderConfirmationAddressDetailCellViewModel(shipment.ShippingAddress, shipment.DeliveryMethod ?? DTO.Enums.DeliveryMethod.ShipToAddress));
            }

            // Expects at least one shipment, since the last address row rounds off the bottom of
            // the order status card.
            result.OfType<OrderConfirmationAddressDetailCellViewModel>().Last().SetHasRoundBottom();

            result.Add(new CustomHorizontalSeparatorViewModel(SeparatorThickness.Thick));

            result.Add(new RoundedTextHeaderCellViewModel(Strings.OrderTotal, null));

            // The totals cell gets the login state and the reward info command, which opens the
            // estimated perks alert.
            result.Add(new OrderSummaryTotalCellViewModel(_order, SessionProvider.IsUserLoggedIn, ShowRewardInfoAlert));

            result.OfType<OrderSummaryTotalCellViewModel>().Last().SetHasRoundBottom();

            // The cell starts as a plain Done button, and for guests the block below turns it into
            // a titled create-account prompt. ButtonCommand stays the same and checks the login
            // state when it is tapped.
            var buttonCell = new LeftAlignTitleSubtitleButtonCellViewModel(null, null, Strings.Done, ButtonCommand);
            result.Add(new CustomHorizontalSeparatorViewModel(SeparatorThickness.Thick));

            if (!SessionProvider.IsUserLoggedIn)
            {
                buttonCell.ShowTitle = true;
                buttonCell.ShowSubtitle = true;
                buttonCell.ButtonTitle = Strings.Create_Account;
                buttonCell.Title = Strings.OrderConfirmationCreateAccountTitle;
                buttonCell.Subtitle = Strings.OrderConfirmationCreateAccountSubtitle;
            }

            result.Add(buttonCell);

            // Publishes the finished rows to the bound list in one assignment.
            ListItems = result.ToObservableCollection();
        }

        /// <summary>
        /// Also order detail's (TransactionDetailsViewModel) reward info, for the same totals row.
        /// </summary>
        internal static Task ShowRewardInfoAlertAsync(IUserDialogs userDialogs)
        {
            return userDialogs.AlertAsync(new AlertConfig { Title = Strings.EstimatedPoolPerksEarned, Message = Strings.EstimatedPerksRewardsText });
        }

        private async Task OnBackClicked()
        {
            // The basket is cleared before closing so the finished order's items are not left in
            // it.
            await BasketService.ClearBasketAsync();
            await NavigationService.ChangePresentation(new CloseModalPresentationHint());
        }

        private async Task OnButtonClicked()
        {
            await BasketService.ClearBasketAsync();

            // This is the same login check that Initialize used to label the button, so the label
            // matches the action: members close the modal and guests go to account creation.
            if (SessionProvider.IsUserLoggedIn)
            {
                await NavigationService.ChangePresentation(new CloseModalPresentationHint());
            }
            else
            {
                await NavigationService.Navigate<CreateAccountViewModel>();
            }
        }

        public override void Prepare(Order parameter)
        {
            _order = parameter;
        }
    }
}
