/*
 * A filter chip cell holding a SelectedFilterModel that can be written but not read back; its one
 * derived value says whether the remove button is hidden.
 */
using System;
using System.Threading.Tasks;
using Ralmevik.Core.Models;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class SelectedFilterCollectionViewModel : TextHeaderCellViewModel
    {
        private IMvxCommand<BaseCellViewModel> _itemSelectedCommand;
        private readonly Func<SelectedFilterModel, Task> _updateFilterAsync;
        private readonly MvxInteraction UpdateView;
        private SelectedFilterModel _filterModel;

        public IMvxCommand<BaseCellViewModel> ItemSelectedCommand => _itemSelectedCommand;

        public SelectedFilterModel FilterModel
        {
            set { SetProperty(ref _filterModel, value); }
        }

        /// <summary>
        /// Inverts showDropDown: true gives false and false gives true. A null model gives false,
        /// so the button shows.
        /// </summary>
        public bool HideRemoveButton => !_filterModel?.showDropDown ?? false;
    }
}
