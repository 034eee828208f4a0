/*
 * Supplies the CustomerAddress type to the shared add-or-edit address base view model. The address
 * passed to Prepare becomes the base's customerAddress. The set-as-primary toggle is built only
 * when a user is signed in, and the title is always set to the add-new-address string.
 */
using Acr.UserDialogs;
using FluentValidation;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Services;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Enums = Ralmevik.Core.Tools.Enums;

namespace Ralmevik.Core.ViewModels.Account
{
    public class AddOrEditAddressViewModel : BaseAddOrEditAddressViewModel<CustomerAddress>
    {
        private CustomerAddress _address;
        /// <summary>
        /// Reads _address, so the value is null until Prepare has run, and stays null if Prepare
        /// was given null.
        /// </summary>
        protected override CustomerAddress customerAddress => _address;

        public AddOrEditAddressViewModel(IAggregatedServices services) : base(services)
        {
            ViewTitle = Strings.Add_New_Address;
        }

        public override void Prepare(CustomerAddress parameter)
        {
            _address = parameter;
        }

        /// <summary>
        /// Returns null for a guest, so no toggle cell is produced. For a signed-in user it passes
        /// the set-as-primary title and default-shipping subtitle, true, null and the bold text
        /// style.
        /// </summary>
        protected override ToggleCellViewModel GetToggleCellViewModel()
        {
            return SessionProvider.IsUserLoggedIn ? 
            new ToggleCellViewModel(
                Strings.Set_as_Primary,
                Strings.Use_this_as_my_default_shipping_address_for_purchases,
                true,
                null,
                Enums.TextStyleEnum.Bold) : 
                null;
        }

    }
}
