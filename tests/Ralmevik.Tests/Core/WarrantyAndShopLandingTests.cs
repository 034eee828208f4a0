/*
 * Tests the warranty sign-in page and the shop landing page. The sign-in tests first create a
 * customer account and sign it out, so the page starts with no session for a known email. A
 * correct password leads to the trade program and removes the page from the stack, while a wrong
 * one keeps the page and sets the password entry's error message. The landing test signs in as a
 * guest and checks that the new products section stays empty until it is expanded.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.Shop;
using Xunit;

namespace Ralmevik.Tests.Core
{
    /// <summary>
    /// The warranty sign-in: a customer without orders goes on to the trade program and the
    /// sign-in page leaves the stack; a wrong password keeps the page with the message. The shop
    /// landing page lists its sections, and its new products load when the section opens.
    /// </summary>
    [Collection("Backend")]
    public class WarrantyAndShopLandingTests
    {
        /// <summary>
        /// Signs a customer in and straight out again, so the account exists but no session is
        /// active when the page opens.
        /// </summary>
        static async Task<(CoreApp app, string email)> SignedOutCustomerAsync()
        {
            var app = CoreApp.Start();
            var email = await app.SignedInCustomerAsync("warranty");
            await app.Resolve<IAuthenticationService>().LogoutAsync();
            return (app, email);
        }

        [Fact]
        public async Task A_customer_without_orders_signs_in_to_the_trade_program()
        {
            var (app, email) = await SignedOutCustomerAsync();
            var page = await app.ShowAsync<WarrantyLoginViewModel>();

            page.EmailEntry.Value = email;
            // CoreApp.Password is the password the helper sign-in gives the customer.
            page.PasswordEntry.Value = CoreApp.Password;
            await page.SubmitCommand.ExecuteAsync();

            await app.TopAsync<TradeProgramViewModel>();
            Assert.True(app.Session.HasSession);
            // The page may leave the stack after navigation completes, so the test waits for it
            // instead of asserting at once.
            await CoreApp.WaitUntilAsync(() => !app.Presenter.Stack.Contains(page));
        }

        [Fact]
        public async Task A_wrong_password_keeps_the_page_with_its_message()
        {
            var (app, email) = await SignedOutCustomerAsync();
            var page = await app.ShowAsync<WarrantyLoginViewModel>();

            page.EmailEntry.Value = email;
            page.PasswordEntry.Value = "Wrong2026x";
            await page.SubmitCommand.ExecuteAsync();

            // A wrong password is reported on the password entry rather than in a dialog.
            Assert.Equal(Strings.VerifyEmailAndPassword, page.PasswordEntry.ErrorMessage);
            Assert.Same(page, await app.TopAsync<WarrantyLoginViewModel>());
        }

        [Fact]
        public async Task The_landing_page_loads_its_new_products_when_the_section_opens()
        {
            var app = CoreApp.Start();
            // A guest session is enough for the landing page.
            await app.Resolve<IAuthenticationService>().LoginGuestAsync();

            var page = await app.ShowAsync<ShopLandingViewModel>();
            // The landing page can be slow to load, so this wait allows up to 15000 ms.
            await CoreApp.WaitUntilAsync(() => page.LoadDone && page.ListItems?.Count > 0, 15000);

            var sections = page.ListItems.OfType<CollapseAndExpandCollectionViewModel>().ToList();
            var newProducts = sections.Single(s => s.Title == "New products");
            // Collapsed sections hold no items; they load only when opened.
            Assert.Empty(newProducts.Items);

            await newProducts.SetViewStateCommand.ExecuteAsync();
            Assert.True(newProducts.IsExpanded);
            // Opening the section loads between 1 and 8 items, all of them product cells.
            Assert.InRange(newProducts.Items.Count, 1, 8);
            Assert.All(newProducts.Items, cell => Assert.IsType<ProductCellViewModel>(cell));
        }
    }
}
