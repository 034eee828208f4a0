/*
 * One cell that holds a fixed set of seven toggle buttons for water problems. Each button is also
 * kept in its own readonly field, and the same instances are put in ListItems. The owner can read
 * any problem's Selected flag through its field while the view renders and taps the list entries.
 * A tap on an entry goes through ItemSelectedCommand to that button's HandleSelection, so the
 * field and the list entry always show the same state.
 */
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using Ralmevik.Core.Tools;
using Ralmevik.DTO.Constants;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    /// <summary>
    /// Unable to mvvm cross toggle list only displaying the heading. Therefore
    /// creating list entries separately is necessary.
    /// </summary>
    public class ToggleCollectionCellViewModel : BaseCellViewModel
    {
        private IMvxCommand<BaseCellViewModel> _itemSelectedCommand;
        /// <summary>
        /// Backing store for ListItems. The public setter raises the change notification.
        /// </summary>
        private ObservableCollection<BaseCellViewModel> _listItems { get; set; }

        /// <summary>
        /// A fixed heading. It does not change with the selection.
        /// </summary>
        public string Title => Strings.StainAndWaterIssues;
        public IMvxCommand<BaseCellViewModel> ItemSelectedCommand
            => _itemSelectedCommand ??
               (_itemSelectedCommand = new MvxCommand<BaseCellViewModel>(DoSelectItem));

        public ObservableCollection<BaseCellViewModel> ListItems
        {
            get => _listItems;
            // Assigning a new collection raises a ListItems change so the view rebinds. Changes
            // made inside the existing collection are announced by ObservableCollection itself.
            set
            {
                _listItems = value;
                RaisePropertyChanged(() => ListItems);
            }
        }

        /// <summary>
        /// These fields point to the same objects as the entries in ListItems, so reading
        /// SurfaceStains.Selected gives the state the user set in the list.
        /// </summary>
        public readonly ToggleButtonCellViewModel SurfaceStains;
        public readonly ToggleButtonCellViewModel ScaleFormation;
        public readonly ToggleButtonCellViewModel FreshFill;
        public readonly ToggleButtonCellViewModel CloudyHazyWater;
        public readonly ToggleButtonCellViewModel DarkOilyWaterRing;
        public readonly ToggleButtonCellViewModel WaterFoaming;
        public readonly ToggleButtonCellViewModel DirtyWaterFilter;

        public ToggleCollectionCellViewModel()
        {
            SurfaceStains = new ToggleButtonCellViewModel(Strings.SurfaceStains, WaterTestType.SurfaceStains);
            ScaleFormation = new ToggleButtonCellViewModel(Strings.ScaleFormation, WaterTestType.ScaleFormation);
            FreshFill = new ToggleButtonCellViewModel(Strings.FreshFill, WaterTestType.FreshFill);
            CloudyHazyWater = new ToggleButtonCellViewModel(Strings.CloudyHazyWater, WaterTestType.CloudyHazyWater);
            DarkOilyWaterRing = new ToggleButtonCellViewModel(Strings.DarkOilyWaterRing, WaterTestType.DarkOilyWaterRing);
            WaterFoaming = new ToggleButtonCellViewModel(Strings.WaterFoaming, WaterTestType.WaterFoaming);
            // The display string comes from DirtyWaterFilter, but the test type is
            // WaterTestType.DirtyFilter. Any code that matches on the type must use that name.
            DirtyWaterFilter = new ToggleButtonCellViewModel(Strings.DirtyWaterFilter, WaterTestType.DirtyFilter);

            ListItems = new ObservableCollection<BaseCellViewModel>
            {
                SurfaceStains,
                ScaleFormation,
                FreshFill,
                CloudyHazyWater,
                DarkOilyWaterRing,
                WaterFoaming,
                DirtyWaterFilter
            };
        }

        /// <summary>
        /// The cast assumes every item is a ToggleButtonCellViewModel. That holds for the
        /// collection built in the constructor, but a collection assigned through ListItems must
        /// keep it true.
        /// </summary>
        private void DoSelectItem(BaseCellViewModel arg)
        {
            ((ToggleButtonCellViewModel)arg).HandleSelection();
        }
    }
}
