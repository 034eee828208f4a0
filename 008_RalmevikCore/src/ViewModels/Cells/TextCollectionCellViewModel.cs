/*
 * Labels one category in a collection. HandleSelection is true when the category has no
 * subcategories, whether the list is null or empty, and reading it with a null Category throws.
 */
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.ViewModels.Cells;

public class TextCollectionCellViewModel : BaseCellViewModel
{
    public readonly Category Category;

    private string _title;
    public string Title
    {
        get => _title;
        set => SetProperty(ref _title, value);
    }

    public bool HandleSelection => !(Category.Categories?.Count > 0);

    public TextCollectionCellViewModel(string title, Category category)
    {
        Title = title;
        Category = category;
    }
}
