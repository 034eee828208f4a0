/*
 * Covers the signed-in home tab's server cards and header link, paging through onboarding to its
 * last page, and launch refusing to go on when the server demands a newer app version. Each test
 * starts its own CoreApp; the version test also changes the shared server settings for its
 * duration through the injected BackendFixture and puts them back afterwards.
 */
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools;
using Ralmevik.Core.ViewModels;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.Home;
using Ralmevik.Tests.Backend;
using Xunit;

namespace Ralmevik.Tests.Core
{
    /// <summary>
    /// Onboarding, the home tab and the app-version gate the launch rests on.
    /// </summary>
    [Collection("Backend")]
    public class LaunchAndHomeTests
    {
        /// <summary>
        /// Lets a test reach the server's state directly, outside the app's services.
        /// </summary>
        private readonly BackendFixture _backend;

        /// <summary>
        /// xUnit injects the collection's fixture, so all Backend tests share one server.
        /// </summary>
        public LaunchAndHomeTests(BackendFixture backend)
        {
            _backend = backend;
        }

        [Fact]
        public async Task The_home_tab_welcomes_the_customer_with_the_servers_cards()
        {
            // Starts as a returning user, so no tour or first-run prompt sits over home.
            var app = CoreApp.Start();
            // A customer who has seen the onboarding: the home opens none over itself.
            Ralmevik.Core.Tools.Helpers.Settings.OnboardingVersionHasViewed = int.MaxValue;
            // Sign-in comes before home is shown, so the list is built for a customer rather than
            // a guest.
            await app.SignedInCustomerAsync("home");

            var home = await app.ShowAsync<HomeTabViewModel>();
            // The generic cards arrive from the server after Initialize, so the test also waits
            // for IsBusy to drop.
            await CoreApp.WaitUntilAsync(() => home.ListItems?.OfType<HomeGenericCellViewModel>().Any() == true && !home.IsBusy);

            Assert.Equal(Strings.Welcome, home.WelcomeText);
            // This card's title comes from the server's content, not from the app's strings.
            Assert.Contains(home.ListItems.OfType<HomeGenericCellViewModel>(), c => c.Title == "Spring opening");
            var header = Assert.Single(home.ListItems.OfType<AccountHeaderCellViewModel>());
            // A signed-in customer gets the account header and never the guest cell.
            Assert.Empty(home.ListItems.OfType<HomeGuestCellViewModel>());
            Assert.Single(home.ListItems.OfType<BestSellerCellViewModel>());

            // The header's "View Perks Rewards History" opens the history.
            await header.ViewHistoryCommand.ExecuteAsync();
            // TopAsync fails the test unless the history screen ends up on top and initializes
            // without error.
            await app.TopAsync<Ralmevik.Core.ViewModels.Account.PerksTransactionHistoryListViewModel>();
        }

        [Fact]
        public async Task Onboarding_pages_on_with_next_to_get_started()
        {
            var app = CoreApp.Start();
            var onboarding = await app.ShowAsync<OnboardingViewModel>();
            // The six cells are the pages; the view starts on the first with its own title.
            Assert.Equal(6, onboarding.ListItems.OfType<OnboardingHomeCellViewModel>().Count());
            Assert.Equal(Strings.ReadyToDiveIn, onboarding.ViewTitle);

            // Five presses of Next from the first page reach index 5, the last of six pages.
            for (var page = 1; page < 6; page++)
                await onboarding.NextButtonCommand.ExecuteAsync();

            Assert.Equal(5, onboarding.CurrentIndex);
            Assert.Equal(Strings.Product_Detail, onboarding.ViewTitle);
            // On the last page the button text changes to Get Started.
            Assert.Equal(Strings.GetStarted, onboarding.NextButtonText);
        }

        [Fact]
        public async Task An_app_older_than_the_minimum_supported_version_stops_at_launch()
        {
            // The settings object is shared with the server, so it is changed only under its Gate
            // lock.
            var settings = _backend.Server.State.Settings;
            // Kept so the finally block can restore the server for the other tests in the
            // collection.
            var minimum = settings.MinimumSupportedVersion;
            try
            {
                lock (_backend.Server.State.Gate)
                    settings.MinimumSupportedVersion = "999.0.0";
                var app = CoreApp.Start();
                // A guest session makes launch go through startup against the servers, where the
                // version is checked.
                await app.Resolve<IAuthenticationService>().LoginGuestAsync();
                // The container holds the setup CoreApp ran, so starting it shows the launch
                // screen as a platform would.
                var setup = app.Ioc.Resolve<MvvmCross.Core.IMvxSetup>() as MvvmCross.Core.MvxSetup;
                await setup.StartAsync();

                var launch = await app.TopAsync<LaunchViewModel>();
                await CoreApp.WaitUntilAsync(() => launch.StartUpTask.IsCompleted);
                // The gate fails the startup task instead of moving on, and its message is what
                // the user sees.
                Assert.True(launch.StartUpTask.IsFaulted);
                Assert.Equal("Update Required", launch.StartUpTask.ErrorMessage);
            }
            finally
            {
                lock (_backend.Server.State.Gate)
                    settings.MinimumSupportedVersion = minimum;
            }
        }
    }
}
