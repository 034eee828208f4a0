using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO.Salesforce;
using System.Collections.ObjectModel;

namespace Ralmevik.Core.ViewModels.Shop;

public class ShopByCategoryViewModel : BaseHeaderTextWithFeatureListViewModel
{
    
    void PopulateDataSource(List<Category> categories) 
    {
        // Wraps each category in a cell, keeping the input order. A null list throws.
        FeatureListItems = new ObservableCollection<BaseCellViewModel>(categories.Select(c => new CategoryCellViewModel(c, true)));
    }
    
}
