/*
 * A quantity picker dialog. It lists the whole numbers from 1 up to a maximum, marks the current
 * value, and closes with a decimal result. Prepare takes the current value and the maximum.
 * Tapping a row stores that row's quantity and closes. Cancel closes with whatever value is held,
 * which is still the starting value if no row was tapped.
 */
using MvvmCross.Commands;
using MvvmCross.Navigation;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.Dialog;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Ralmevik.Core.ViewModels.Shop
{
    public class QuantityViewModel : BaseDialogViewModel<Tuple<decimal, int>, decimal>
    {
        public QuantityViewModel(IMvxNavigationService service) : base(service)
        {
        }

        private IMvxAsyncCommand _cancelCommand;
        public IMvxAsyncCommand CancelCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new MvxAsyncCommand(DoCancel)); }
        }

        /// <summary>
        /// Holds the dialog's return value. Prepare sets it, and it is overwritten only when a row
        /// is tapped.
        /// </summary>
        decimal _selectedValue = 0;

        private System.Drawing.Color _tableBackgroundColor = Colors.White;
        public System.Drawing.Color TableBackgroundColor
        {
            get
            {
                return _tableBackgroundColor;
            }
            set
            {
                SetProperty(ref _tableBackgroundColor, value);
            }
        }

        ObservableCollection<BaseCellViewModel> _listItems;
        public ObservableCollection<BaseCellViewModel> ListItems
        {
            get { return _listItems; }
            set { SetProperty(ref _listItems, value); }
        }

        private IMvxCommand<BaseCellViewModel> _itemSelectedCommand;

        public virtual IMvxCommand<BaseCellViewModel> ItemSelectedCommand
        {
            get
            {
                return _itemSelectedCommand ?? (_itemSelectedCommand = new MvxAsyncCommand<BaseCellViewModel>(DoSelectItemAsync));
            }
        }

        protected Task DoSelectItemAsync(BaseCellViewModel item)
        {
            // The tapped row's quantity is stored first, so closing through the shared path
            // returns it.
            _selectedValue = (item as QuantityOptionCellViewModel).Quantity;
            return DoCancel();
        }

        private Task DoCancel()
        {
            // Cancel and selection both close here with the held value, so a cancel returns the
            // starting quantity unchanged.
            return NavigationService.Close(this, _selectedValue);
        }

        public override void Prepare(Tuple<decimal, int> parameter)
        {
            _selectedValue = parameter.Item1;


            List<int> rawItems = new List<int>();
            // Item2 is the row count. For example, 5 gives rows 1 to 5, and 0 or a negative value
            // gives an empty list.
            for (int i = 1; i <= parameter.Item2; i++)
            {
                rawItems.Add(i);
            }

            // The comparison is between an int and a decimal. A current value of 2.5, or one above
            // Item2, marks no row.
            var cells = rawItems.Select(x => new QuantityOptionCellViewModel(x, x == _selectedValue))
                                .ToList();

            ListItems = new ObservableCollection<BaseCellViewModel>(cells);
        }
    }
}
