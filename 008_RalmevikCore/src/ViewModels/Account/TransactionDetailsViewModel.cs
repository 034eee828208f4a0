/*
 * Shows one past order as a sectioned list: ordered items, status, an optional store-pickup
 * person, payment methods, shipping addresses and totals, followed by contact options and a done
 * button. Prepare stores the order. Initialize fetches the matching product data, builds every
 * cell inside GetFromApi and assigns ListItems once at the end. Item cells can add a product to
 * the basket again through AddToCartAsync, which shows a shared add-to-cart dialog, or a specific
 * alert for stock and quota errors. The back and done commands both close the view.
 */
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Flurl;
using Ralmevik.Core.Tools.Enums;
using System;
using System.Linq;
using Ralmevik.DTO;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Constants;
using MvvmCross.Commands;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.SAL;
using Ralmevik.SAL.Salesforce;
using Ralmevik.Core.Models;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.Routing.Presentation;
using Ralmevik.Core.ViewModels.Dialog;
using Plugin.Messaging;
using Ralmevik.DTO.Enums;
using Ralmevik.DTO.Salesforce;
using Constants = Ralmevik.Core.Tools.Constants;

namespace Ralmevik.Core.ViewModels.Account
{
    public class TransactionDetailsViewModel : BaseListViewModel<DTO.Salesforce.Order>
    {
        #region Properties/Member Variables

        private IMvxAsyncCommand _buttonCommand;
        /// <summary>
        /// ButtonCommand and BackCommand are separate instances that both call OnBackClicked, so
        /// the done button and back navigation behave the same.
        /// </summary>
        public IMvxAsyncCommand ButtonCommand => _buttonCommand ?? (_buttonCommand = new MvxAsyncCommand(OnBackClicked));
        private IMvxAsyncCommand _backCommand;
        public IMvxAsyncCommand BackCommand => _backCommand ?? (_backCommand = new MvxAsyncCommand(OnBackClicked));
        /// <summary>
        /// Created through CreateInfoDialogViewModel the first time an add to cart succeeds, and
        /// reused for every later one.
        /// </summary>
        private readonly Lazy<AddToCartDialogViewModel> _addToCartDialogViewModelLazy;
        DTO.Salesforce.Order _order;

        #endregion Properties/Member Variables

        #region Constructor

        public TransactionDetailsViewModel(IAggregatedServices aggregatesServices) : base(aggregatesServices)
        {
            ViewTitle = Strings.Transaction_Details;
            _addToCartDialogViewModelLazy =
                new Lazy<AddToCartDialogViewModel>(CreateInfoDialogViewModel);
            TableBackgroundColor = Constants.Colors.LightGrayBackgroundColor;
        }

        #endregion Constructor

        #region Actions

        public override void Prepare(DTO.Salesforce.Order parameter)
        {
            _order = parameter;
        }

        private AddToCartDialogViewModel CreateInfoDialogViewModel()
        {
            return new AddToCartDialogViewModel(NavigationService, AnalyticsService);
        }

        /// <summary>
        /// Needs Prepare to have set _order first, since every section reads it.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();
            
