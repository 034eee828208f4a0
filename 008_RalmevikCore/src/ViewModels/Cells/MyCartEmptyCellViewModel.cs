/*
 * Builds a list of product cells from two parallel lists, one of names and one of images. Entries
 * are paired by index into MyCartPopularCellViewModel items and exposed through ListItems. The
 * constructor keeps a callback that takes this cell, ItemSelectedCommand is created on first read,
 * and ListItems and IsHorizontalScroll notify bound views when set.
 */
using MvvmCross.Commands;
using MvvmCross.Navigation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Ralmevik.Core.ViewModels.Cells;

public partial class MyCartEmptyCellViewModel : BaseCellViewModel
{
    IMvxAsyncCommand<BaseCellViewModel> _itemSelectedCommand;
    private readonly Func<MyCartEmptyCellViewModel, Task> _itemSelectionCallback;
    bool _isHorizontalScroll;

    private readonly IMvxNavigationService _navigationService;

    ObservableCollection<BaseCellViewModel> _listItems { get; set; }

    /// <summary>
    /// These are static calls, because field initializers cannot use instance members; both lists
    /// exist before the constructor body reads them.
    /// </summary>
    List<string> PopularProductsList = SetPopularProductsList();
    List<string> PopularProductsImageList = SetPopularProductImagesList();

    public string searchText { get; private set; }

    public MyCartEmptyCellViewModel(Func<MyCartEmptyCellViewModel, Task> showProductList)
    {
        _itemSelectionCallback = showProductList;

        var list = new List<BaseCellViewModel>();

        // Each index reads both lists, so the image list needs at least as many entries as the
        // name list or the indexer throws.
        for (int i = 0; i < PopularProductsList.Count; i++)
        {
            var t = new MyCartPopularCellViewModel(PopularProductsList[i], PopularProductsImageList[i]);
            list.Add(t);
        }

        ListItems = new ObservableCollection<BaseCellViewModel>(list);
    }

    public IMvxAsyncCommand<BaseCellViewModel> ItemSelectedCommand =>
        _itemSelectedCommand ?? (_itemSelectedCommand = new MvxAsyncCommand<BaseCellViewModel>(OnItemSelected));

    public bool IsHorizontalScroll
    {
        get { return _isHorizontalScroll; }
        set { _isHorizontalScroll = value; RaisePropertyChanged(() => IsHorizontalScroll); }
    }

    public ObservableCollection<BaseCellViewModel> ListItems
    {
        get => _listItems;
        set { _listItems = value; RaisePropertyChanged(() => ListItems); }
    }
}
