/*
 * Extends an entry cell into a drop-down whose choices are kept twice, matched by position: as
 * strings in Options and as DropDownOptionImageCellViewModel rows in ListItems. Setting
 * SelectedIndex marks one row as selected, clears the rest and copies the chosen string into
 * Value. HandleExpand toggles IsExpanded to show or hide the list.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class DropDownImageCellViewModel : EntryCellViewModel
    {
        private Func<BaseCellViewModel, Task> _updateFilterAsync;
        private bool _isChevronVisible;
        private string _iconImageSource;
        private MvxObservableCollection<string> _options;
        private int _selectedIndex;
        private bool _isExpanded;
        private ObservableCollection<BaseCellViewModel> _listItems;
        private int _itemCount;
        private IMvxCommand<BaseCellViewModel> _itemSelectedCommand;
        private IMvxCommand<BaseCellViewModel> _handleSelectedCommand;

        public bool IsChevronVisible { get => _isChevronVisible; set { RaiseAndSetIfChanged(ref _isChevronVisible, value); } }
        public string IconImageSource { get => _iconImageSource; set { RaiseAndSetIfChanged(ref _iconImageSource, value); } }
        public MvxObservableCollection<string> Options { get => _options; set { RaiseAndSetIfChanged(ref _options, value); } }
        /// <summary>
        /// Write-only. A non-negative index needs Options and ListItems set and in the same order,
        /// every row a DropDownOptionImageCellViewModel, and the index below Options.Count;
        /// otherwise the cast or an indexer throws. With options A, B, C and index 1, rows 0 and 2
        /// are cleared, row 1 is selected and Value becomes "B".
        /// </summary>
        public int SelectedIndex
        {
            set
            {
                // A negative index skips all marking and leaves earlier selection flags, IsFilled
                // and Value as they were; only the stored index changes.
                if (value >= 0)
                {
                    IsFilled = true;
                    foreach (var item in _options)
                    {
                        // Options are compared by string, and each row is found with IndexOf,
                        // which returns the first match; with duplicate strings, later copies
                        // never map to their own rows.
                        if (item!=_options[value])
                        {
                            var option = (DropDownOptionImageCellViewModel)_listItems[_options.IndexOf(item)];
                            option.IsSelected = false;
                            _listItems[_options.IndexOf(item)] = option;
                        }
                        else
                        {
                            var option = (DropDownOptionImageCellViewModel)_listItems[value];
                            option.IsSelected = true;
                            _listItems[value] = option;
                            Value = _options[value];
                        }
                    }

                    // Reassigns the same collection and refreshes ItemCount once the rows' flags
                    // have changed.
                    ListItems = _listItems;
                    ItemCount = _listItems.Count;
                }

                RaiseAndSetIfChanged(ref _selectedIndex, value);
            }

        }
        private bool _isFilled;

        public DropDownImageCellViewModel(string title, string placeholderText) : base(title, placeholderText) { }

        /// <summary>True once an option has been chosen.</summary>
        public bool IsFilled { get => _isFilled; set { RaiseAndSetIfChanged(ref _isFilled, value); } }
        public bool IsExpanded { get => _isExpanded; set { RaiseAndSetIfChanged(ref _isExpanded, value); } }
        public ObservableCollection<BaseCellViewModel> ListItems { get => _listItems; set { RaiseAndSetIfChanged(ref _listItems, value); } }
        public int ItemCount { get => _itemCount; set { RaiseAndSetIfChanged(ref _itemCount, value); } }
        public IMvxCommand<BaseCellViewModel> ItemSelectedCommand { get => _itemSelectedCommand; }
        public IMvxCommand<BaseCellViewModel> HandleSelectedCommand { get => _handleSelectedCommand; }

        public  void HandleExpand()
        {
                this.IsExpanded = !this._isExpanded;
        }
    }
}
