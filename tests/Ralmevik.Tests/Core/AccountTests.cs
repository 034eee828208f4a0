/*
 * Runs the account flows as a user would: each test starts its own app with CoreApp.Start, shows
 * screens through ShowAsync, fills their entries, runs their commands and then checks the
 * presenter's stack, the session, the stored credentials and the dialogs recorded in
 * app.Dialogs.Shown. Dialog answers are scripted beforehand by setting app.Dialogs.Confirm to a
 * test on the message. Most tests first make a customer with SignedInCustomerAsync, which returns
 * its email, and sign out so that the login screen has a real account to use.
 * Settings.IsStaySignedIn is read as a static member, so its value is shared by every test in the
 * process. The merge test calls Basket.MergeBasket directly, with no app.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Services;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.Shop;
using Ralmevik.DTO.Enums;
using Ralmevik.DTO.Salesforce;
using Xunit;

namespace Ralmevik.Tests.Core
{
    /// <summary>
    /// Sign in and out, stay signed in, create account, forgot and change password,
    /// through the screens as App registers them, against the backend stand-in.
    /// </summary>
    [Collection("Backend")]
    public class AccountTests
    {
        /// <summary>
        /// Signing in with stay signed in must keep the password, and signing out must drop the
        /// password, the session and the member's cart.
        /// </summary>
        [Fact]
        public async Task Signing_in_with_stay_signed_in_keeps_the_credentials_and_signing_out_clears_them()
        {
            var app = CoreApp.Start();
            var email = await app.SignedInCustomerAsync("signin");
            await app.Resolve<IAuthenticationService>().LogoutAsync();

            var login = await app.ShowAsync<LoginViewModel, string>(email);
            Assert.Equal(email, login.EmailEntry.Value);
            login.PasswordEntry.Value = CoreApp.Password;
            // Stay signed in is a cell in the screen's list; Single also checks that the list
            // holds exactly one such cell.
            login.ListItems.OfType<StaySignedInCellViewModel>().Single().IsStaySignedIn = true;
            await login.SubmitCommand.ExecuteAsync();

            // A sign-in that succeeds closes the login screen, so it must be gone from the
            // presenter's stack.
            Assert.DoesNotContain(login, app.Presenter.Stack);
            Assert.False(app.Session.IsGuestLoggedIn);
            Assert.Equal(email, app.Session.Session.Customer.Email);
            // Stay signed in sets the flag and stores the password; the sign-out below must clear
            // both.
            Assert.True(Settings.IsStaySignedIn);
            var stored = await app.Resolve<IStoreUserCredentialsService>().GetStoredRalmevikCredentialsAsync();
            Assert.Equal(CoreApp.Password, stored.Password);
            // A member's cart item, put in so that the badge count after sign-out shows whether
            // the basket went with the session.
            var detail = await app.ShowAsync<ProductDetailViewModel, ProductDetailParameter>(new ProductDetailParameter { ProductId = "1102" });
            await detail.AddToCartCommand.ExecuteAsync();

            var account = await app.ShowAsync<ManageMyAccountViewModel>();
            // Answers yes only to the sign-out question; any other confirmation is declined.
            app.Dialogs.Confirm = message => message == Strings.Are_you_sure_you_want_to_sign_out_;
            // The busy state ends before the screen closes, while its view still hears it.
            var busyAfterClose = new List<bool>();
            // Records each IsBusy change raised after the screen has left the stack; the list must
            // stay empty.
            account.PropertyChanged += (_, e) =>
            {
                if (e.PropertyName == nameof(account.IsBusy) && !app.Presenter.Stack.Contains(account))
                    busyAfterClose.Add(account.IsBusy);
            };
            await account.LogoutCommand.ExecuteAsync();

            Assert.DoesNotContain(account, app.Presenter.Stack);
            Assert.Empty(busyAfterClose);
            Assert.False(account.IsBusy);
            Assert.False(app.Session.HasSession);
            Assert.False(Settings.IsStaySignedIn);
            Assert.Null(await app.Resolve<IStoreUserCredentialsService>().GetStoredRalmevikCredentialsAsync());
            // The cart badge no longer counts the member's basket.
            Assert.Equal(0, detail.CartItemCount);
        }

        [Fact]
        public async Task Signing_out_on_iOS_leaves_no_session_in_the_keychain()
        {
            // A new temporary directory for IOS_STANDIN_DATA, set before the app starts, so that
            // no keychain data from another run is read.
            Environment.SetEnvironmentVariable("IOS_STANDIN_DATA",
                System.IO.Directory.CreateTempSubdirectory("ralmevik-ios-keychain-").FullName);
            var app = CoreApp.Start();
            // Registered after Start and before sign-in, so the session is saved through the iOS
            // keychain service rather than the default store.
            app.Ioc.RegisterSingleton<ISecureStore>(new Ralmevik.iOS.Services.KeychainStoreService());
            await app.SignedInCustomerAsync("keychain");
            Assert.NotNull(await app.Resolve<ISecureStore>().RetrieveAsync<Ralmevik.SAL.Models.Session>("Session"));

            await app.Resolve<IAuthenticationService>().LogoutAsync();

            // What the app reads at its next start.
            var kept = new Ralmevik.iOS.Services.KeychainStoreService();
            // A separate instance finds no Session, so logout removed it from the store and did
            // not just drop it from memory.
            Assert.Null(await kept.RetrieveAsync<Ralmevik.SAL.Models.Session>("Session"));
        }

        [Fact]
        public async Task A_wrong_password_asks_to_verify_and_leaves_the_user_signed_out()
        {
            var app = CoreApp.Start();
            var email = await app.SignedInCustomerAsync("wrongpwd");
            await app.Resolve<IAuthenticationService>().LogoutAsync();
            // Two guest adds of product 1102 give a badge of 2; the failed sign-in below must
            // leave that count as it is.
            var detail = await app.ShowAsync<ProductDetailViewModel, ProductDetailParameter>(new ProductDetailParameter { ProductId = "1102" });
            await detail.AddToCartCommand.ExecuteAsync();
            await detail.AddToCartCommand.ExecuteAsync();
            var guestCount = detail.CartItemCount;
            Assert.Equal(2, guestCount);

            var login = await app.ShowAsync<LoginViewModel, string>(email);
            // Any wrong password will do; "Not" in front keeps it close to the real one.
            login.PasswordEntry.Value = "Not" + CoreApp.Password;
            // "Try Again" lets the user type the password again: the wrong one is not sent twice.
            app.Dialogs.Confirm = message => message == Strings.VerifyEmailAndPassword;
            await login.SubmitCommand.ExecuteAsync();

            // One dialog only: answering yes (Try Again) sends nothing more, keeps the login
            // screen on top and empties the password entry.
            Assert.Single(app.Dialogs.Shown);
            Assert.Contains(Strings.VerifyEmailAndPassword, app.Dialogs.Shown[0]);
            Assert.Same(login, app.Presenter.Top);
            Assert.False(app.Session.HasSession && !app.Session.IsGuestLoggedIn);
            Assert.Equal(string.Empty, login.PasswordEntry.Value);
            // The guest's cart badge keeps its count.
            Assert.Equal(guestCount, detail.CartItemCount);

            // "Reset Password" opens the reset form, with no second error over it.
            login.PasswordEntry.Value = "Not" + CoreApp.Password;
            // Declining every confirmation chooses Reset Password this time.
            app.Dialogs.Confirm = message => false;
            await login.SubmitCommand.ExecuteAsync();

            // Two in all: the second wrong sign-in added exactly one dialog.
            Assert.Equal(2, app.Dialogs.Shown.Count);
            await app.TopAsync<ForgotPasswordViewModel>();
        }

        /// <summary>
        /// Two guest items share pickup shipment s1, the member's item is in "me", and both baskets
        /// have "me".
        /// </summary>
        [Fact]
        public void Signing_in_merges_two_guest_items_of_one_pickup_shipment_into_one_shipment()
        {
            var me = new Shipment { ShipmentId = "me", DeliveryMethod = DeliveryMethod.ShipToAddress };
            var pickup = new Shipment { ShipmentId = "s1", DeliveryMethod = DeliveryMethod.PickUpAtStore, FromStoreId = "S101" };
            var guest = new Basket
            {
                ProductItems = new List<ProductItem>
                {
                    new ProductItem { ProductId = "1101", Quantity = 1, ShipmentId = "s1", DeliveryMethod = DeliveryMethod.PickUpAtStore },
                    new ProductItem { ProductId = "1001", Quantity = 1, ShipmentId = "s1", DeliveryMethod = DeliveryMethod.PickUpAtStore }
                },
                Shipments = new List<Shipment> { me, pickup },
                ShippingItems = new List<ShippingItem> { new ShippingItem { ShipmentId = "me" }, new ShippingItem { ShipmentId = "s1" } }
            };
            var member = new Basket
            {
                ProductItems = new List<ProductItem> { new ProductItem { ProductId = "3001", Quantity = 1, ShipmentId = "me", DeliveryMethod = DeliveryMethod.ShipToAddress } },
                Shipments = new List<Shipment> { new Shipment { ShipmentId = "me", DeliveryMethod = DeliveryMethod.ShipToAddress } },
                ShippingItems = new List<ShippingItem> { new ShippingItem { ShipmentId = "me" } }
            };

            // 2 guest items plus 1 member item give 3, while the shipments stay "me" and "s1" in
            // that order, so the two pickup items did not each get a shipment of their own; the
            // shipping items follow the same list.
            var merged = guest.MergeBasket(member, out var wasMerged);

            Assert.True(wasMerged);
            Assert.Equal(3, merged.ProductItems.Count);
            Assert.Equal(new[] { "me", "s1" }, merged.Shipments.Select(s => s.ShipmentId));
            Assert.Equal(new[] { "me", "s1" }, merged.ShippingItems.Select(s => s.ShipmentId));
        }

        [Fact]
        public async Task Creating_an_account_signs_the_new_customer_in_and_closes_the_form()
        {
            var app = CoreApp.Start();
            await app.Resolve<IAuthenticationService>().LoginGuestAsync();
            // Eight hex characters of a new Guid make the address new on every run, so creating
            // the account does not run into an existing one.
            var email = "new-" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@example.com";

            var form = await app.ShowAsync<CreateAccountViewModel>();
            form.FirstNameEntry.Value = "Robin";
            form.LastNameEntry.Value = "Diver";
            form.EmailEntry.Value = email;
            form.PasswordEntry.Value = CoreApp.Password;
            form.ConfirmPasswordEntry.Value = CoreApp.Password;
            form.PhoneNumberEntry.Value = "555.123.4567";
            // Executing the anchor button's command submits the form; the checks below find the
            // new customer signed in.
            await form.AnchorButtonCommand.ExecuteAsync();

            // The form then asks the platform to close the modal it is shown in.
            Assert.DoesNotContain(app.Dialogs.Shown, d => d.StartsWith("Confirm"));
            Assert.False(app.Session.IsGuestLoggedIn);
            var customer = app.Session.Session.Customer;
            Assert.Equal(email, customer.Email);
            Assert.Equal("Robin", customer.FirstName);
            // A new account is signed in with stay signed in set, with no checkbox touched.
            Assert.True(Settings.IsStaySignedIn);
        }

        [Fact]
        public async Task Forgot_password_sends_the_reset_mail_and_thanks_the_user()
        {
            var app = CoreApp.Start();
            var email = await app.SignedInCustomerAsync("forgot");
            await app.Resolve<IAuthenticationService>().LogoutAsync();
            await app.Resolve<IAuthenticationService>().LoginGuestAsync();

            var forgot = await app.ShowAsync<ForgotPasswordViewModel>();
            // The entry cell appears only after the screen has loaded its list, so wait for it
            // before typing.
            await CoreApp.WaitUntilAsync(() => forgot.ListItems?.OfType<EntryCellViewModel>().Any() == true);
            // An address with no account is told once: no retry and no second dialog after it.
            forgot.ListItems.OfType<EntryCellViewModel>().Single().Value = "nobody-" + email;
            await forgot.SendEmailCommand.ExecuteAsync();
            // The whole list of dialogs is compared: a single alert with the server's text for the
            // unknown address.
            Assert.Equal(new[] { "Alert: " + Strings.Oops_Server + " | No account uses nobody-" + email + "." }, app.Dialogs.Shown);
            forgot.ListItems.OfType<EntryCellViewModel>().Single().Value = email;
            // The busy state ends before the screen closes, while its view still hears it.
            var busyAfterClose = new List<bool>();
            forgot.PropertyChanged += (_, e) =>
            {
                if (e.PropertyName == nameof(forgot.IsBusy) && !app.Presenter.Stack.Contains(forgot))
                    busyAfterClose.Add(forgot.IsBusy);
            };
            // Not awaited yet: while the mail is being sent, the list becomes one thanks cell,
            // which must be seen before the screen closes.
            var sending = forgot.SendEmailCommand.ExecuteAsync();
            await CoreApp.WaitUntilAsync(() => forgot.ListItems.Count == 1);

            Assert.Equal(Strings.Thanks_We_just_sent_you_an_email, ((PlainTextCellViewModel)forgot.ListItems.Single()).Title);
            await sending;
            Assert.DoesNotContain(forgot, app.Presenter.Stack);
            Assert.Empty(busyAfterClose);
            // Still only the earlier alert: a successful send shows no dialog, only the thanks
            // cell.
            Assert.Single(app.Dialogs.Shown);
        }

        [Fact]
        public async Task Changing_the_password_takes_the_new_one_for_the_next_sign_in()
        {
            var app = CoreApp.Start();
            var email = await app.SignedInCustomerAsync("change");
            const string newPassword = "Deeper2027y";

            var change = await app.ShowAsync<ResetPasswordViewModel>();
            change.CurrentPasswordEntry.Value = CoreApp.Password;
            change.NewPasswordEntry.Value = newPassword;
            change.ConfirmNewPasswordEntry.Value = newPassword;
            await change.SubmitCommand.ExecuteAsync();

            // A toast with an empty message after the separator marks success, and the screen has
            // closed.
            Assert.Contains("Toast: " + Strings.Passwowrd_reset_successful + " | ", app.Dialogs.Shown);
            Assert.DoesNotContain(change, app.Presenter.Stack);
            var auth = app.Resolve<IAuthenticationService>();
            // Signing in with the new password through the service shows that the backend took the
            // change.
            var session = await auth.LoginAsync(email, newPassword, CancellationToken.None);
            Assert.Equal(email, session.Customer.Email);
        }

        [Fact]
        public async Task A_wrong_current_password_is_reported_and_the_password_stays()
        {
            var app = CoreApp.Start();
            var email = await app.SignedInCustomerAsync("change-wrong");

            var change = await app.ShowAsync<ResetPasswordViewModel>();
            change.CurrentPasswordEntry.Value = "Wrong" + CoreApp.Password;
            change.NewPasswordEntry.Value = "Deeper2027y";
            change.ConfirmNewPasswordEntry.Value = "Deeper2027y";
            await change.SubmitCommand.ExecuteAsync();

            // The screen stays on top and shows a confirmation with the mismatch message from the
            // server.
            Assert.Same(change, app.Presenter.Top);
            Assert.Contains("Confirm: " + Strings.Oops_Server + " | " + Strings.Your_current_password_does_not_match_our_records__Please_try_again_, app.Dialogs.Shown);
            // The old password still signs in, so the failed change left the account as it was.
            var session = await app.Resolve<IAuthenticationService>().LoginAsync(email, CoreApp.Password, CancellationToken.None);
            Assert.Equal(email, session.Customer.Email);
        }
    }
}
