/*
 * A list cell holding BLE device-type choices, where picking one makes it the single selected
 * entry. The selection command clears the selected state on every child cell, marks the picked
 * cell, stores it, and then hands the description of its BleFramwork value to Actions.Execute
 * under the command's name. Whether a tap is allowed is decided by Actions.CanExecute together
 * with a type check on the argument. ListItems, RoundCorner and SelectedType are write-only
 * properties for filling the cell.
 */
using System.Collections.ObjectModel;

using MvvmCross.Commands;

using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Extensions;
using System.Runtime.CompilerServices;

namespace Ralmevik.Core.ViewModels.Cells
{
    public partial class BleDeviceTypeListCellViewModel : BaseCellViewModel
    {
        /// <summary>
        /// Every element must be a BleDeviceTypeSelectionCellViewModel, because the selection
        /// command casts each item without checking its type.
        /// </summary>
        private ObservableCollection<BaseCellViewModel> _listItems = new ObservableCollection<BaseCellViewModel>();
        private int _roundCorner;
        private BleDeviceTypeSelectionCellViewModel _selectedType;

        #region Commands

        private IMvxAsyncCommand<BaseCellViewModel> _itemSelectedCommand;
        public IMvxAsyncCommand<BaseCellViewModel> ItemSelectedCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // A new command object is created on every read of the property, and the previous
                // one stored in the field is replaced.
                return _itemSelectedCommand = new MvxAsyncCommand<BaseCellViewModel>(cell =>
                {
                    // Clearing all items first ensures that exactly one cell, the tapped one, ends
                    // up selected.
                    foreach (var item in _listItems)
                    {
                        var theItem = (BleDeviceTypeSelectionCellViewModel)item;
                        theItem.SetSelected(false);
                    }

                    // Writes the field directly, so no change notification for SelectedType is
                    // raised here.
                    _selectedType = (BleDeviceTypeSelectionCellViewModel)cell;
                    _selectedType.SetSelected(true);

                    // The action is keyed by the description of the chosen framework value. The
                    // Task that Actions.Execute returns becomes the command's Task.
                    return Actions.Execute(_selectedType.BleFramwork.GetDescription(), nameof(ItemSelectedCommand));
                }, (arg) =>
                {
                    // Lets only selection cells through. This protects the cast above whenever
                    // CanExecute is consulted before a run.
                    return Actions.CanExecute(arg, nameof(ItemSelectedCommand)) && arg is BleDeviceTypeSelectionCellViewModel;
                });
            }
        }

        #endregion

        #region Lifecycle

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BleDeviceTypeListCellViewModel()
        {
        }

        #endregion

        #region Public methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetHasRoundCorner()
        {
            // The Orientation.All value is stored as an int through the notifying RoundCorner
            // setter.
            RoundCorner = (int)Orientation.All;
        }

        #endregion

        #region Methods

        #endregion

        #region Properties

        /// <summary>
        /// Replacing the collection also changes what the selection command iterates, because the
        /// command reads _listItems each time it runs.
        /// </summary>
        public ObservableCollection<BaseCellViewModel> ListItems { [MethodImpl(MethodImplOptions.NoInlining)]set { SetProperty(ref _listItems, value); } }
        public int RoundCorner { [MethodImpl(MethodImplOptions.NoInlining)]set { SetProperty(ref _roundCorner, value); } }
        public BleDeviceTypeSelectionCellViewModel SelectedType { [MethodImpl(MethodImplOptions.NoInlining)]set { SetProperty(ref _selectedType, value); } }

        #endregion

    }
}
