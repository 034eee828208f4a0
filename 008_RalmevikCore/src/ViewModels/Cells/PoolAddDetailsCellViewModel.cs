/*
 * Cell model for the details step of adding a pool. Its constructor takes the pool-name and
 * street-address entry cells, and it exposes a child cell list, that list's count and a title.
 */
using System.Collections.ObjectModel;
using Ralmevik.Core.ViewModels.Cells;
using MvvmCross.Navigation;

namespace Ralmevik.Core.ViewModels.Cells {
  public class PoolAddDetailsCellViewModel : BaseCellViewModel {
    private EntryCheckoutCellViewModel _poolNameEntry;
    private EntryCheckoutCellViewModel _streetAddressEntry;

    private ObservableCollection<BaseCellViewModel> _listItems;
    /// <summary>
    /// ListItems, ListItemsCount and Title are assigned from outside but can only be read inside
    /// this class.
    /// </summary>
    public ObservableCollection<BaseCellViewModel> ListItems { private get; set; }

    private readonly IMvxNavigationService _navigationService;
    private int _listItemsCount;
    public int ListItemsCount { private get; set; }

    private string _title;
    public string Title { private get; set; }

    public PoolAddDetailsCellViewModel(EntryCheckoutCellViewModel PoolNameEntry, EntryCheckoutCellViewModel StreetAddressEntry) {
    }

    public void PopulateDataSource() {
    }
  }
}
