using System;
using System.Threading.Tasks;
using MvvmCross.Commands;
using Xamarin.Essentials;
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.ViewModels.StoreLocator
{
    /// <summary>
    /// Map pin and list cell both open the store's details through the same action.
    /// </summary>
    public class StoreCellViewModel : BaseStoreCellViewModel, IAnnotatedStoreCellViewModel
    {
        private readonly Func<Store, Task> _showDetailAction;

        /// <summary>
        /// Next view model after selecting this cell
        /// </summary>
        public Type ViewModelDestination => typeof(StoreDetailViewModel);

        /// <summary>
        /// Action to execute when the annotation is clicked
        /// </summary>
        public IMvxAsyncCommand AnnotationSelected { get; }

        /// <summary>
        /// Action to execute when the cell is clicked (from IStoreCellViewModel)
        /// </summary>
        public override Func<Task> OnCellSelected { get; }

        public StoreCellViewModel(Store storeListing,
                                  Location currentLocation,
                                  Func<Store, Task> showDetail,
                                  bool isMyStore = false)
            : base(storeListing, currentLocation, isMyStore)
        {
            AnnotationSelected = new MvxAsyncCommand(DoShowDetailAsync);
            // Cell tap and pin tap share DoShowDetailAsync, so both act the same way.
            OnCellSelected = DoShowDetailAsync;
            this._showDetailAction = showDetail;
        }

        private Task DoShowDetailAsync()
        {
            return _showDetailAction.Invoke(this.Store);
        }
    }
}
