/*
 * Radio-button store cell for the my-store picker that asks for confirmation before selecting.
 * Declining the dialog returns with no change. Confirming runs the base selection, then hands the
 * Store to the callback. AnnotationSelected wraps the same SelectAsync, so a command run through
 * it also shows the dialog.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Ralmevik.Core.Tools;
using MvvmCross.Commands;
using Xamarin.Essentials;
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.ViewModels.StoreLocator
{
    /// <summary>
    /// ViewModel for store cell with select action
    /// </summary>
    public class SelectStoreCellViewModel : BaseRadioButtonStoreCellViewModel, Ralmevik.Core.ViewModels.StoreLocator.IAnnotatedStoreCellViewModel
    {
        private readonly Func<Store, Task> _selectStoreAction;
        public SelectStoreCellViewModel(IUserDialogs userDialogs,
                                        Store storeListing,
                                        Location currentLocation,
                                        Func<Store, Task> selectStoreAction,
                                        bool isMyStore = false)
            : base(storeListing, currentLocation, isMyStore)
        {
            _userDialogs = userDialogs;
            _selectStoreAction = selectStoreAction;
            // The annotation command points to the overridden SelectAsync, so it gets the same
            // confirmation and callback.
            AnnotationSelected = new MvxAsyncCommand(SelectAsync);
        }

        public IMvxAsyncCommand AnnotationSelected { get; }

        protected override async Task SelectAsync()
        {
            // The dialog result is awaited; anything but confirmation stops here, before base
            // selection or the callback.
            if (!(await _userDialogs.ConfirmAsync(Strings.ProductLocationChangeWarning, Strings.ChangeStores, Strings.Change, Strings.Cancel)))
            {
                return;
            }

            await base.SelectAsync();

            await _selectStoreAction(Store);
        }
    }
}
