/*
 * Builds a one-row expandable cell for perks history: the constructor fills ListItems with a
 * single ConfigCellViewModel, shows the text and sets ListItemsCount to 1. Tapping the row's
 * button awaits PrivacyChoicesHelper.SaveRanPerksHistoryTapButton and then navigates to
 * PurchaseHistoryViewModel with the perks history title.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace Ralmevik.Core.ViewModels.Account;

public class ViewPerksHistoryCellViewModel : BaseCellViewModel
{
    private ObservableCollection<BaseCellViewModel> _listItems;
    private readonly IMvxNavigationService _navigationService;
    private bool _isTextVisible;
    private int _listItemsCount;

    #region Properties
    /// <summary>
    /// The controls that belong to the cell view model
    /// </summary>
    public ObservableCollection<BaseCellViewModel> ListItems
    {
        get => _listItems;
        set => SetProperty(ref _listItems, value);
    }
    public bool IsTextVisible
    {
        get => _isTextVisible;
        set => SetProperty(ref _isTextVisible, value);
    }
    public int ListItemsCount
    {
        get => _listItemsCount;
        set => SetProperty(ref _listItemsCount, value);
    }

    #endregion

    public ViewPerksHistoryCellViewModel(IMvxNavigationService navigationService)
    {
        _navigationService = navigationService;
        PopulateDataSource();
    }

    private void PopulateDataSource()
    {
        ExpandCollapseModel model = new();
        // name and id use the upper-case title, while text1 keeps the original casing.
        model.name = RalmevikConstantStrings.PerksHistory.ToUpper();
        model.text1 = RalmevikConstantStrings.PerksHistory;
        model.image1 = RalmevikImageIcons.ArrowImage;
        model.id = RalmevikConstantStrings.PerksHistory.ToUpper();
        model.searchStr = string.Empty;
        model.tapButton = new SimpleCommand(() => OnExpandCollapseToggle(model));

        ConfigCellViewModel cellViewModel = new(model);


        ListItems = new ObservableCollection<BaseCellViewModel>()
        {
            cellViewModel
        };
        IsTextVisible = true;
        // Read from the backing field just set through ListItems, so the count is 1.
        ListItemsCount = _listItems.Count;

        // Initializes PreviousPerksHistoryData only when no instance exists, so creating several
        // cells does not reinitialize it.
        if (PreviousPerksHistoryData.Instance == null)
        {
            PreviousPerksHistoryData.Initialize();
        }
    }

    private async Task OnExpandCollapseToggle(ExpandCollapseModel? model)
    {
        PurchaseHistoryParameter param = new();
        param.Title = RalmevikConstantStrings.PerksHistory;
        // Awaited before navigating, so the save finishes first; if it throws, the navigation does
        // not happen.
        await PrivacyChoicesHelper.SaveRanPerksHistoryTapButton();
        await _navigationService.Navigate<PurchaseHistoryViewModel, PurchaseHistoryParameter>(param);
    }

}