            await GetFromApi(async () =>
            {
                // Replaces the constructor's title with the order id; for order id 42 the title is
                // Strings.OrderNumber followed by " 42".
                ViewTitle = Strings.OrderNumber + " " + _order.Id;

                var items = new List<BaseCellViewModel>();
                var products = await ShopService.GetProductsAsync(_order);

                #region Products

                items.Add(new CustomHorizontalSeparatorViewModel());
                items.Add(new RoundedTextHeaderCellViewModel(Strings.Items));

                foreach (var item in _order.ProductItems)
                {
                    // First throws if the fetched products have no entry for an item's ProductId,
                    // so every product item is expected to have a match.
                    var product = products.First(x => x.Id == item.ProductId);

                    // Pickup and ship-to-store items are shown with details fetched for their
                    // ship-to location, instead of the product from the batch call.
                    if (item.DeliveryMethod == DeliveryMethod.PickUpAtStore || item.DeliveryMethod == DeliveryMethod.ShipToStore)
                    {
                        var onlineOnlyProduct = await ShopService.GetProductDetailsByIdAsync(item.ProductId, item.ShipToLocationId);
                        items.Add(new OrderDetailsCartProductCellViewModel(item, onlineOnlyProduct, false, null, true, AddToCartAsync, NavigationService));
                        continue;
                    }

                    items.Add(new OrderDetailsCartProductCellViewModel(item, product, false, null, true, AddToCartAsync, NavigationService));
                }

                // Last requires at least one product cell; only the final item gets the rounded
                // bottom that closes the section.
                items.OfType<OrderDetailsCartProductCellViewModel>().Last().SetHasRoundBottom();

                #endregion Products

                #region Status

                items.Add(new CustomHorizontalSeparatorViewModel());
                items.Add(new RoundedTextHeaderCellViewModel(Strings.OrderStatus));

                items.Add(
                    new RoundedTitleTextCellViewModel(Strings.Status,
                        Colors.Black, _order.Status.ToString(), Colors.Black));

                #endregion Status

                #region Pickup Person

                // The pickup section appears only when the order has a pickup person; that contact
                // is assembled from the order's authorized-pickup fields.
                if (_order.HasPickupPerson())
                {
                    items.Add(new CustomHorizontalSeparatorViewModel());
                    items.Add(new RoundedTextHeaderCellViewModel(Strings.StorePickup));
                    var pickupPerson = new ReviewPickupPersonCellViewModel(
                        new Contact
                        {
                            FirstName = _order.AuthorizedPickupPersonFirstName,
                            LastName = _order.AuthorizedPickupPersonLastName,
                            Phone = _order.AuthorizedPickupPersonPhone,
                            Email = _order.AuthorizedPickupPersonEmail
                        },
                        false, null, false);
                    pickupPerson.SetHasRoundBottom();
                    items.Add(pickupPerson);
                }

                #endregion Pickup Person

                #region Payment

                items.Add(new CustomHorizontalSeparatorViewModel());
                items.Add(new RoundedTextHeaderCellViewModel(Strings.PaymentMethod));

                // Rewards-code payments are left out of the list. If every instrument is a rewards
                // code, no payment cell exists and no cell is given a rounded bottom.
                foreach (var orderPaymentInstrument in _order.PaymentInstruments)
                {
                    if (orderPaymentInstrument.PaymentMethodId != PaymentMethodIdEnum.Zero)
                    {
                        items.Add(new OrderConfirmationPaymentDetailCellViewModel(orderPaymentInstrument));
                    }
                }

                // LastOrDefault with the null-conditional call avoids an exception when no payment
                // cell was added.
                items.OfType<OrderConfirmationPaymentDetailCellViewModel>().LastOrDefault()?.SetHasRoundBottom();

                #endregion Payment

                #region Shipping

                items.Add(new CustomHorizontalSeparatorViewModel());
                items.Add(new RoundedTextHeaderCellViewModel(Strings.Shipping));

                foreach (var shipment in _order.Shipments)
                {
                    // A shipment with no delivery method is shown as ship-to-address.
                    items.Add(new OrderConfirmationAddressDetailCellViewModel(shipment.ShippingAddress,
                        shipment.DeliveryMethod ?? DeliveryMethod.ShipToAddress));
                }

                // Unlike the payment section, this uses Last, so the order must have at least one
                // shipment.
                items.OfType<OrderConfirmationAddressDetailCellViewModel>().Last().SetHasRoundBottom();

                #endregion Shipping

                #region OrderTotal

                items.Add(new CustomHorizontalSeparatorViewModel());
                items.Add(new RoundedTextHeaderCellViewModel(Strings.OrderTotal));

                // The total cell's reward info command reuses the order confirmation screen's
                // static alert and passes this view model's dialogs service.
                items.Add(new OrderSummaryTotalCellViewModel(_order, SessionProvider.IsUserLoggedIn,
                    new MvxAsyncCommand(() => Checkout.OrderConfirmationViewModel.ShowRewardInfoAlertAsync(UserDialogs)))
                {
                    RoundBottom = 10
                });

                items.Add(new OrderSummaryContactHeaderCellViewModel(Strings.IssueWithOrder, Colors.Black, Strings.ContactDirectlyForQuestions, Colors.Black));

                // Both contact cards use the same icons; tapping them runs DoCallCustomerService
                // or DoSendMessage.
                items.Add(new IconCardCellViewModel(Strings.Call_Us, "ic_rewards_account", "ic_chevronright",
                    DoCallCustomerService));
                items.Add(new IconCardCellViewModel(Strings.Message_Us, "ic_rewards_account", "ic_chevronright",
                    DoSendMessage));
                var doneButtonItem = new LeftAlignTitleSubtitleButtonCellViewModel(null, null, Strings.Done,
                    ButtonCommand);
                items.Add(doneButtonItem);

                #endregion OrderTotal


                // The list is assigned once, after all sections are built, so an exception part
                // way through leaves ListItems unchanged.
                ListItems = items.ToObservableCollection();
            });
        }

