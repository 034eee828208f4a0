/*
 * Builds the home tab list. Each appearance and each pull-to-refresh loads home data, picks a pool
 * profile, and for a logged-in user fetches the products of the last in-progress order, or uses
 * cached guest data otherwise; the result fills the list with header, water-test, recent purchase,
 * best seller and card cells. A warning banner is driven through an interaction and shows when the
 * newest test for the profile is seven or more days old. The last banner state is kept so it only
 * toggles on change, and it is reset on logout and when the default pool profile changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.Tools.Messages;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.Core.ViewModels.Rewards;
using Ralmevik.Core.ViewModels.WaterTesting.AccuBlue;
using Ralmevik.DTO;
using Ralmevik.DTO.Constants;
using Ralmevik.DTO.Responses;
using Ralmevik.DTO.Salesforce;
using Ralmevik.SAL;
using Ralmevik.SAL.Salesforce;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Xamarin.Essentials;
using Product = Ralmevik.DTO.Salesforce.Product;
namespace Ralmevik.Core.ViewModels.Home
{
    public class HomeTabViewModel : PreAccuBlueWaterTestViewModel
    {
        /// <summary>
        /// Passed to the onboarding check on every appearance; when that check returns true,
        /// onboarding opens instead of the notification prompt.
        /// </summary>
        private const int _currentOnboardingVersion = 7;

        /// <summary>
        /// Only orders in these statuses are considered when looking up the last order, so a
        /// completed order contributes no recent products.
        /// </summary>
        private readonly List<OrderStatusEnum> _orderProgressStatus = new List<OrderStatusEnum>(){
            OrderStatusEnum.New,
            OrderStatusEnum.Open};

        /// <summary>
        /// Banner show and hide requests go through this interaction, which the view reads as
        /// WarningBannerAnimation.
        /// </summary>
        private MvxInteraction<ToggleAnimation> _warningBannerAnimation = new MvxInteraction<ToggleAnimation>();

        public HomeTabViewModel(IAggregatedServices services) : base(services)
        {
            ViewTitle = Strings.Home;
            TableBackgroundColor = Colors.Clear;
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // On a default profile change the banner is hidden and its state cleared, so the next
            // load decides afresh whether to show it for the new profile.
            Messenger.SubscribeOnlyOnce<DefaulPoolProfileChangedMessage>(this, async (arg) =>
              {
                  await ToggleWaterTestWarningAsync(false);
                  _warningDisplayed = null;
              });
        }

        #region Properties

        /// <summary>
        /// Dismissing hides the banner but leaves _warningDisplayed true, so later loads with an
        /// old test do not reshow it until logout or a profile change resets the state.
        /// </summary>
        public IMvxAsyncCommand DismissWarningBannerCommand => _dismissWarningBannerCommand ?? (_dismissWarningBannerCommand = new MvxAsyncCommand(() =>
        {
            return ToggleWaterTestWarningAsync(false);
        }));

        /// <summary>
        /// Null means not yet decided (startup, after logout or after a profile change), true means
        /// shown, false means hidden.
        /// </summary>
        private bool? _warningDisplayed;
        private IMvxAsyncCommand _dismissWarningBannerCommand;
        private IMvxAsyncCommand _waterTestCommand;
        private string _warningText;
        private string _welcomeText;

        public IMvxAsyncCommand WaterTestCommand => _waterTestCommand ?? (_waterTestCommand = new MvxAsyncCommand(ValidatePoolProfileAndStartWaterTest));

        public IMvxInteraction<ToggleAnimation> WarningBannerAnimation => _warningBannerAnimation;

        public string WarningText
        {
            get => _warningText;
            set => SetProperty(ref _warningText, value);
        }

        public string WelcomeText
        {
            get => _welcomeText;
            set => SetProperty(ref _welcomeText, value);
        }

        public override bool SupportPullRefresh => true;

        #endregion

        #region Overrides

        /// <summary>
        /// Runs the base logout first, then hides the banner and clears its state so a later user
        /// starts from the undecided case.
        /// </summary>
        protected override async void OnLogout(LogoutMessage obj)
        {
            base.OnLogout(obj);
            await _warningBannerAnimation.ToggleAsync(false);
            _warningDisplayed = null;
        }

        public override async void ViewAppeared()
        {
            base.ViewAppeared();

            // Data is loaded on every appearance before onboarding or the notification prompt is
            // considered.
            await InitViewAsync();

            if (OnboardingViewModel.ShouldShowOnboarding(_currentOnboardingVersion))
            {
                await NavigationService.Navigate<OnboardingViewModel>();
            }
            else
            {
                await ApplicationService.PromptForNotification(()=> NavigationService.Navigate<PushNotificationPrimerViewModel>());
            }
        }

        /// <summary>
        /// Pull-to-refresh passes true, which is forwarded to the home data request; normal
        /// appearances pass false.
        /// </summary>
        protected override Task ReloadDataAsync()
        {
            return this.InitViewAsync(true);
        }

        #endregion

        #region Private Methods

        private async Task InitViewAsync(bool refresh = false)
        {
            // Unauthorized errors from this block are routed to HandleUnauthorized.
            await GetFromApi(async () =>
                {
                     List<Product> productList = new List<Product>();

                     HomeResponse homeResponse;
                     PoolProfile poolProfile;

                     if (IsUserLoggedIn)
                     {
                        homeResponse = await HomeService.GetHomePageDataAsync(refresh);
                        var defaultProfile = await HomeService.GetDefaultPoolProfileAsync();

                        // Falls back to the first profile in the response only when no default
                        // exists; e.g. no default and profiles [A, B] gives A, while no default
                        // and no profiles leaves it null.
                        poolProfile = defaultProfile == null && homeResponse.PoolProfile?.Any() == true ? homeResponse.PoolProfile[0] : defaultProfile;

                        WelcomeText = Strings.Welcome;

                        // Needs a logged-in session because the customer id is read from it.
                        var lastOrder = await CustomerService.GetLastOrderAsync(SessionProvider.Session.Customer.CustomerId, _orderProgressStatus);

                        if(lastOrder != null)
                        {
                            // At most six product ids are taken from the order; a null item list
                            // gives an empty list and the product fetch is skipped.
                            var productIds = lastOrder.ProductItems?.Select(x => x.ProductId)?.Take(6)?.ToList() ?? new List<string>();

                            if( productIds?.Any() == true)
                            {
                                var productResponse = await ShopService.GetProductsAsync(productIds);

                                productList.AddRange(productResponse);
                            }
                        }
                     }
                     else
                     {
                        // Guests get the cached pool profile and guest home data, and never a
                        // recent purchases row.
                        poolProfile = await GuestService.GetCachedPoolProfileAsync();
                        homeResponse = await GuestService.GetHomePageDataAsync();
                     }

                     await PopulateDataSourceAsync(homeResponse, poolProfile, productList);

                     // Adjust banner state - only display if warning needs to be displayed or already was.
                     var test = homeResponse.GetTestsForProfile(poolProfile?.Id)?.FirstOrDefault();

                     if (test != null)
                     {
                         // Days counts whole days only, e.g. a test 8 days 3 hours old gives 8 and
                         // shows the warning, while 6 days 23 hours gives 6 and does not.
                         var daysAgo = DateTime.Now.Subtract(test.WaterTestValues.First().LocalTime).Days;
                         bool warningNeedsDisplay = daysAgo >= 7;
                         if (warningNeedsDisplay)
                         {
                             WarningText = string.Format(Strings.Water_Test_Warning, daysAgo);

                             // The banner is toggled on only if it is not already shown; the text
                             // above is refreshed either way.
                             if (_warningDisplayed == null || _warningDisplayed == false)
                             {
                                 await ToggleWaterTestWarningAsync(true);
                             }
                         }
                         else if (_warningDisplayed != null && _warningDisplayed == true)
                         {
                             await ToggleWaterTestWarningAsync(false);
                         }

                         // The state is only recorded when a test exists.
                         _warningDisplayed = warningNeedsDisplay;
                     }
                }, true, HandleUnauthorized, memberName: "InitViewAsync");
        }

        /// <summary>
        /// Any unauthorized error logs the user out, and false is returned to the wrapper.
        /// </summary>
        private async Task<bool> HandleUnauthorized(UnauthorizedException arg)
        {
            await AuthenticationService.LogoutAsync();

            return false;
        }

        /// <summary>
        /// Cells are added in a fixed order: header cells, water test or no-history cell, recent
        /// purchases if any, best sellers, then server cards. A new collection replaces ListItems
        /// in one assignment.
        /// </summary>
        private Task PopulateDataSourceAsync(HomeResponse response, PoolProfile pool, List<Product> products)
        {
            var items = new MvxObservableCollection<BaseCellViewModel>();

            if (IsUserLoggedIn)
            {
                var accountCell = new AccountHeaderCellViewModel(NavigationService, AnalyticsService, response.Rewards, SessionProvider.Session.Customer);

                items.Add(accountCell);
            }
            else
            {
                items.Add(new HomeWelcomeHeaderCellViewModel(Strings.Welcome));
                items.Add(new HomeGuestCellViewModel(Strings.Earn_perks_rewards_and_keep_your_pool_clean, NavigationService));
            }

            // With no chemicals for the profile, a no-history cell is added whose action starts a
            // water test.
            var chems = response.GetChemicalList(pool);

            if (chems != null)
            {
                var waterTestCell = new HomescreenWaterTestCellViewModel(chems, DoViewTreatmentPlan, response.TestForProfileIsStoreTest(pool.Id), pool.PoolName, response.TestLocalTimeForProfile(pool.Id), response.TestResultIdForForProfile(pool.Id));

                items.Add(waterTestCell);
            }
            else
            {
                items.Add(new HomeNoWaterTestHistoryCellViewModel(ValidatePoolProfileAndStartWaterTest));
            }

            if (products.IsNotNullOrEmpty())
            {
                items.Add(new RecentlyPurchasedCellViewModel(products, DoAddToCart));
            }

            items.Add(new BestSellerCellViewModel(NavigationService));

            if (response?.Cards?.Any() == true)
            {
                // Each server card gets DoCellCta as its action handler.
                items.AddRange(response.Cards.Select(c => new HomeGenericCellViewModel(c, DoCellCta)));
            }
            ListItems = items;

            return Task.CompletedTask;
        }

        protected Task ToggleWaterTestWarningAsync(bool show)
        {
            return _warningBannerAnimation.ToggleAsync(show);
        }

        /// <summary>
        /// A null action returns early and tracks no event, while an unknown action type is still
        /// tracked with an empty action name.
        /// </summary>
        private async Task DoCellCta(CallToAction cta, bool isPrimary)
        {
            if (cta == null)
            {
                return;
            }

            string eventActionType = string.Empty;

            switch (cta.ActionType)
            {
                case ActionType.InAppLink:
                    eventActionType = "InAppLink";
                    await OpenUrlHelper.OpenUrlInAppAsync(cta.ActionValue);
                    break;
                case ActionType.ExternalLink:
                    eventActionType = "ExternalLink";
                    await OpenUrlHelper.OpenUrlAsync(new Uri(cta.ActionValue));
                    break;
                case ActionType.DeepLink:
                    eventActionType = "DeepLink";
                    string url = cta.ActionValue;

                    // A deep link is only followed if the navigation service accepts it, but the
                    // event below is tracked either way.
                    if (await NavigationService.CanNavigate(url))
                    {
                        await NavigationService.Navigate(url);
                    }

                    break;
            }

            string eventName = isPrimary ? AnalyticsHelper.HomeCardPrimaryCtaEvent : AnalyticsHelper.HomeCardSecondaryCtaEvent;

            var extraData = new Dictionary<string, string> { { "action", eventActionType }, { "url", cta.ActionValue } };
            AnalyticsService.TrackEvent(eventName, extraData);
        }

        /// <summary>
        /// Adds one unit of the product, then tracks, vibrates for 500 ms and sets the cart count
        /// from the returned basket; quantities 2 and 1 give 3, and a null item list gives 0.
        /// </summary>
        private Task DoAddToCart(Product product)
        {
            return GetFromApi(async () =>
            {
                var productToAdd = ProductItem.FromProduct(product, 1);
                var basket = await BasketService.AddItemToBasketAsync(productToAdd);
                TrackAddToCartEvent();
                Vibration.Vibrate(500);
                CartItemCount = basket.ProductItems?.Sum(x => (int)x.Quantity) ?? 0;
            }, onApiError: async e => !await HandleAddToBasketErrorsAsync(e), memberName: "DoAddToCart");
        }

        /// <summary>
        /// Returns true only for the two basket errors that it has reported to the user in an
        /// alert.
        /// </summary>
        protected async Task<bool> HandleAddToBasketErrorsAsync(Exception e)
        {
            if (e is ProductItemNotAvailableException)
            {
                await UserDialogs.AlertAsync(Strings.LimitedItemQty, Strings.Oops_Server);

                return true;
            }
            else if (e is BasketQuotaExceededException)
            {
                await UserDialogs.AlertAsync(Strings.ItemLimitPerTransaction, Strings.Oops_Server);

                return true;
            }

            return false;
        }

        #endregion
    }
}
