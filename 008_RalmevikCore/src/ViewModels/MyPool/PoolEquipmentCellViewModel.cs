/*
 * A cell view model holding a title and one text per kind of pool equipment, plus an optional list
 * of child cells, a count and a visibility flag for the text. Every value arrives through a setter
 * into its own backing field. The constructor and PopulateDataSource have empty bodies, so a
 * caller supplies all values directly.
 */
using Ralmevik.Core.ViewModels.Cells;
using System.Collections.ObjectModel;

namespace Ralmevik.Core.ViewModels.MyPool
{
    public class PoolEquipmentCellViewModel : BaseCellViewModel
    {
        private string? _title;
        private string? _cleanerText;
        private string? _pumpText;
        private string? _heaterText;
        private string? _filterText;
        private string? _lightText;
        private string? _chlorinatorText;
        private string? _coverText;

        /// <summary>
        /// Typed as BaseCellViewModel, so any cell type can be placed in the list.
        /// </summary>
        private ObservableCollection<BaseCellViewModel>? _listItems;
        /// <summary>
        /// Stored separately from _listItems, so this class does not keep it in step with the
        /// collection's Count.
        /// </summary>
        private int _listItemsCount;
        private bool _isTextVisible;


        public string? Title { set => _title = value; }
        public string? CleanerText { set => _cleanerText = value; }
        public string? PumpText { set => _pumpText = value; }
        public string? HeaterText { set => _heaterText = value; }
        public string? FilterText { set => _filterText = value; }
        public string? LightText { set => _lightText = value; }
        public string? ChlorinatorText { set => _chlorinatorText = value; }
        public string? CoverText { set => _coverText = value; }
        public ObservableCollection<BaseCellViewModel>? ListItems { set => _listItems = value; }
        public int ListItemsCount { set => _listItemsCount = value; }
        public bool IsTextVisible { set => _isTextVisible = value; }


        public PoolEquipmentCellViewModel()
        {

        }

        public void PopulateDataSource()
        {
        }
    }
}