        private Task DoCallCustomerService()
        {
            // The event is tracked before the call is placed.
            TrackEvent("Click", AnalyticsHelper.CallCustomerServiceEvent);
            return PhoneCallHelper.MakePhoneCall(Strings.Customer_Care_Phone_Number);
        }

        private Task DoSendMessage()
        {
            var messaging = CrossMessaging.Current.EmailMessenger;

            // Composes a customer care email when the device can send one, and otherwise opens the
            // mail app; the event is tracked either way.
            if (messaging.CanSendEmail)
            {
                var emailBuilder = new EmailMessageBuilder();

                var email = emailBuilder.To(Strings.Customer_Care_Email)
                    .Subject(Strings.Message_from_Vellatra_s_Mobile_App)
                    .Build();

                messaging.SendEmail(email);
            }
            else
            {
                PlatformService.OpenMailApp();
            }

            TrackEvent("Click", AnalyticsHelper.SendMessageEvent);
            return Task.CompletedTask;
        }

        private Task AddToCartAsync(string productId)
        {
            // Adds one unit of the product, tracks the event and shows the add-to-cart dialog. The
            // error lambda inverts HandleAddToBasketErrorsAsync, so it returns false exactly when
            // a specific alert has already been shown, and true for any other exception.
            return GetFromApi(async () =>
            {
                await BasketService.AddItemToBasketAsync(new ProductItem
                {
                    ProductId = productId,
                    Quantity = 1
                });

                TrackAddToCartEvent();
                await NavigationService.ChangePresentation(
                    new ShowDialogPresentationHint(_addToCartDialogViewModelLazy.Value));
            }, true, null, async e => !await HandleAddToBasketErrorsAsync(e));
            
        }

        /// <summary>
        /// Returns true after showing its own alert for an unavailable product or an exceeded
        /// basket quota, and false for anything else, leaving that case to the caller.
        /// </summary>
        protected async Task<bool> HandleAddToBasketErrorsAsync(Exception e)
        {
            switch (e)
            {
                case ProductItemNotAvailableException _:
                    await UserDialogs.AlertAsync(Strings.LimitedItemQty,
                        Strings.Oops_Server);
                    return true;

                case BasketQuotaExceededException _:
                    await UserDialogs.AlertAsync(Strings.ItemLimitPerTransaction,
                        Strings.Oops_Server);
                    return true;
            }

            return false;
        }

        async Task OnBackClicked()
        {
            await NavigationService.Close(this);
        }

        #endregion Actions
    }
}
