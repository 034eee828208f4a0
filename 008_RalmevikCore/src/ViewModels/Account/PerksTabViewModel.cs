/*
 * Builds the account tab's list, and the content depends on whether the user is logged in. A
 * logged-in user sees a perks cell filled from the loyalty profile, followed by account, gift card
 * and customer care sections. A logged-out user sees a login header, followed by the gift card and
 * customer care sections only. The section lists are built once in Initialize and reused on each
 * refresh, and the whole list is rebuilt every time the view appears. A deep link parameter stored
 * by Prepare is acted on in ViewAppeared and then cleared. Most cell actions record a click event
 * before navigating or opening contact options.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Routing;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Routing.Presentation;
using Ralmevik.Core.Services;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.Dialog;
using Ralmevik.Core.ViewModels.Rewards;
using Ralmevik.Core.ViewModels.StoreLocator;
using Ralmevik.DTO;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Plugin.Messaging;

namespace Ralmevik.Core.ViewModels.Account
{
    public class PerksTabViewModel : BaseListViewModel, IMvxViewModel<MemberDealsDeepLinkParameter>
    {
        private IMvxAsyncCommand _scanBarcodeCommand;
        /// <summary>
        /// Created on the first display of the reward info dialog and reused for every later one.
        /// </summary>
        private readonly Lazy<RewardInfoDialogViewModel> _infoDialogViewModelLazy;

        /// <summary>
        /// Updated only while logged in; the logged-out list never reads it, so a value kept from
        /// before logout is not shown.
        /// </summary>
        private LoyaltyResponse _loyaltyResponse;
        /// <summary>
        /// Set by Prepare and cleared after ViewAppeared acts on it, so the deep link opens the
        /// deals list only once.
        /// </summary>
        private MemberDealsDeepLinkParameter _deepLink;

        /// <summary>
        /// A single instance, placed at the top of the customer care section and refreshed after
        /// each list rebuild and when the app returns to the foreground.
        /// </summary>
        private readonly CustomerCareHeaderCellViewModel _customerCareHeaderCellViewModel;
        private readonly LoggedOutHeaderCellViewModel _loggedOutHeaderCellViewModel;
        private List<BaseCellViewModel> _customerCareCells;
        private List<BaseCellViewModel> _giftMerchandiseCardsCells;
        private List<BaseCellViewModel> _accountItemCells;

        /// <summary>
        /// Runs the same action as the Member Deals cell.
        /// </summary>
        public IMvxAsyncCommand ScanBarcodeCommand => _scanBarcodeCommand ?? (_scanBarcodeCommand = new MvxAsyncCommand(DoGoToMemberDeals));

        public override bool HandleSelection => true;

        public PerksTabViewModel(IAggregatedServices services) : base(services)
        {
            ViewTitle = Strings.PerksAccount;
            TableBackgroundColor = Colors.LightGrayBackgroundColor;
            _customerCareHeaderCellViewModel = new CustomerCareHeaderCellViewModel();
            _loggedOutHeaderCellViewModel = new LoggedOutHeaderCellViewModel(NavigationService, Strings.LoginNow);
            _infoDialogViewModelLazy = new Lazy<RewardInfoDialogViewModel>(() => new
                RewardInfoDialogViewModel(NavigationService));
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            // These lists are reused by every PrepareListItems call, and AddRange throws on a null
            // list, so this must run before the first refresh.
            _customerCareCells = CreateCustomerCareItems();
            _giftMerchandiseCardsCells = CreatGiftMerchandiseCardItems();
            _accountItemCells = CreatAccountItems();
        }

        public override async void ViewAppearing()
        {
            base.ViewAppearing();
            // The list refresh finishes before the notification prompt is requested; the prompt
            // receives the navigation to the primer screen as a callback rather than navigating
            // itself.
            await RefreshViewAsync();

            await ApplicationService.PromptForNotification(() => NavigationService.Navigate<PushNotificationPrimerViewModel>());
        }

        public override async void ViewAppeared()
        {
            base.ViewAppeared();
            if (_deepLink != null)
            {
                // The parameter's contents are not read; any deep link leads to the member deals
                // list.
                await HandleDeepLinkAsync();
                _deepLink = null;
            }
        }

        private async Task HandleDeepLinkAsync()
        {
            await NavigationService.Navigate(typeof(MemberDealListViewModel));
        }

        /// <summary>
        /// Foregrounding refreshes only the care header's status, not the whole list.
        /// </summary>
        public override Task OnApplicationForegrounded() => _customerCareHeaderCellViewModel?.RefreshStatus();

        private async Task RefreshViewAsync() =>
            await GetFromApi(async () =>
            {
                if (SessionProvider.IsUserLoggedIn)
                {
                    // Fetched before the list is built, so the perks cell receives the current
                    // profile.
                    var loyaltyResponse = await RewardsService.GetLoyaltyProfileAsync();
                    _loyaltyResponse = loyaltyResponse;
                }

                ListItems = PrepareListItems().ToObservableCollection();
                await _customerCareHeaderCellViewModel?.RefreshStatus();
            }, SessionProvider.IsUserLoggedIn);

        private List<BaseCellViewModel> PrepareListItems()
        {
            // Logged in gives the perks cell, 3 account cells, 2 gift card cells and 5 customer
            // care cells, 11 in all; logged out gives the login header plus 2 and 5, 8 in all.
            var items = new List<BaseCellViewModel>();
            if (SessionProvider.IsUserLoggedIn)
            {
                // A missing session or customer passes null names and email to the perks cell
                // rather than failing here.
                var customer = SessionProvider.Session?.Customer;
                items.Add(new PerksCellViewModel(customer?.FirstName,
                    customer?.LastName,
                    customer?.Email,
                    _loyaltyResponse,
                    ShowRewardInfoDilogAsync,
                    DoAddCardToWallet
                    ));

                items.AddRange(_accountItemCells);
                items.AddRange(_giftMerchandiseCardsCells);
                items.AddRange(_customerCareCells);
            }
            else
            {
                items.Add(_loggedOutHeaderCellViewModel);
                items.AddRange(_giftMerchandiseCardsCells);
                items.AddRange(_customerCareCells);
            }

            return items;
        }

        protected List<BaseCellViewModel> CreatAccountItems() => new List<BaseCellViewModel>()
        {
           new TextHeaderCellViewModel(Strings.MyRalmevik, 18, Color.Black, textStyleEnum: TextStyleEnum.Semibold),
           new IconCardCellViewModel(Strings.Member_Deals, "ic_rewards_account", "ic_chevronright", DoGoToMemberDeals),
           new IconCardCellViewModel(Strings.ManageMyAccount, "ic_account_profile", "ic_chevronright", DoManageAccount)
        };

        protected List<BaseCellViewModel> CreatGiftMerchandiseCardItems() => new List<BaseCellViewModel>()
        {
          new TextHeaderCellViewModel(Strings.GiftMerchandiseCards, 18, Color.Black, textStyleEnum: TextStyleEnum.Semibold),
          new IconCardCellViewModel(Strings.CheckBalance, "ic_payment_method", "ic_chevronright", DoGoToCheckBalance)
        };

        /// <summary>
        /// Virtual, unlike the other two section builders, so a subclass can change the customer
        /// care section; its first cell is the shared header instance.
        /// </summary>
        protected virtual List<BaseCellViewModel> CreateCustomerCareItems()
        {
            var otherItems = new List<BaseCellViewModel>();

            var callCellViewModel =
                new IconCardCellViewModel(Strings.Call_Us, "ic_call", "ic_chevronright", DoCallCustomerService);
            var messageCellViewModel =
                new IconCardCellViewModel(Strings.Message_Us, "ic_message", "ic_chevronright", DoSendMessage);
            var servicesCellViewModel =
                new IconCardCellViewModel(Strings.Service_and_Repair, "ic_service_repair",
                    "ic_arrow_diagonal_up_right", DoOpenServices);
            var legalAndTermsCellViewModel =
                new IconCardCellViewModel(Strings.Legal_and_Terms, "ic_legal", "ic_chevronright", DoGoToLegalAndTerms);


            otherItems.Add(_customerCareHeaderCellViewModel);
            otherItems.Add(callCellViewModel);
            otherItems.Add(messageCellViewModel);
            otherItems.Add(servicesCellViewModel);
            otherItems.Add(legalAndTermsCellViewModel);

            return otherItems;
        }

        private Task DoGoToMemberDeals()
        {
            TrackEvent("Click", AnalyticsHelper.PerksMemberDeals);
            return NavigationService.Navigate(typeof(MemberDealListViewModel));
        }

        private Task DoManageAccount()
        {
            TrackEvent("Click", AnalyticsHelper.ManageAccount);
            return NavigationService.Navigate(typeof(ManageMyAccountViewModel));
        }

        private Task DoGoToCheckBalance()
        {
            TrackEvent("Click", AnalyticsHelper.CheckBalance);
            return NavigationService.Navigate(typeof(CheckBalanceViewModel));
        }

        private Task DoCallCustomerService()
        {
            TrackEvent("Click", AnalyticsHelper.CallCustomerServiceEvent);
            return PhoneCallHelper.MakePhoneCall(Strings.Customer_Care_Phone_Number);
        }

        private Task DoSendMessage()
        {
            // When the messaging plugin cannot send email from the app, the platform mail app is
            // opened instead; the click is tracked either way and the returned task is already
            // complete.
            var emailTask = CrossMessaging.Current.EmailMessenger;

            if (emailTask.CanSendEmail)
            {
                IEmailMessage email = new EmailMessageBuilder()
                   .To(Strings.Customer_Care_Email)
                   .Subject(Strings.Message_from_Vellatra_s_Mobile_App)
                   .Build();
                emailTask.SendEmail(email);
            }
            else
            {
                PlatformService.OpenMailApp();
            }

            TrackEvent("Click", AnalyticsHelper.SendMessageEvent);

            return Task.CompletedTask;
        }

        private Task DoGoToLegalAndTerms()
        {
            TrackEvent("Click", AnalyticsHelper.LegalAndTermsEvent);
            return NavigationService.Navigate(typeof(LegalAndTermsViewModel));
        }

        private Task DoOpenServices()
        {
            TrackEvent("Click", AnalyticsHelper.ServiceAndRepair);
            // The service page opens in-app with UTM campaign parameters appended to its address.
            return OpenUrlHelper.OpenUrlInAppAsync(
                AnalyticsServiceBase.AppendUTMParameterToUrl("https://www.poolsupplyshop.example/service.htm", "Contact_Service_and_repair", string.Empty, "Service_and_repair"));
        }

        private Task DoAddCardToWallet()
        {
            TrackEvent("Click", AnalyticsHelper.AddToWallet);
            return UserDialogs.AlertAsync("Not implemented");
        }

        /// <summary>
        /// MvvmCross calls this with the navigation parameter before Initialize; the value is only
        /// stored here and used later in ViewAppeared.
        /// </summary>
        public void Prepare(MemberDealsDeepLinkParameter parameter) => _deepLink = parameter;

        private Task ShowRewardInfoDilogAsync()
        {
            // Shown through a presentation change rather than navigation, using the same dialog
            // view model each time.
            var dialogHint = new ShowDialogPresentationHint(_infoDialogViewModelLazy.Value);
            return NavigationService.ChangePresentation(dialogHint);
        }
    }
}
