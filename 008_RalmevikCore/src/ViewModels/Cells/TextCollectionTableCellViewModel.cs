/*
 * Backs a cell that shows a category path and a list of category items, and passes a picked item's
 * category to the owner. The constructor sets the two titles and derives the selection flags and
 * the empty-title flag from which arguments are null.
 */
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ralmevik.Core.ViewModels.Cells;

public class TextCollectionTableCellViewModel : BaseCellViewModel
{
    private string _title;
    private string _subTitle;
    private bool _isCategorySelected;
    private bool _isSubCategorySelected;
    List<BaseCellViewModel> categories;
    private bool _isTitleEmpty;

    private Func<Category, Task> _onCategorySelected;

    public string Title
    {
        get => _title;
        set => SetProperty(ref _title, value);
    }

    public string SubTitle
    {
        get => _subTitle;
        set => SetProperty(ref _subTitle, value);
    }

    public bool IsCategorySelected
    {
        get => _isCategorySelected;
        set => SetProperty(ref _isCategorySelected, value);
    }

    public bool IsSubCategorySelected
    {
        get => _isSubCategorySelected;
        set => SetProperty(ref _isSubCategorySelected, value);
    }

    public List<BaseCellViewModel> Categories
    {
        get => categories;
        set => SetProperty(ref categories, value);
    }

    public bool IsTitleEmpty
    {
        get => _isTitleEmpty;
        set => SetProperty(ref _isTitleEmpty, value);
    }

    private IMvxAsyncCommand<BaseCellViewModel> _itemSelectedCommand;
    public IMvxAsyncCommand<BaseCellViewModel> ItemSelectedCommand =>
    _itemSelectedCommand ??= new MvxAsyncCommand<BaseCellViewModel>(async (category) =>
    {
        // Items of any other cell type are ignored, so only TextCollectionCellViewModel entries
        // reach the callback.
        var test = category as TextCollectionCellViewModel;
        if (test != null)
        {
            await _onCategorySelected(test.Category);
        }
    });

    public TextCollectionTableCellViewModel(string category, string subCategory, List<BaseCellViewModel> categories, Func<Category, Task> onCategorySelected)
    {
        // The category argument goes to SubTitle and the subcategory argument goes to Title.
        SubTitle = category;
        Title = subCategory;
        _onCategorySelected = onCategorySelected;

        // The order of these lines matters. IsSubCategorySelected reads the field set here, so a
        // null category makes the first flag true and the second false. IsTitleEmpty reads _title
        // as set from subCategory, and only null counts as empty, not an empty string.
        IsCategorySelected = category == null;
        IsSubCategorySelected = !_isCategorySelected;
        Categories = categories;
        IsTitleEmpty = _title == null;
    }
}
