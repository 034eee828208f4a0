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
    /// Job 25 from the subscription detail screen: it shows the shop's subscription and its taps
    /// open the pause, reactivate, skip and cancel screens, against the backend stand-in.
    /// </summary>
    [Collection("Backend")]
    public class Checkout2JobTests
    {
        private readonly BackendFixture _backend;

        public Checkout2JobTests(BackendFixture backend)
        {
            _backend = backend;
        }

        private SorSubscription Subscribe(string email)
        {
            var state = _backend.Server.State;
            lock (state.Gate)
            {
                var record = state.FindByLogin(email);
                var subscription = ShopSubscriptions.Create(record, new SeedSubscription { ProductId = "1001", Quantity = 2, Interval = 1, IntervalUnit = "month" }, DateTime.UtcNow);
                record.Subscriptions.Add(subscription);
                return subscription;
            }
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
            Assert.Equal(subscription.Products.Count, row.Options.Count);

            var tapped = row.ActionCommand.ExecuteAsync();
            var pause = await app.TopAsync<SubscriptionPauseViewModel>();
            await CoreApp.WaitUntilAsync(() => pause.Title != null);
            await pause.ActionCommand.ExecuteAsync();
            await tapped;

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
            await cancel.CancelCommand.ExecuteAsync();
            await tapped;

            Assert.Same(detail, app.Presenter.Top);
            var row = detail.ListItems.OfType<SubscriptionDetailCellViewModel>().Single();
            Assert.False(row.CancellationScheduled);
            Assert.NotEqual(SubscriptionStatusEnum.Canceled, row.SorSubscription.Status);
        }
    }
}
