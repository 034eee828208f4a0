using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;
using Xamarin.Essentials;

namespace Ralmevik.Core.ViewModels.StoreLocator
{
    /// <summary>
    /// Base class for a store cell which has a radio button.
    /// </summary>
    public class BaseRadioButtonStoreCellViewModel : BaseStoreCellViewModel
    {
        string _radioButtonImage;

        /// <summary>
        /// The user dialog interface to show dialogs
        /// </summary>
        protected IUserDialogs _userDialogs;

        /// <summary>
        /// ctor of radio button cell
        /// </summary>
        /// <param name="storeListing">Store to be displayed.</param>
        /// <param name="currentLocation">The users current position to calculate distance.</param>
        /// <param name="isMyStore">Marks if this store is the users preferred store.</param>
        protected BaseRadioButtonStoreCellViewModel(Store storeListing, Location currentLocation, bool isMyStore = false)
            : base(storeListing, currentLocation, isMyStore)
        {
            RadioButtonImage = IsMyStore ? "ic_radio_button_checked" : "ic_radio_button_unchecked";
            RadioButtonSelected = new MvxAsyncCommand(SelectAsync);
            OnCellSelected = SelectAsync;
        }

        /// <summary>
        /// The image to be used, based on store is selected or not.
        /// </summary>
        public string RadioButtonImage
        {
            get => _radioButtonImage;
            set => SetProperty(ref _radioButtonImage, value);
        }

        /// <summary>
        /// What to do when the radio button is selected.
        /// </summary>
        public IMvxAsyncCommand RadioButtonSelected { get; }

        /// <summary>
        /// What to do when the cell is selected.
        /// </summary>
        public override Func<Task> OnCellSelected { get; }

        /// <summary>
        /// Set this store as the users chosen store
        /// </summary>
        protected virtual Task SelectAsync()
        {
            IsMyStore = true;
            RadioButtonImage = "ic_radio_button_checked";
            return Task.CompletedTask;
        }

        /// <summary>
        /// Mark this store as not the users currently preferred store.
        /// </summary>
        public virtual void UnSelect()
        {
            IsMyStore = false;
            RadioButtonImage = "ic_radio_button_unchecked";
        }
    }
}
