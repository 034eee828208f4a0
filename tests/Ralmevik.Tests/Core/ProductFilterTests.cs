/*
 * Runs the product list and the filter screen end to end as a guest. It searches by query, opens
 * the filter screen from the count row's filter link, picks a brand refinement and applies it back
 * to the same list instance. The list loads asynchronously after each step, so every check waits
 * on the list contents before asserting. The Backend collection keeps these tests from running in
 * parallel with other tests in that collection.
 */
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Tools;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.Shop;
using Xunit;

namespace Ralmevik.Tests.Core
{
    /// <summary>
    /// The product list's filter link opens the filters, a brand picked there
    /// narrows the list once applied.
    /// </summary>
    [Collection("Backend")]
    public class ProductFilterTests
    {
        [Fact]
        public async Task A_brand_picked_in_the_filter_narrows_the_search_results()
        {
            // The guest login gives the app a session before any screen queries the backend.
            var app = CoreApp.Start();
            await app.Resolve<IAuthenticationService>().LoginGuestAsync();

            var list = await app.ShowAsync<ProductsListViewModel, ProductSearchParamter>(ProductSearchParamter.QuerySearch("Increaser"));
            // The list fills after ShowAsync returns, so the test polls for the three matches. The
            // null-conditional covers ListItems not being built yet.
            await CoreApp.WaitUntilAsync(() => list.ListItems?.OfType<ProductCellViewModel>().Count() == 3);

            // The count row's filter link opens the filter screen.
            var countRow = list.ListItems.OfType<TotalProductsCellViewModel>().Single();
            // The count row has to offer filters, or the click below would have nothing to open.
            Assert.False(countRow.FiltersHidden);
            countRow.OnFilterClick.Execute(null);
            // Execute is not awaited, so TopAsync waits for the filter screen to come on top.
            var filter = await app.TopAsync<ProductFilterViewModel>();

            // Single expects exactly one refinement with this attribute id and throws if there are
            // none or two.
            var brands = filter.ListItems.OfType<MultiSelectExpandableRefinementCellViewModel>().Single(r => r.Option.AttributeId == "c_manufacturer");
            var clearPool = brands.ListItems.OfType<RefinementSelectionCellViewModel>().Single(v => v.Title == "ClearPool");
            brands.ItemSelectedCommand.Execute(clearPool);
            // The filter screen re-queries with the pick and shows the new count.
            await CoreApp.WaitUntilAsync(() => filter.ListItems.OfType<TotalProductsCellViewModel>().SingleOrDefault()?.TotalProducts.StartsWith("1") == true);
            Assert.StartsWith("1", filter.ListItems.OfType<TotalProductsCellViewModel>().Single().TotalProducts);

            await filter.AnchorButtonCommand.ExecuteAsync();

            var shown = await app.TopAsync<ProductsListViewModel>();
            // The filter returns to the original list instead of pushing a new one, so the
            // refinement has to show in that list's own items.
            Assert.Same(list, shown);
            await CoreApp.WaitUntilAsync(() => list.ListItems?.OfType<ProductCellViewModel>().Count() == 1);
            Assert.Equal("ClearPool - Calcium Hardness Increaser 10 lb", list.ListItems.OfType<ProductCellViewModel>().Single().ProductName);
            // FilterTitle counts the applied refinements: one brand gives the localized Filter
            // word followed by (1).
            Assert.Equal($"{Strings.Filter}(1)", list.FilterTitle);
        }
    }
}
