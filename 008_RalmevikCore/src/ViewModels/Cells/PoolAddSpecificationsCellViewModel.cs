/*
 * Cell model for the specifications step of adding a pool. Its constructor takes a pool-volume
 * entry cell and four dropdown cells (pool setting, pool type, surface, sanitizer). It exposes a
 * child cell list, that list's count and a title, each settable from outside and readable only
 * inside the class.
 */
using System.Collections.ObjectModel;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.ViewModels.Cells;
using MvvmCross.Navigation;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class PoolAddSpecificationsCellViewModel : BaseCellViewModel
    {
        /// <summary>
        /// Pool volume is an EntryNavigationCellViewModel, while the other four specifications are
        /// DropDownCellViewModel instances.
        /// </summary>
        private EntryNavigationCellViewModel _poolVolumeEntryCell;
        private DropDownCellViewModel _poolSettingDropDown;
        private DropDownCellViewModel _poolTypeDropDown;
        private DropDownCellViewModel _surfaceDropDown;
        private DropDownCellViewModel _sanitizerDropDown;

        private ObservableCollection<BaseCellViewModel> _listItems;
        public ObservableCollection<BaseCellViewModel> ListItems { private get; set; }


        private readonly IMvxNavigationService _navigationService;

        private int _listItemsCount;
        public int ListItemsCount { private get; set; }

        private string _title;
        public string Title { private get; set; }

        /// <summary>
        /// The parameters follow the field order: the volume entry first, then setting, type,
        /// surface and sanitizer.
        /// </summary>
        public PoolAddSpecificationsCellViewModel(EntryNavigationCellViewModel PoolVolumeEntryCell, DropDownCellViewModel PoolSettingDropDown, DropDownCellViewModel PoolTypeDropDown, DropDownCellViewModel SurfaceDropDown, DropDownCellViewModel SanitizerDropDown)
        {
        }

        public void PopulateDataSource() 
        {
        }

    }
}
