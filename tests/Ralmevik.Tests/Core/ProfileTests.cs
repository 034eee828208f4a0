/*
 * Exercises a signed-in customer's account screens against the backend. Each test starts a fresh
 * app, signs in a customer with its own tag, makes a change through the view models and reads it
 * back. The read-back either reopens the screen or calls the service or API directly. The Entry
 * helper finds form rows by their localized title, so the tests don't depend on row order. Lists
 * load after ShowAsync returns, so the tests poll ListItems and IsBusy. Dialogs go through
 * app.Dialogs, which logs each one shown and answers confirmations through its Confirm callback.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Tools;
using Ralmevik.Core.ViewModels;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.Core.ViewModels.Cells;
using Xunit;

namespace Ralmevik.Tests.Core
{
    /// <summary>
    /// For a signed-in customer: profile, address book, saved cards, notification
    /// settings, each read back from the servers after the change.
    /// </summary>
    [Collection("Backend")]
    public class ProfileTests
    {
        /// <summary>
        /// The title match ignores case. First throws when no row has that title, so a changed
        /// string fails at the lookup rather than at a later assert.
        /// </summary>
        private static EntryCellViewModel Entry(BaseListViewModel screen, string title)
            => screen.ListItems.OfType<EntryCellViewModel>().First(e => string.Equals(e.Title, title, StringComparison.OrdinalIgnoreCase));

        [Fact]
        public async Task Editing_the_profile_saves_it_on_the_servers()
        {
            var app = CoreApp.Start();
            // The email returned is compared with the profile form's email row below.
            var email = await app.SignedInCustomerAsync("profile");

            var profile = await app.ShowAsync<EditProfileViewModel>();
            // The stored first name is checked before the edit, so the read-back below shows a
            // real change.
            Assert.Equal("Pat", Entry(profile, Strings.First_Name).Value);
            Assert.Equal(email, Entry(profile, Strings.Email).Value);
            Entry(profile, Strings.First_Name).Value = "Morgan";
            Entry(profile, Strings.Phone_Number).Value = "555-010-2030";
            await profile.SaveButtonCommand.ExecuteAsync();

            // Saving closes the screen and logs a success toast. The exact entry has nothing after
            // the separator, so the toast's message part is empty.
            Assert.DoesNotContain(profile, app.Presenter.Stack);
            Assert.Contains("Toast: " + Strings.Success + " | ", app.Dialogs.Shown);
            var again = await app.ShowAsync<EditProfileViewModel>();
            Assert.Equal("Morgan", Entry(again, Strings.First_Name).Value);
            Assert.Equal("555-010-2030", Entry(again, Strings.Phone_Number).Value);
            // The customer is read through the Salesforce client rather than a screen, which
            // confirms the name on the server side.
            var customer = await app.Resolve<Ralmevik.SAL.Salesforce.ISalesforceApi>().CustomerClient.GetCustomerAsync(app.Session.Session.CustomerId);
            Assert.Equal("Morgan", customer.FirstName);
        }

        [Fact]
        public async Task An_address_added_in_the_address_book_is_listed_and_can_be_deleted()
        {
            var app = CoreApp.Start();
            await app.SignedInCustomerAsync("addresses");

            var book = await app.ShowAsync<AddressListViewModel>();
            // The no-data cell counts as an item, so IsBusy is also checked to be sure loading has
            // finished.
            await CoreApp.WaitUntilAsync(() => book.ListItems?.Count > 0 && !book.IsBusy);
            Assert.False(book.AnchorViewVisible);
            // An empty book holds only its no-data cell and hides the anchor view. The anchor
            // command still runs below because the test calls it directly.
            Assert.Same(book.NoDataCellViewModel, book.ListItems.Single());

            await book.AnchorButtonCommand.ExecuteAsync();
            var form = await app.TopAsync<AddOrEditAddressViewModel>();
            Entry(form, Strings.AddressTitle).Value = "Home";
            Entry(form, Strings.First_Name).Value = "Pat";
            Entry(form, Strings.Last_Name).Value = "Swimmer";
            Entry(form, Strings.Phone_Number).Value = "555-010-2030";
            Entry(form, Strings.Street_Address).Value = "12 Lagoon Way";
            Entry(form, Strings.City).Value = "Phoenix";
            Entry(form, Strings.State).Value = "AZ";
            Entry(form, Strings.Zipcode).Value = "85001";
            await form.SaveCommand.ExecuteAsync();

            // After the save the form closes and the book is back on top.
            Assert.Same(book, app.Presenter.Top);
            await CoreApp.WaitUntilAsync(() => book.ListItems.OfType<AddressCellViewModel>().Any() && !book.IsBusy);
            var cell = book.ListItems.OfType<AddressCellViewModel>().Single();
            Assert.Equal("12 Lagoon Way", cell.Address1);
            // The only address in the book is marked preferred.
            Assert.True(cell.Preferred);
            Assert.True(book.AnchorViewVisible);

            // The customer's other address: a rename to its title is refused, and Delete then
            // removes the address opened.
            await app.Resolve<Ralmevik.Core.Interfaces.ICustomerService>().CreateAddressAsync(new Ralmevik.DTO.Salesforce.CustomerAddress { AddressId = "Work", FirstName = "Pat", LastName = "Swimmer", Address1 = "1 Office Park", City = "Tempe", StateCode = "AZ", PostalCode = "85281" });
            // The list waits for the edit screen's result.
            var editing = cell.EditAddressCommand.ExecuteAsync();
            // The edit command is not awaited because it completes only when the edit screen
            // returns. The test keeps its task and reaches the screen through TopAsync.
            var edit = await app.TopAsync<AddOrEditAddressViewModel>();
            // An existing address opens with delete allowed and its saved values filled in.
            Assert.True(edit.CanDeleteAddress);
            Assert.Equal("Phoenix", Entry(edit, Strings.City).Value);
            Entry(edit, Strings.AddressTitle).Value = "Work";
            await edit.SaveCommand.ExecuteAsync();
            // The title Work is already used by the address created through the service above. The
            // save is refused and the edit screen stays on top.
            Assert.Same(edit, app.Presenter.Top);
            // Confirm answers yes only to the delete prompt, so any other confirmation would be
            // declined.
            app.Dialogs.Confirm = message => message == Strings.Are_you_sure_you_want_to_delete_this_address_;
            await edit.DeleteCommand.ExecuteAsync();
            // The 5000 ms delay bounds the wait. If the edit command never finished, the assert
            // below fails instead of hanging the test.
            await Task.WhenAny(editing, Task.Delay(5000));
            Assert.True(editing.IsCompleted);

            Assert.Same(book, app.Presenter.Top);
            // Only the Work address should be left, so the test waits for exactly one cell with
            // its street.
            await CoreApp.WaitUntilAsync(() => book.ListItems.OfType<AddressCellViewModel>().Count() == 1 && !book.IsBusy);
            Assert.Equal("1 Office Park", book.ListItems.OfType<AddressCellViewModel>().Single().Address1);
        }

        [Fact]
        public async Task An_address_book_of_eleven_lists_the_eleventh_on_scrolling()
        {
            var app = CoreApp.Start();
            await app.SignedInCustomerAsync("addresses-11");
            var customers = app.Resolve<Ralmevik.Core.Interfaces.ICustomerService>();
            // Eleven addresses are created through the service, one more than the 10 the book
            // shows at first.
            for (var i = 1; i <= 11; i++)
                await customers.CreateAddressAsync(new Ralmevik.DTO.Salesforce.CustomerAddress { AddressId = "Home " + i, FirstName = "Pat", LastName = "Swimmer", Address1 = i + " Lagoon Way", City = "Phoenix", StateCode = "AZ", PostalCode = "85001" });

            var book = await app.ShowAsync<AddressListViewModel>();
            await CoreApp.WaitUntilAsync(() => book.ListItems?.Count > 0 && !book.IsBusy);
            Assert.Equal(10, book.ListItems.OfType<AddressCellViewModel>().Count());
            // The cast exposes LoadMoreAsync, which runs when the list is scrolled. Calling it
            // directly fetches the next page.
            await ((Ralmevik.Core.Tools.Helpers.PaginatedObservableCollection<Ralmevik.DTO.Salesforce.CustomerAddress>)book.ListItems).LoadMoreAsync();

            // Both sides use the same ordinal string sort, so the order of the list doesn't
            // matter. For example, "10 Lagoon Way" sorts before "2 Lagoon Way" on both sides.
            Assert.Equal(Enumerable.Range(1, 11).Select(i => i + " Lagoon Way").OrderBy(a => a),
                book.ListItems.OfType<AddressCellViewModel>().Select(c => c.Address1).OrderBy(a => a));
        }

        [Fact]
        public async Task A_saved_card_is_listed_masked_and_deleting_it_empties_the_list()
        {
            var app = CoreApp.Start();
            await app.SignedInCustomerAsync("cards");

            var cards = await app.ShowAsync<PaymentMethodsViewModel>();
            await CoreApp.WaitUntilAsync(() => cards.ListItems?.Count > 0 && !cards.IsBusy);
            // With no saved cards, the anchor view is hidden.
            Assert.False(cards.AnchorViewVisible);

            await cards.AnchorButtonCommand.ExecuteAsync();
            var add = await app.TopAsync<AddPaymentMethodViewModel>();
            var number = add.ListItems.OfType<EntryCardCellViewModel>().Single();
            number.Value = "4111111111111111";
            // TextChanged is called after setting Value, as typing into the view would do.
            number.TextChanged();
            var expiry = add.ListItems.OfType<EntryDatePickerCellViewModel>().Single();
            // An expiry two years ahead keeps the card unexpired whenever the test runs.
            expiry.SelectedDate = new DateTime(DateTime.Today.Year + 2, 5, 1);
            add.ListItems.OfType<EntryCellViewModel>().Single(e => string.Equals(e.Title, Strings.NameOnCard, StringComparison.OrdinalIgnoreCase)).Value = "Pat Swimmer";
            await add.AnchorButtonCommand.ExecuteAsync();

            // Saving closes the add screen and returns to the card list.
            Assert.Same(cards, app.Presenter.Top);
            await CoreApp.WaitUntilAsync(() => cards.ListItems.OfType<PaymentMethodCellViewModel>().Any() && !cards.IsBusy);
            var card = cards.ListItems.OfType<PaymentMethodCellViewModel>().Single();
            Assert.True(cards.AnchorViewVisible);
            Assert.EndsWith("1111", card.PaymentInstrument.PaymentCard.MaskedNumber);
            // The listed number keeps only the last four digits and never contains the full
            // number.
            Assert.DoesNotContain("4111111111111111", card.PaymentInstrument.PaymentCard.MaskedNumber);

            // Confirm answers yes only to the payment-method delete prompt.
            app.Dialogs.Confirm = message => message == Strings.Are_you_sure_you_want_to_delete_this_payment_method_;
            await card.DeleteButtonCommand.ExecuteAsync();
            await CoreApp.WaitUntilAsync(() => !cards.ListItems.OfType<PaymentMethodCellViewModel>().Any() && !cards.IsBusy);
            Assert.False(cards.AnchorViewVisible);
            // Once the last card is removed, an empty-state cell replaces the list and the anchor
            // view hides again.
            Assert.IsType<EmptyStateCellViewModel>(cards.ListItems.Single());
        }

        [Fact]
        public async Task A_notification_switch_turned_off_stays_off_on_the_servers()
        {
            var app = CoreApp.Start();
            await app.SignedInCustomerAsync("notify");
            // The static platform stub is set to report notifications authorized before the screen
            // opens, so the screen lists its toggles.
            CoreStartTests.TestPlatformService.NotificationStatus = Ralmevik.Core.Interfaces.NotificationStatus.Authorized;

            var settings = await app.ShowAsync<NotificationSettingsViewModel>();
            await CoreApp.WaitUntilAsync(() => settings.ListItems?.OfType<NotificationToggleCellViewModel>().Any() == true && !settings.IsBusy);
            var promotions = settings.ListItems.OfType<NotificationToggleCellViewModel>().Single(c => c.Title == Strings.Promotions);
            // The test flips whatever state the server holds, so it passes whatever an earlier run
            // left behind.
            var wasOn = promotions.Enabled;
            promotions.Enabled = !wasOn;
            // Enabled is set first and then ToggleCommand runs, which sends the new value.
            promotions.ToggleCommand.Execute();
            await CoreApp.WaitUntilAsync(() => !settings.IsBusy);
            // Closing the screen and opening a new one makes the settings load from the server
            // again.
            await app.Navigation.Close(settings);

            var again = await app.ShowAsync<NotificationSettingsViewModel>();
            await CoreApp.WaitUntilAsync(() => again.ListItems?.OfType<NotificationToggleCellViewModel>().Any() == true && !again.IsBusy);
            Assert.Equal(!wasOn, again.ListItems.OfType<NotificationToggleCellViewModel>().Single(c => c.Title == Strings.Promotions).Enabled);
        }

        [Fact]
        public async Task Notifications_turned_off_on_the_device_show_the_disabled_notice()
        {
            var app = CoreApp.Start();
            await app.SignedInCustomerAsync("notify-off");

            var settings = await app.ShowAsync<NotificationSettingsViewModel>();
            await CoreApp.WaitUntilAsync(() => settings.ListItems?.Count > 0);
            // With device notifications not authorized, the list holds only the disabled notice
            // and the image header is hidden.
            Assert.IsType<NotificationDisabledCellViewModel>(settings.ListItems.Single());
            Assert.True(settings.HideImageHeader);
        }
    }
}
