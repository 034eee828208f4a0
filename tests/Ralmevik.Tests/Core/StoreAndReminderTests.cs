/*
 * Two tests drive Core view models through the CoreApp harness. Each signs in a customer, opens
 * screens, runs their commands and polls with WaitUntilAsync until lists load, then asserts on
 * view model state, the session, and the customer as the Salesforce API returns it. The first test
 * sets and then removes My Store. The second saves a reminder, reopens it, handles time prompts
 * and a deep link, and signs out. Dialog answers and CoreStartTests.TestPlatformService are set
 * before the commands that read them; the "Backend" collection keeps these tests from running in
 * parallel with the others in it.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Commands;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.MyPool;
using Ralmevik.Core.ViewModels.StoreLocator;
using Xunit;

namespace Ralmevik.Tests.Core
{
    /// <summary>
    /// Maintenance reminders kept on the device, and finding a store and making it
    /// my store.
    /// </summary>
    [Collection("Backend")]
    public class StoreAndReminderTests
    {
        [Fact]
        public async Task Searching_a_zip_lists_nearby_stores_and_my_store_is_saved_on_the_customer()
        {
            var app = CoreApp.Start();
            // Signs in a fresh customer; later server reads go through this session's CustomerId.
            await app.SignedInCustomerAsync("mystore");

            var locator = await app.ShowAsync<StoreLocatorTabViewModel>();
            await locator.FindStoresCommand.ExecuteAsync("85013");
            // ListItems can be null until loading ends, hence the ?. and == true; IsBusy is
            // checked so the list is not read half-filled.
            await CoreApp.WaitUntilAsync(() => locator.ListItems?.OfType<StoreCellViewModel>().Any() == true && !locator.IsBusy);
            // The first cell is taken as the nearest, so this relies on the list's order.
            var nearest = locator.ListItems.OfType<StoreCellViewModel>().First();
            Assert.Equal("S101", nearest.Store.Id);
            // The label's number is miles, as it says.
            var here = locator.CurrentLocation;
            // The expected label is recomputed with the same helper from the locator's own
            // location, formatted with one decimal; a distance of 3.456 miles gives "3.5 mi.".
            Assert.Equal(GeolocationHelpers.Distance(here.Latitude, here.Longitude, nearest.Latitude, nearest.Longitude, GeolocationHelpers.Unit.Miles).ToString("F1") + " mi.", nearest.DistanceInMiles);

            await nearest.OnCellSelected();
            var detail = await app.TopAsync<StoreDetailViewModel>();
            await CoreApp.WaitUntilAsync(() => detail.ListItems?.OfType<StoreLocationCellViewModel>().Any() == true);
            var location = detail.ListItems.OfType<StoreLocationCellViewModel>().Single();
            // Precondition: the store is not yet My Store, so the command's effect can show.
            Assert.False(location.IsMyStore);
            // The cast makes the command awaitable, so the asserts below run only after the store
            // is saved.
            await ((IMvxAsyncCommand)location.SetStoreCommand).ExecuteAsync();

            Assert.Equal("S101", app.Session.Session.Customer.CDefaultPickupStore);
            // Fetching the customer again checks that the store was saved on the server, not only
            // in the session copy.
            var customer = await app.Resolve<Ralmevik.SAL.Salesforce.ISalesforceApi>().CustomerClient.GetCustomerAsync(app.Session.Session.CustomerId);
            Assert.Equal("S101", customer.CDefaultPickupStore);

            // Remove My Store clears it on the customer.
            app.Dialogs.Confirm = message => true;
            var account = await app.ShowAsync<ManageMyAccountViewModel>();
            await CoreApp.WaitUntilAsync(() => account.ListItems?.OfType<TextRightArrowCellViewModel>().Any() == true && !account.IsBusy);
            // The account's store card is a store cell with the store's address lines.
            Assert.Equal(nearest.AddressLine2, account.ListItems.OfType<StoreDetailHeaderCellViewModel>().Single().AddressLine2);
            // Picks the row by its text; Single throws unless exactly one row carries the Remove
            // My Store string.
            await account.ListItems.OfType<TextRightArrowCellViewModel>().Single(c => c.ItemText == Ralmevik.Core.Tools.Strings.Remove_My_Store).OnCellSelected();
            customer = await app.Resolve<Ralmevik.SAL.Salesforce.ISalesforceApi>().CustomerClient.GetCustomerAsync(app.Session.Session.CustomerId);
            // The second argument shows any leftover store id if the assert fails.
            Assert.True(string.IsNullOrEmpty(customer.CDefaultPickupStore), customer.CDefaultPickupStore);
        }

        [Fact]
        public async Task An_enabled_reminder_is_scheduled_and_shows_enabled_next_time()
        {
            var app = CoreApp.Start();
            var email = await app.SignedInCustomerAsync("reminders");
            // Static state: with notifications authorised, scheduling reaches the platform
            // service's Pending list, which is checked at sign-out.
            CoreStartTests.TestPlatformService.NotificationStatus = NotificationStatus.Authorized;

            var reminders = await app.ShowAsync<MaintenanceRemindersViewModel>();
            await CoreApp.WaitUntilAsync(() => reminders.ListItems?.OfType<ReminderNotificationSettingsCellViewModel>().Any() == true && !reminders.IsBusy);
            var first = reminders.ListItems.OfType<ReminderNotificationSettingsCellViewModel>().First();
            var type = first.ReminderType;
            first.Enabled = true;
            // Chooses the button labelled "Every 2 Weeks"; Single throws if that label is missing
            // or repeated.
            app.Dialogs.ActionChoice = buttons => buttons.Single(b => b == "Every 2 Weeks");
            await reminders.OnFrequencySelectedCommand.ExecuteAsync(first);
            await reminders.SubmitCommand.ExecuteAsync();
            // A successful submit closes the reminders screen.
            Assert.DoesNotContain(reminders, app.Presenter.Stack);

            var again = await app.ShowAsync<MaintenanceRemindersViewModel>();
            await CoreApp.WaitUntilAsync(() => again.ListItems?.OfType<ReminderNotificationSettingsCellViewModel>().Any() == true && !again.IsBusy);
            // Matches by ReminderType rather than by position, so a different order on reopening
            // does not break the check.
            var kept = again.ListItems.OfType<ReminderNotificationSettingsCellViewModel>().Single(c => c.ReminderType == type);
            Assert.True(kept.Enabled);
            Assert.Equal(Ralmevik.Core.Tools.Enums.ReminderFrequency.Every2Weeks, kept.Frequency);

            // A time picked and then cancelled is not applied; one confirmed is.
            var time = kept.TimeOfDay;
            // The false flag marks the prompt as cancelled, so the time two hours later must be
            // ignored.
            app.Dialogs.TimeAnswer = new Acr.UserDialogs.TimePromptResult(false, time.Add(TimeSpan.FromHours(2)));
            await again.OnTimeSelectedCommand.ExecuteAsync(kept);
            Assert.Equal(time, kept.TimeOfDay);
            Assert.False(kept.TimeChanged);
            app.Dialogs.TimeAnswer = new Acr.UserDialogs.TimePromptResult(true, time.Add(TimeSpan.FromHours(2)));
            await again.OnTimeSelectedCommand.ExecuteAsync(kept);
            Assert.True(kept.TimeChanged);

            // A water-test reminder opens the app on lesl://testwater: a customer without a pool
            // profile starts by creating one.
            var main = await app.ShowAsync<Ralmevik.Core.ViewModels.MainViewModel>();
            // The deep link is read from static Settings, so it must be set before the command
            // runs.
            Settings.DeepLinkUrl = Ralmevik.Core.Tools.Constants.NavigationUrls.TEST_WATER;
            await main.OpenDeepLinkCommand.ExecuteAsync();
            await app.TopAsync<Ralmevik.Core.ViewModels.WaterTesting.SpinLiteCreatePoolProfileViewModel>();

            // Signing out takes the customer's reminders off the device.
            var pending = CoreStartTests.TestPlatformService.Pending;
            Assert.Contains(pending.Values, r => r.UserId == email);
            await app.Resolve<IAuthenticationService>().LogoutAsync();
            // Removal may finish after LogoutAsync returns, so it is polled for.
            await CoreApp.WaitUntilAsync(() => !pending.Values.Any(r => r.UserId == email));
            Assert.DoesNotContain(pending.Values, r => r.UserId == email);
        }
    }
}
