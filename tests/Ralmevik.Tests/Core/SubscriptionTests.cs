/*
 * Tests pause, reactivate, cancel and skip a subscription through the subscription action screens,
 * one freshly signed-in customer per test. Subscribe seeds a monthly subscription into the backend
 * fixture's state, and Held reads its current record back. Both work under state.Gate. A test
 * opens a screen with the subscription as its parameter, runs ActionCommand, then checks whether
 * the screen left the presenter stack and what status the backend holds. The detail-screen tests
 * start a row command without awaiting it, act on the child screen it opens, then await the row
 * command and check the refreshed row. The last test inflates the iOS detail cell and reads its
 * private label.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Backend;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO.Enums;
using Ralmevik.DTO.Salesforce;
using Ralmevik.Tests.Backend;
using Xunit;

namespace Ralmevik.Tests.Core
{
    /// <summary>
    /// Subscriptions (autoship): pause, reactivate and skip one of the signed-in customer's
    /// subscriptions through the subscription action screens, also as the detail screen opens them,
    /// against the backend stand-in.
    /// </summary>
    [Collection("Backend")]
    public class SubscriptionTests
    {
        /// <summary>
        /// Shared by every test in the "Backend" collection; its Server.State holds each customer's
        /// records.
        /// </summary>
        private readonly BackendFixture _backend;

        /// <summary>
        /// xUnit passes in the fixture that the "Backend" collection provides.
        /// </summary>
        public SubscriptionTests(BackendFixture backend)
        {
            _backend = backend;
        }

        /// <summary>A subscription of the signed-in customer, as the shop holds it.</summary>
        private SorSubscription Subscribe(string email)
        {
            var state = _backend.Server.State;
            // The server handles requests on other threads, so state is read and changed only
            // under Gate.
            lock (state.Gate)
            {
                var record = state.FindByLogin(email);
                // Seeds product 1001, quantity 2, every 1 month, starting now in UTC, on the
                // record found by the signed-in email.
                var subscription = ShopSubscriptions.Create(record, new SeedSubscription { ProductId = "1001", Quantity = 2, Interval = 1, IntervalUnit = "month" }, DateTime.UtcNow);
                record.Subscriptions.Add(subscription);
                return subscription;
            }
        }

        private SorSubscription Held(string email, string subscriptionId)
        {
            var state = _backend.Server.State;
            lock (state.Gate)
            {
                // Looks the subscription up by id each time so the status reflects the latest
                // change; Single throws if it is missing.
                return state.FindByLogin(email).Subscriptions.Single(s => s.SubscriptionId == subscriptionId);
            }
        }

        [Fact]
        public async Task Pausing_then_reactivating_a_subscription_changes_it_at_the_shop_and_closes_each_screen()
        {
            var app = CoreApp.Start();
            var email = await app.SignedInCustomerAsync("autoship");
            var subscription = Subscribe(email);

            var pause = await app.ShowAsync<SubscriptionPauseViewModel, SorSubscription>(subscription);
            // Title is set once the screen has loaded, so the command is not run on an empty
            // screen.
            await CoreApp.WaitUntilAsync(() => pause.Title != null);
            Assert.Equal(RalmevikConstantStrings.PauseSubscription, pause.ActionTitle);
            await pause.ActionCommand.ExecuteAsync();

            // A successful action closes its screen.
            Assert.DoesNotContain(pause, app.Presenter.Stack);
            Assert.Equal(SubscriptionStatusEnum.Paused, Held(email, subscription.SubscriptionId).Status);

            var paused = Held(email, subscription.SubscriptionId);
            // Opened with the record read back as paused, so the screen starts from that status.
            var reactivate = await app.ShowAsync<SubscriptionReactivateViewModel, SorSubscription>(paused);
            await CoreApp.WaitUntilAsync(() => reactivate.Title != null);
            await reactivate.ActionCommand.ExecuteAsync();

            Assert.DoesNotContain(reactivate, app.Presenter.Stack);
            var reactivated = Held(email, subscription.SubscriptionId);
            Assert.Equal(SubscriptionStatusEnum.Scheduled, reactivated.Status);
            // Reactivation must give a next refill date in the future.
            Assert.True(reactivated.NextRefillDate > DateTime.UtcNow);
            // A success shows no dialog at all.
            Assert.Empty(app.Dialogs.Shown);
        }

        [Fact]
        public async Task Cancelling_a_subscription_with_a_reason_cancels_it_at_the_shop()
        {
            var app = CoreApp.Start();
            var email = await app.SignedInCustomerAsync("autoship-cancel");
            var subscription = Subscribe(email);

            var cancel = await app.ShowAsync<SubscriptionCancelViewModel, SorSubscription>(subscription);
            await CoreApp.WaitUntilAsync(() => cancel.ListItems?.OfType<SubscriptionCancelViewCell>().Any() == true);
            // The cancel screen must list exactly one reason row, and it must belong to this
            // subscription.
            var reasonRow = cancel.ListItems.OfType<SubscriptionCancelViewCell>().Single();
            Assert.Equal(subscription.SubscriptionId, reasonRow.SubscriptionId);
            // The reason is entered before the command runs, so the cancellation carries it.
            reasonRow.ReasonEntry.Value = "Moving house";
            await cancel.ActionCommand.ExecuteAsync();

            Assert.DoesNotContain(cancel, app.Presenter.Stack);
            Assert.Equal(SubscriptionStatusEnum.Canceled, Held(email, subscription.SubscriptionId).Status);
        }

        [Fact]
        public async Task Skipping_a_subscription_the_shop_refuses_asks_to_retry_and_keeps_the_screen_open()
        {
            var app = CoreApp.Start();
            var email = await app.SignedInCustomerAsync("autoship-skip");
            var subscription = Subscribe(email);
            // The status changes under Gate, like any server-side change, so the skip request is
            // refused.
            lock (_backend.Server.State.Gate)
            {
                subscription.Status = SubscriptionStatusEnum.Canceled;
            }

            var skip = await app.ShowAsync<SubscriptionSkipViewModel, SorSubscription>(subscription);
            await CoreApp.WaitUntilAsync(() => skip.Title != null);
            await skip.ActionCommand.ExecuteAsync();

            // On refusal the screen stays open, one dialog starting with "Confirm" offers a retry,
            // and the status held by the backend is unchanged.
            Assert.Contains(skip, app.Presenter.Stack);
            Assert.Single(app.Dialogs.Shown.Where(d => d.StartsWith("Confirm")));
            Assert.Equal(SubscriptionStatusEnum.Canceled, Held(email, subscription.SubscriptionId).Status);
        }

        [Fact]
        public async Task The_detail_screen_pauses_its_subscription_through_the_pause_screen_and_shows_it_paused()
        {
            var app = CoreApp.Start();
            var email = await app.SignedInCustomerAsync("autoship-detail");
            var subscription = Subscribe(email);

            var detail = await app.ShowAsync<SubscriptionDetailViewModel, SorSubscription>(subscription);
            await CoreApp.WaitUntilAsync(() => detail.ListItems?.OfType<SubscriptionDetailCellViewModel>().Any() == true);
            var row = detail.ListItems.OfType<SubscriptionDetailCellViewModel>().Single();
            Assert.False(row.Paused);
            Assert.Equal(RalmevikConstantStrings.PauseSubscription, row.ActionTitle);
            // One option per product of the subscription.
            Assert.Equal(subscription.Products.Count, row.Options.Count);

            // Not awaited: the row command finishes only after the pause screen it opens has been
            // acted on.
            var tapped = row.ActionCommand.ExecuteAsync();
            var pause = await app.TopAsync<SubscriptionPauseViewModel>();
            await CoreApp.WaitUntilAsync(() => pause.Title != null);
            await pause.ActionCommand.ExecuteAsync();
            // Awaited only now, so the row refresh that follows the pause has finished before the
            // asserts.
            await tapped;

            // Once the pause screen closes, the detail screen is back on top, and its row shows
            // Paused with Reactivate as its action.
            Assert.Same(detail, app.Presenter.Top);
            var paused = detail.ListItems.OfType<SubscriptionDetailCellViewModel>().Single();
            Assert.True(paused.Paused);
            Assert.Equal(RalmevikConstantStrings.ReactivateSubscription, paused.ActionTitle);
        }

        [Fact]
        public async Task Closing_the_cancel_screen_without_cancelling_leaves_the_subscription_as_it_was()
        {
            var app = CoreApp.Start();
            var email = await app.SignedInCustomerAsync("autoship-detail-keep");
            var subscription = Subscribe(email);

            var detail = await app.ShowAsync<SubscriptionDetailViewModel, SorSubscription>(subscription);
            await CoreApp.WaitUntilAsync(() => detail.ListItems?.OfType<SubscriptionDetailCellViewModel>().Any() == true);
            var tapped = detail.ListItems.OfType<SubscriptionDetailCellViewModel>().Single().CancelCommand.ExecuteAsync();
            var cancel = await app.TopAsync<SubscriptionCancelViewModel>();
            await CoreApp.WaitUntilAsync(() => cancel.Title != null);
            // The screen's CancelCommand closes it without cancelling the subscription.
            await cancel.CancelCommand.ExecuteAsync();
            await tapped;

            Assert.Same(detail, app.Presenter.Top);
            var row = detail.ListItems.OfType<SubscriptionDetailCellViewModel>().Single();
            Assert.False(row.CancellationScheduled);
            // The row's own subscription must not have turned Canceled.
            Assert.NotEqual(SubscriptionStatusEnum.Canceled, row.SorSubscription.Status);
        }

        [Fact]
        public void The_iOS_detail_row_shows_the_start_date_while_delivery_runs()
        {
            CoreApp.Start();
            // Element 0 of the objects the nib instantiates is taken as the cell.
            var cell = (Ralmevik.iOS.Views.Cells.SubscriptionDetailTableViewCell)UIKit.UINib.FromName("SubscriptionDetailTableViewCell", null).Instantiate(null, null)[0];
            // Both dates are set; the test expects the start date to be the one shown.
            cell.DataContext = new SubscriptionDetailCellViewModel(new SorSubscription(), null, null, null, null) { StartDate = "1/2/2026", MembershipPausedDate = "3/4/2026" };
            // StartDateLabel is a non-public instance property, so it is read by reflection.
            var label = (UIKit.UILabel)cell.GetType().GetProperty("StartDateLabel", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(cell);
            Assert.False(label.Hidden);
            Assert.Equal("1/2/2026", label.Text);
        }
    }
}
