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
    /// lists its suggestions with no promotion page over them.
    /// </summary>
    [Collection("Backend")]
    public class ZipCodeAndSearchPromotionTests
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
        public async Task The_search_lists_its_suggestions_and_asks_for_no_promotion_over_them()
        {
            var app = CoreApp.Start();
            await app.Resolve<IAuthenticationService>().LoginGuestAsync();

            var search = await app.ShowAsync<ProductSearchViewModel>();
            var asked = new List<double>();
            search.AffirmPromotionDisplay.Requested += (_, e) => asked.Add(e.Value);

            await search.PerformSearchCommand.ExecuteAsync("chlor");
            Assert.Contains(search.ListItems.OfType<SuggestionCellViewModel>(), s => s.Suggestion.Name == "Chlorine Tabs 3in 25 lb");
            await Task.Delay(300);
            Assert.Empty(asked);
        }
    }
}
