/*
 * Cell view model that holds a recent-search list as an observable collection, with fixed title
 * styling and a body text style that can be changed. TextSize depends on ListItemsCount, which
 * callers must set themselves because the constructor only stores the list.
 */
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.ViewModels.Cells;
using System.Collections.ObjectModel;
using System.Drawing;

namespace Ralmevik.Core.ViewModels.Shop;

public class RecentSearchListViewModel : BaseCellViewModel
{
    #region Notifiable Properties
    private ObservableCollection<BaseCellViewModel> _listItems;
    public ObservableCollection<BaseCellViewModel> ListItems
    {
        get => _listItems;
        set => SetProperty(ref _listItems, value);
    }

    public Color TitleColor => Color.FromArgb(0xD5, 0xD7, 0xD7);
    public TextStyleEnum TitleTextStyleEnum => TextStyleEnum.Bold;
    public TextAlignment TextAlignment => TextAlignment.Left;

    private TextStyleEnum _textStyleEnum = TextStyleEnum.Semibold;
    public TextStyleEnum TextStyleEnum
    {
        get => _textStyleEnum;
        set => SetProperty(ref _textStyleEnum, value);
    }
    /// <summary>
    /// Exactly two items gives 20 and any other count, including 0, gives 16. Because the value is
    /// computed, it raises no change notice of its own when ListItemsCount changes.
    /// </summary>
    public int TextSize => Math.Max(16, this._listItemsCount == 2 ? 20 : 16);

    private int _listItemsCount;
    public int ListItemsCount
    {
        get => _listItemsCount;
        set => SetProperty(ref _listItemsCount, value);
    }
    #endregion


    public RecentSearchListViewModel(ObservableCollection<BaseCellViewModel> list)
    {
        ListItems = list;
    }
}
