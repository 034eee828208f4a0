/*
 * Holds a nested list of category cells inside one parent cell and turns a tap on any of them back
 * into its Category. The constructor wraps each Category in a CategoryCellViewModel.
 * ItemSelectedCommand unwraps the tapped cell and hands its Category to the owner's callback.
 */
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class CategoryCollectionCellViewModel : BaseCellViewModel
    {
        IMvxAsyncCommand<BaseCellViewModel> _itemSelectedCommand;
        public IMvxAsyncCommand<BaseCellViewModel> ItemSelectedCommand => _itemSelectedCommand ?? (_itemSelectedCommand = new MvxAsyncCommand<BaseCellViewModel>(DoSelectItemAsync));

        private ObservableCollection<BaseCellViewModel> _listItems { get; set; }
        public ObservableCollection<BaseCellViewModel> ListItems
        {
            get => _listItems;
            set
            {
                _listItems = value;

                // Raised on every assignment, even when the same collection is set again.
                RaisePropertyChanged(() => ListItems);
            }
        }

        System.Func<Category, Task> _onCategorySelected;

        public CategoryCollectionCellViewModel(List<Category> listItems, System.Func<Category, Task> onCategorySelected)
        {
            _onCategorySelected = onCategorySelected;

            ListItems = listItems.Select(s => new CategoryCellViewModel(s)).Cast<BaseCellViewModel>().ToObservableCollection();
        }

        Task DoSelectItemAsync(BaseCellViewModel arg) {

            // This is an explicit cast, so passing an item of any other cell type throws
            // InvalidCastException.
            var selectedItem = (CategoryCellViewModel)arg;

            return _onCategorySelected.Invoke(selectedItem.Category);

        } 
    }
}
