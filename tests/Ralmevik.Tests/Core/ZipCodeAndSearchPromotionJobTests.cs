using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.Shop;
using Xunit;

namespace Ralmevik.Tests.Core
{
    /// <summary>
    /// The ZIP code page the checkout's address dialog opens when the ZIP is out of service: a
    /// ZIP of the wrong form is marked and keeps the page open, a valid one closes it. The search
    /// asks for the Affirm promotion of its first product result, once per first product.
    /// </summary>
    [Collection("Backend")]
    public class ZipCodeAndSearchPromotionJobTests
    {
        [Fact]
        public async Task The_zip_code_page_takes_only_a_valid_zip_and_then_closes()
        {
            var app = CoreApp.Start();
            await app.Resolve<IAuthenticationService>().LoginGuestAsync();

            var page = await app.ShowAsync<ZipCodeViewModel>();
            var entry = page.ListItems.OfType<EntryCellViewModel>().Single();

            entry.Value = "8501";
            await page.AnchorButtonCommand.ExecuteAsync();
            Assert.True(entry.IsInvalid);
            Assert.Same(page, await app.TopAsync<ZipCodeViewModel>());

            entry.Value = "85013";
            await page.AnchorButtonCommand.ExecuteAsync();
            Assert.False(entry.IsInvalid);
            Assert.Equal("85013", page.ZipCode);
            await CoreApp.WaitUntilAsync(() => !app.Presenter.Stack.Contains(page));
        }
    
        [Fact]
        public async Task The_search_asks_once_for_the_promotion_of_its_first_product()
        {
            var app = CoreApp.Start();
            await app.Resolve<IAuthenticationService>().LoginGuestAsync();

            var search = await app.ShowAsync<ProductSearchViewModel>();
            var asked = new List<double>();
            search.AffirmPromotionDisplay.Requested += (_, e) => asked.Add(e.Value);

            await search.PerformSearchCommand.ExecuteAsync("chlor");
            await CoreApp.WaitUntilAsync(() => asked.Count == 1);
            Assert.Equal(119.99, asked.Single(), 2);

            // The same results again ask for nothing more.
            await search.PerformSearchCommand.ExecuteAsync("chlor");
            await Task.Delay(300);
            Assert.Single(asked);
        }
    }
}
