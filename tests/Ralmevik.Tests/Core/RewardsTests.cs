/*
 * Checks the perks tab for a member and for a guest, the rewards history's error row and its
 * retry, the gift card balance check, and the debug environment list. Each test starts its own
 * CoreApp; dialogs are recorded in app.Dialogs.Shown as strings of the form "Alert: title |
 * message" and are matched by prefix. The environment test changes static settings and resets them
 * in a finally block.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralmevik.Core;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.Debug;
using Ralmevik.Core.ViewModels.Rewards;
using Xunit;

namespace Ralmevik.Tests.Core
{
    /// <summary>
    /// Perks and member deals of the seeded member, gift card balance, and
    /// the debug environment list.
    /// </summary>
    [Collection("Backend")]
    public class RewardsTests
    {
        [Fact]
        public async Task The_perks_tab_shows_the_members_card_and_member_deals_list_the_deals()
        {
            var app = CoreApp.Start();
            // Signs in the seeded member through the authentication service directly, not through
            // the login screen.
            await app.Resolve<IAuthenticationService>().LoginAsync("demo@example.com", "PoolDemo2026", CancellationToken.None);

            var perks = await app.ShowAsync<PerksTabViewModel>();
            await CoreApp.WaitUntilAsync(() => perks.ListItems?.OfType<PerksCellViewModel>().Any() == true && !perks.IsBusy);
            var card = perks.ListItems.OfType<PerksCellViewModel>().Single();
            // The barcode carries the member's sign-in email.
            Assert.Equal("demo@example.com", card.BarcodeValue);
            // Only the label and the dollar sign are checked, not the amount.
            Assert.StartsWith(Strings.AvailablePerksRewards + " $", card.AvailableRewards);

            // Scanning the barcode pushes the member deals list.
            await perks.ScanBarcodeCommand.ExecuteAsync();
            var deals = await app.TopAsync<MemberDealListViewModel>();
            await CoreApp.WaitUntilAsync(() => deals.ListItems?.OfType<MemberDealListCellViewModel>().Any() == true);
            Assert.All(deals.ListItems.OfType<MemberDealListCellViewModel>(), d => Assert.StartsWith("Expires ", d.ExpirationLabelText));
        }

        [Fact]
        public async Task A_guest_sees_the_sign_in_header_on_the_perks_tab()
        {
            var app = CoreApp.Start();

            var perks = await app.ShowAsync<PerksTabViewModel>();
            await CoreApp.WaitUntilAsync(() => perks.ListItems?.Any() == true);
            // For a guest the first row is the sign-in header, and no member card is listed.
            Assert.IsType<LoggedOutHeaderCellViewModel>(perks.ListItems.First());
            Assert.Empty(perks.ListItems.OfType<PerksCellViewModel>());
        }

        [Fact]
        public async Task A_rewards_history_that_fails_to_load_shows_the_retry_row_and_retry_loads_it()
        {
            var app = CoreApp.Start();
            // A guest has no member id, so the server refuses the history.
            await app.Resolve<IAuthenticationService>().LoginGuestAsync();

            var history = await app.ShowAsync<PerksTransactionHistoryListViewModel>();
            // The history loads when ViewAppeared is called, so the test calls it here.
            history.ViewAppeared();
            await CoreApp.WaitUntilAsync(() => !history.IsBusy);
            // After the failed load, the only row is the error cell, the very instance
            // ErrorCellViewModel holds.
            Assert.Same(history.ErrorCellViewModel, Assert.Single(history.ListItems));

            await app.Resolve<IAuthenticationService>().LoginAsync("demo@example.com", "PoolDemo2026", CancellationToken.None);
            // After the member signs in, retry loads the history and the error row is gone.
            await history.RetryCommand.ExecuteAsync();
            Assert.NotEmpty(history.ListItems);
            Assert.DoesNotContain(history.ErrorCellViewModel, history.ListItems);
        }

        [Fact]
        public async Task Checking_a_gift_card_shows_its_balance_and_a_wrong_pin_is_refused()
        {
            var app = CoreApp.Start();

            var check = await app.ShowAsync<CheckBalanceViewModel>();
            check.GiftCardNumberEntry.Value = "6000100020003001";
            check.PinEntry.Value = "5678";
            // A matching card number and pin shows the balance in an alert.
            await check.AnchorButtonCommand.ExecuteAsync();
            Assert.Contains(app.Dialogs.Shown, d => d.StartsWith("Alert: " + Strings.Balance + " | $12.5"));

            check.PinEntry.Value = "0000";
            await check.AnchorButtonCommand.ExecuteAsync();
            // Skip(1) passes over the first dialog, the balance alert; no later dialog may be a
            // balance one.
            Assert.DoesNotContain(app.Dialogs.Shown.Skip(1), d => d.StartsWith("Alert: " + Strings.Balance));
            // The wrong pin still shows a dialog, one that is not a balance alert.
            Assert.True(app.Dialogs.Shown.Count > 1);
        }

        [Fact]
        public async Task Choosing_an_environment_stores_it_signs_out_and_exits()
        {
            var app = CoreApp.Start();
            await app.SignedInCustomerAsync("environment");
            // Settings.Environment and AppConfig are static and outlive this app, so they are
            // reset in finally even when an assertion fails.
            try
            {
                var list = await app.ShowAsync<EnvironmentListViewModel>();
                var qa = list.ListItems.OfType<SelectedPlainTextCellViewModel>().Single(c => c.Title == "QAEnvironment");
                // Selecting the QA row stores it, ends the session and asks the platform to exit.
                await ((MvvmCross.Commands.IMvxAsyncCommand<BaseCellViewModel>)list.ItemSelectedCommand).ExecuteAsync(qa);

                Assert.Equal("QAEnvironment", Settings.Environment);
                Assert.False(app.Session.HasSession);
                Assert.Equal(1, CoreStartTests.TestPlatformService.ExitCount);
            }
            finally
            {
                Settings.Environment = string.Empty;
                // Called after the environment is cleared, so the next test does not start from
                // configuration built while the QA environment was chosen.
                AppConfig.Invalidate();
            }
        }
    }
}
