/*
 * Cell model for the equipment step of adding a pool. Its constructor takes seven dropdown cells
 * (cleaner, pump, heater, filter, lights, chlorinator, cover). It exposes a child cell list, that
 * list's count, a title and a text-visibility flag, each settable from outside and readable only
 * inside the class.
 */
using System.Collections.ObjectModel;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.ViewModels.Cells;
using MvvmCross.Navigation;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class PoolAddEquipmentsCellViewModel : BaseCellViewModel
    {
        /// <summary>
        /// There is one field per equipment dropdown, in the same order as the constructor
        /// parameters.
        /// </summary>
        private DropDownCellViewModel _cleanerDropDown;
        private DropDownCellViewModel _pumpDropDown;
        private DropDownCellViewModel _heaterDropDown;
        private DropDownCellViewModel _filterDropDown;
        private DropDownCellViewModel _lightsDropDown;
        private DropDownCellViewModel _chlorinatorDropDown;
        private DropDownCellViewModel _coverDropDown;

        private ObservableCollection<BaseCellViewModel> _listItems;
        public ObservableCollection<BaseCellViewModel> ListItems { private get; set; }

        private readonly IMvxNavigationService _navigationService;
        private int _listItemsCount;
        public int ListItemsCount { private get; set; }

        private string _title;
        public string Title { private get; set; }

        private bool _isTextVisible;
        public bool IsTextVisible { private get; set; }


        /// <summary>
        /// The PascalCase parameter names line up one-to-one with the _…DropDown fields of the same
        /// name.
        /// </summary>
        public PoolAddEquipmentsCellViewModel(DropDownCellViewModel CleanerDropDown, DropDownCellViewModel PumpDropDown, DropDownCellViewModel HeaterDropDown, DropDownCellViewModel FilterDropDown, DropDownCellViewModel LightsDropDown, DropDownCellViewModel ChlorinatorDropDown, DropDownCellViewModel CoverDropDown)
        {
        }

        public void PopulateDataSource() {
        }

    }
}
