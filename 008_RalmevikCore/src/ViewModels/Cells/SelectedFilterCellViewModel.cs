/*
 * Wraps a list of selected filters as child cells and removes a child when its callback runs. For
 * each removal the child is taken out of ListItems and the owner's UpdateFilterAsync is awaited
 * for that filter. UpdateView is raised only after that, so the view redraws once the update has
 * finished.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Models;
using MvvmCross.ViewModels;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class SelectedFilterCellViewModel : BaseCellViewModel
    {
        private ObservableCollection<BaseCellViewModel> _items;
        private MvxInteraction _updateView;

        public Func<SelectedFilterModel, Task> UpdateFilterAsync;

        /// <summary>
        /// Shares _items with ListItems, so both properties name the same collection.
        /// </summary>
        private ObservableCollection<BaseCellViewModel> _listItems
        { get => _items; set => SetProperty(ref _items, value); }

        public ObservableCollection<BaseCellViewModel> ListItems
        { get => _items; set => SetProperty(ref _items, value); }

        public IMvxInteraction UpdateView => _updateView;

        public SelectedFilterCellViewModel(List<SelectedFilterModel> listItems, Func<SelectedFilterModel, Task> _updateFilterAsync)
        {
            UpdateFilterAsync = _updateFilterAsync;
            _updateView = new MvxInteraction();

            // Each closure captures its own filter, so the model passed on is the one that child
            // was built from. A null listItems makes Select throw ArgumentNullException.
            ListItems = new ObservableCollection<BaseCellViewModel>(listItems.Select(filter => new SelectedFilterCollectionViewModel(async specificSelectedFilter =>
            {
                _items.Remove(specificSelectedFilter);

                await UpdateFilterAsync(filter);

                _updateView.Raise();
            }) { FilterModel = filter   }) );
        }
    }
}
