/*
 * Drives a six-page swipeable onboarding modal. Prepare fills ListItems with one cell view model
 * per page, each built from an image key, a heading and a list of icon-plus-text bullets. The base
 * swipe list reports page changes through OnIndexChanged, which sets the title, the button label
 * and an analytics event for the new page. The Next button moves forward through the base
 * NextCommand until the last page, where it closes the modal instead. When the view disappears,
 * the notification prompt is requested with a callback that opens the push-notification primer,
 * and the static ShouldShowOnboarding both decides and records whether this flow should be shown.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross.Commands;
using Ralmevik.Core.Models;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.Tools;

namespace Ralmevik.Core.ViewModels
{
    public class OnboardingViewModel : BaseSwipeListViewModel
    {
        /// <summary>
        /// Starts with the label that page 0 uses in OnIndexChanged, so the button reads correctly
        /// before any page change is reported.
        /// </summary>
        private string _nextButtonText = Strings.Next;
        private bool _isPagingVisible;
        private IMvxAsyncCommand _nextButtonCommand;

        public string NextButtonText
        {
            get { return _nextButtonText; }
            set { SetProperty(ref _nextButtonText, value); }
        }

        public bool IsPagingVisible
        {
            get { return _isPagingVisible; }
            set { SetProperty(ref _isPagingVisible, value); }
        }

        public IMvxAsyncCommand NextButtonCommand
        {
            get
            {
                // Created on first read and then reused, so bindings always receive the same
                // command instance.
                return _nextButtonCommand ??
                       (_nextButtonCommand =
                           new MvxAsyncCommand(HandleNextButtonClickAsync));
            }
        }

        public OnboardingViewModel(IAggregatedServices aggregatesServices) : base(aggregatesServices)
        {
        }

        public override void Prepare()
        {
            // Prepare sets the page-0 title and builds the pages; the order of the list decides
            // each page's index, which OnIndexChanged and the last-page check in
            // HandleNextButtonClickAsync both depend on.
            ViewTitle = Strings.ReadyToDiveIn;


            // The helpers are declared out of order, but this list fixes the indexes: ThirdScreen
            // is index 2 and FourthScreen is index 3. Adding, removing or reordering a page means
            // updating the cases in OnIndexChanged to match.
            ListItems = new System.Collections.ObjectModel.ObservableCollection<Cells.BaseCellViewModel>
            {
                FirstScreen(),
                SecondScreen(),
                ThirdScreen(),
                FourthScreen(),
                FifthScreen(),
                SixthScreen()

            };

            // With six pages this is true; a single page would hide the paging indicator.
            IsPagingVisible = ListItems.Count > 1;
        }

        /// <summary>
        /// Each screen helper returns a new cell view model made from an image resource key, a
        /// heading string and its bullets, shown in list order.
        /// </summary>
        private OnboardingHomeCellViewModel FirstScreen()
        {
            var onboardingBullets = new List<OnboardingBullet>
            {
                new OnboardingBullet{Image = "ic_swan", Text = Strings.Rewards_is_Now_Pool_Perks},
                new OnboardingBullet{Image = "ic_appcat", Text = Strings.NewAppCategories},
                new OnboardingBullet{Image = "ic_compass", Text = Strings.InAppShopping},
                new OnboardingBullet{Image = "ic_star", Text = Strings.BuyAgain}
            };

            return new OnboardingHomeCellViewModel("img_newhomeob", Strings.OnboardingTopTextHome, onboardingBullets);
        }

        private OnboardingHomeCellViewModel SecondScreen()
        {
            var onboardingBullets = new List<OnboardingBullet>
            {
                new OnboardingBullet{Image = "ic_dollarob", Text = Strings.Earn5Percent},
               new OnboardingBullet{Image = "ic_dollarob", Text = Strings.Free_Shipping_on_All_Orders},
                new OnboardingBullet{Image = "ic_cartob", Text = Strings.Easily_Add_Your_Perks_Rewards_in_Your_Cart},
                new OnboardingBullet{Image = "ic_swan", Text = Strings.Updated_Perks_Account_Tab}


            };

            return new OnboardingHomeCellViewModel("img_onboardperks", Strings.Introducing_Pool_Perks_Rewards, onboardingBullets);
        }
        private OnboardingHomeCellViewModel FourthScreen()
        {
            var onboardingBullets = new List<OnboardingBullet>
            {
                new OnboardingBullet{Image = "ic_cartob", Text = Strings.Easily_Add_Products_to_Your_Cart_From_Your_Water_Test_Prescriptions},
                new OnboardingBullet{Image = "ic_cartob", Text = Strings.View_and_Access_Available_Perks_Balance_in_App},
               new OnboardingBullet{Image = "ic_dollarob", Text = Strings.Free_Standard_Shipping_for_Pool_Perks_Members},
                new OnboardingBullet{Image = "ic_swan", Text = Strings.Redeem_Perks_Rewards_Easily_in_App}


            };

            return new OnboardingHomeCellViewModel("img_shoptabob", Strings.Shopping_with_us_is_now_easier_and_more_rewarding, onboardingBullets);
        }
        private OnboardingHomeCellViewModel FifthScreen()
        {
            var onboardingBullets = new List<OnboardingBullet>
            {
                new OnboardingBullet{Image = "ic_poolob", Text = Strings.PoolProfiles},
                new OnboardingBullet{Image = "ic_poolhistob", Text = Strings.PoolHistory},

                new OnboardingBullet{Image = "ic_chemob", Text = Strings.WaterTesting}
            };

            return new OnboardingHomeCellViewModel("img_mypoolob", Strings.OnboardingTopTextPool, onboardingBullets);
        }

        private OnboardingHomeCellViewModel ThirdScreen()
        {
            var onboardingBullets = new List<OnboardingBullet>
            {
                  new OnboardingBullet{Image = "ic_addressob", Text = Strings.AccountProfile},
             new OnboardingBullet{Image = "ic_cartob", Text = Strings.PerksRewardsHistory},
new OnboardingBullet{Image = "ic_addressob", Text = Strings.Address_Book},
               new OnboardingBullet{Image = "ic_dollarob", Text = Strings.PaymentMethods},
             new OnboardingBullet{Image = "ic_cartob", Text = Strings.Transaction_History},
               new OnboardingBullet{Image = "ic_cartob", Text = Strings.My_Store}
            };

            return new OnboardingHomeCellViewModel("img_accountob", Strings.Check_out_the_new_Perks_Account_tab, onboardingBullets);
        }
        private OnboardingHomeCellViewModel SixthScreen()
        {
            var onboardingBullets = new List<OnboardingBullet>
            {
                new OnboardingBullet{Image = "ic_cartob", Text = Strings.Buy_Online_Pickup_In_Store},
                new OnboardingBullet{Image = "ic_cartob", Text = Strings.Buy_Online_Have_It_Shipped_To_Your_Home},

                new OnboardingBullet{Image = "ic_poolhistob", Text = Strings.See_Product_Availability_in_Your_Nearest_Store}
            };

            return new OnboardingHomeCellViewModel("img_productdetailob", Strings.Buy_online_and_have_products_delivered_to_you_or_pickup_in_store_at_your_convenience, onboardingBullets);
        }


        protected override void OnIndexChanged(int newIndx)
        {
            // Runs the base index handling first, then applies this page's title, button text and
            // a Swipe analytics event.
            base.OnIndexChanged(newIndx);

            // An index outside 0 to 5 matches no case, so the title and button text keep their
            // previous values and nothing is tracked.
            switch (newIndx)
            {
                case 0:
                    ViewTitle = Strings.ReadyToDiveIn;
                    NextButtonText = Strings.Next;
                    TrackEvent("Swipe", AnalyticsHelper.OnboardingNewHome);
                    break;
                case 1:
                    ViewTitle = Strings.Pool_Perks;
                    NextButtonText = Strings.Next;
                    TrackEvent("Swipe", AnalyticsHelper.OnboardingNewShopTab);
                    break;
                case 2:
                    ViewTitle = Strings.PerksAccount;
                    NextButtonText = Strings.Next;
                    TrackEvent("Swipe", AnalyticsHelper.OnboardingNewMyPool);
                    break;
                case 3:
                    ViewTitle = Strings.Shop;
                    NextButtonText = Strings.Next;
                    TrackEvent("Swipe", AnalyticsHelper.OnboardingNewAccount);
                    break;
                case 4:
                    ViewTitle = Strings.MyPool;
                    NextButtonText = Strings.Next;
                    TrackEvent("Swipe", AnalyticsHelper.OnboardingRewardsUpdate);
                    break;
                case 5:
                    ViewTitle = Strings.Product_Detail;
                    // Only the last page switches to the get-started label, matching
                    // HandleNextButtonClickAsync, which closes the modal at this index instead of
                    // advancing.
                    NextButtonText = Strings.GetStarted;
                    TrackEvent("Swipe", AnalyticsHelper.OnboardingProductDetail);
                    break;
            }
        }

        /// <summary>
        /// Declared async void because it overrides a void lifecycle method, so callers do not wait
        /// for the prompt; navigation to the primer happens only when the application service runs
        /// the callback passed in.
        /// </summary>
        public async override void ViewDisappeared()
        {
            base.ViewDisappeared();

            await ApplicationService.PromptForNotification(async () =>
            {
                await NavigationService.Navigate<PushNotificationPrimerViewModel>();
            });
        }

        private async Task HandleNextButtonClickAsync()
        {
            // Example with six pages: at index 5 (Count - 1) the modal is closed, while at indexes
            // 0 to 4 the base NextCommand moves to the next page.
            if (CurrentIndex == ListItems.Count - 1)
            {
                await NavigationService.ChangePresentation(new Routing.Presentation.CloseModalPresentationHint());
            }
            else
            {
                NextCommand.Execute();
            }
        }

        /// <summary>
        /// Show onboarding only once per major change (1.0, 2.0, 3.0, etc.)
        /// </summary>
        /// <param name="onboardingVersion">Onboarding version.</param>
        public static bool ShouldShowOnboarding(int onboardingVersion)
        {
            // Example: with 2 stored, passing 3 returns true and stores 3, so a second call with 3
            // returns false; passing 2 or less leaves the setting unchanged. Because the check
            // also records the version, call it once per decision.
            var show = onboardingVersion > Settings.OnboardingVersionHasViewed;

            if (show)
            {
                Settings.OnboardingVersionHasViewed = onboardingVersion;
            }

            return show;
        }
    }
}
