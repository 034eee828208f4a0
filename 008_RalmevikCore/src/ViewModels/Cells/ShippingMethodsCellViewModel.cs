using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;
using Ralmevik.Core.Tools.Extensions;

namespace Ralmevik.Core.ViewModels.Cells
{
    /// <summary>
    /// List of shipping options with single selection, reporting changes through a callback.
    /// </summary>
    public class ShippingMethodsCellViewModel : BaseCellViewModel
    {
        //The frankenstore picked up items have the id "005". Here we filter them out because at the store pick up should be used.
        private const string StorePickUpId = "005";
        
        private ObservableCollection<BaseCellViewModel> _listItems;
        public ObservableCollection<BaseCellViewModel> ListItems
        {
            get => _listItems;
            set => SetProperty(ref _listItems, value);
        }

        private int _roundBottom;
        public int RoundBottom
        {
            get => _roundBottom;
            set => SetProperty(ref _roundBottom, value);
        }
        
        private IMvxAsyncCommand<BaseCellViewModel> _itemSelectedCommand;
        public IMvxAsyncCommand<BaseCellViewModel> ItemSelectedCommand => _itemSelectedCommand ?? (_itemSelectedCommand = new MvxAsyncCommand<BaseCellViewModel>(DoSelectItemAsync));
        
        private readonly Func<ShippingMethod, Task> _selectShippingMethod;
        private ShippingMethod _selectedMethod;

        public ShippingMethodsCellViewModel(List<ShippingMethod> shippingMethods, Func<ShippingMethod, Task> selectShippingMethod, ShippingMethod currentMethod)
        {
            _selectShippingMethod = selectShippingMethod;
            _selectedMethod = currentMethod;
            // Throws if any method's Id is null, and currentMethod must not be null.
            shippingMethods = shippingMethods.Where(x => !x.Id.Equals(StorePickUpId)).ToList();

            var cells = shippingMethods.Select(sm => new ShippingMethodCellViewModel(sm, sm.Id == currentMethod.Id));
            ListItems = cells.ToObservableCollection<BaseCellViewModel>();
        }

        protected Task DoSelectItemAsync(BaseCellViewModel item)
        {
            // Picking the method that is currently selected does nothing; the stored choice is
            // updated on each new selection, so later taps compare against the latest method.
            if (item is ShippingMethodCellViewModel method && _selectedMethod.Id != method.ShippingMethod.Id)
            {
                // All rows are cleared before checking one, so at most one radio shows as checked.
                foreach (var sm in ListItems)
                {
                    ((ShippingMethodCellViewModel)sm).SetSelected(false);
                }

                method.SetSelected(true);
                _selectedMethod = method.ShippingMethod;
                _selectShippingMethod?.Invoke(method.ShippingMethod);
            }
            
            return Task.CompletedTask;
        } 
        
        public void SetHasRoundBottom() => RoundBottom = 10;

        // The names the shipping-methods cell binds its inner list by: the rows, and whether the
        // methods are fetched again on load (they are not: the list is built once from the given
        // methods).
        public ObservableCollection<BaseCellViewModel> ShippingMethods => ListItems;
        public bool RefreshShippingMethodsOnLoad => false;
    }
}
