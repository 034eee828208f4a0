/*
 * View model for browsing the shop's category tree one level at a time. SearchCategories fetches
 * the chosen category through the shop service. When the category has children, it shows them
 * through PopulateDataSource; otherwise it opens the product list with a category search.
 */
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO.Salesforce;
using System.Collections.ObjectModel;

namespace Ralmevik.Core.ViewModels.Shop;

public partial class ShopByCategoryViewModel : BaseHeaderTextWithFeatureListViewModel
{
    public ShopByCategoryViewModel(IAggregatedServices aggregatedServices) : base(aggregatedServices)
    {
    }
    
    /// <summary>
    /// Replaces ListItems with a new collection holding one CategoryCellViewModel per category, in
    /// input order, and keeps ListItemsCount in step with it.
    /// </summary>
    void PopulateDataSource(List<Category> categories) 
    {
        ListItems = new ObservableCollection<BaseCellViewModel>(categories.Select(c => new CategoryCellViewModel(c)));
        ListItemsCount = ListItems.Count;
    }

    /// <summary>
    /// Lists the subcategories of the picked category under its name; a category without
    /// subcategories opens its products instead.
    /// </summary>
    public async Task SearchCategories(ShopCategorySearchOptions options)
    {
        var category = await _aggregatesServices.ShopService.GetCategoryAsync(options.ParentCategory.Id);
        // Comparing with true makes a null category, a null child list and an empty child list all
        // count as having no children.
        if (category?.Categories?.Any() == true)
        {
            Title = category.Name;
            PopulateDataSource(category.Categories);
            return;
        }

        // If the fetch returned null, the category passed in options is searched instead, so
        // navigation still happens.
        await _aggregatesServices.NavigationService.Navigate<ProductsListViewModel, ProductSearchParamter>(ProductSearchParamter.CategorySearch(category ?? options.ParentCategory));
    }
    
}
