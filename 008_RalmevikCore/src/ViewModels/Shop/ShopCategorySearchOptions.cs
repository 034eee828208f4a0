using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.ViewModels.Shop
{
    /// <summary>What ShopByCategoryViewModel.SearchCategories lists: the subcategories of ParentCategory.</summary>
    public class ShopCategorySearchOptions
    {
        public Category ParentCategory { get; set; }
    }
}
