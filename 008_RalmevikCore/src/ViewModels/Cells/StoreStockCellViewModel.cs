/*
 * Row showing in-stock-at-store status, with a checkbox and a change-store action.
 * ChangeSelectedCommand flips IsSelected and its image, then awaits the injected callback with the
 * new value. ChangeStoreCommand asks its injected function for a store and, when one comes back,
 * replaces Store and rebuilds InStockAtLabel.
 */
using Ralmevik.Core.Tools;
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class StoreStockCellViewModel : BaseCellViewModel
    {
        public string ChangeButtonTitle { get => Strings.Change; }
        
        public Store Store { get; private set; }

        private bool _isSelected;
        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }

        private string _selectedImage;
        public string SelectedImage
        {
            get => _selectedImage;
            set => SetProperty(ref _selectedImage, value);
        }

        private string _inStockAtLabel;
        public string InStockAtLabel
        {
            get => _inStockAtLabel;
            set => SetProperty(ref _inStockAtLabel, value);
        }
        
        private MvvmCross.Commands.IMvxAsyncCommand _changeSelectedCommand;
        /// <summary>
        /// The backing field holds an async command but is exposed through the plain IMvxCommand
        /// interface.
        /// </summary>
        public MvvmCross.Commands.IMvxCommand ChangeSelectedCommand => _changeSelectedCommand ?? (_changeSelectedCommand = new MvvmCross.Commands.MvxAsyncCommand(DoChangeSelected));

        private readonly System.Func<bool, System.Threading.Tasks.Task> _changeSelectedCallback;
        private readonly System.Func<System.Threading.Tasks.Task<Store>> _handleChangeStoreFunction;
        
        private MvvmCross.Commands.IMvxAsyncCommand _changeStoreCommand;
        public MvvmCross.Commands.IMvxAsyncCommand ChangeStoreCommand => _changeStoreCommand ?? (_changeStoreCommand = new MvvmCross.Commands.MvxAsyncCommand(DoChangeStore));
        
        public StoreStockCellViewModel(Store store, bool isSelected, System.Func<bool, System.Threading.Tasks.Task> changeSelectedCallback, System.Func<System.Threading.Tasks.Task<Store>> handleChangeStoreFunction)
        {
            Store = store;
            // A null store is accepted; the label then reads NoStoreSelected.
            SetStoreLabel(Store);
            IsSelected = isSelected;
            SelectedImage = IsSelected ? "ic_checkbox_checked" : "ic_checkbox_unchecked";
            
            _changeSelectedCallback = changeSelectedCallback;
            _handleChangeStoreFunction = handleChangeStoreFunction;
        }

        private async System.Threading.Tasks.Task DoChangeSelected()
        {
            // The flip happens before the callback runs, so the callback receives the new state.
            // If the callback throws, the flip stays.
            IsSelected = !IsSelected;
            SelectedImage = IsSelected ? "ic_checkbox_checked" : "ic_checkbox_unchecked";

            await _changeSelectedCallback(IsSelected);
        }

        private async System.Threading.Tasks.Task DoChangeStore()
        {
            var storeResult = await _handleChangeStoreFunction();
            
            // A null result leaves the current store and label in place.
            if (storeResult != null)
            {
                Store = storeResult;
                SetStoreLabel(Store);
            }
        }

        /// <summary>
        /// The null check reads the Store property, while the name comes from the argument; both
        /// calls here pass Store, so the two agree.
        /// </summary>
        public void SetStoreLabel(Store store) => InStockAtLabel =
            Store != null ? $"{string.Format(Strings.InStockAt, store.Name)}" : Strings.NoStoreSelected;
    }
}
