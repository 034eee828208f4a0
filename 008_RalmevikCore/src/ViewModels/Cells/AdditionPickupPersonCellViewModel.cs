/*
 * Drives a checkout cell that shows either an add button or a two-field name form for an extra
 * pickup person. One command handles both states. With the form hidden, a tap opens it. With the
 * form shown, a tap checks both names, hands the cell to the owner's callback and closes the form,
 * or shows an alert when a name is blank. Alert and button text come from a fixed key-to-resource
 * mapping, and unknown keys come back as themselves.
 */
using System;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools.Enums;
using MvvmCross.Commands;
using MvvmCross.Navigation;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class AdditionPickupPersonCellViewModel : BaseCellViewModel
    {
        readonly IAggregatedServices _aggregatedServices;
        /// <summary>
        /// Receives this cell, so the owner reads the entered names from AdditionalpickupFirstName
        /// and AdditionalpickupLastName.
        /// </summary>
        readonly Func<AdditionPickupPersonCellViewModel, Task> _additionalpickupCallback;
        public string FirstName = string.Empty;
        public string LastName = string.Empty;
        private IMvxAsyncCommand _additionalpickupCommand;
        private string _additionalpickupFirstName;
        private string _additionalpickupLastName;
        private bool _additionalPickUpButtonVisibility;
        private bool _additionalPickUpFormVisibility;
        protected IMvxNavigationService NavigationService { get; }
        public IMvxAsyncCommand AdditionalpickupCommand
        {
            get
            {
                if (_additionalpickupCommand == null)
                {
                    _additionalpickupCommand = new MvxAsyncCommand(async () =>
                    {
                        // The form's visibility tells which tap this is: shown means submit,
                        // hidden means open.
                        if (_additionalPickUpFormVisibility)
                        {
                            // Both names need a non-whitespace character; a filled first name with
                            // a last name of only spaces goes to the alert instead.
                            if (!string.IsNullOrWhiteSpace(_additionalpickupFirstName) && !string.IsNullOrWhiteSpace(_additionalpickupLastName))
                            {
                                // Awaited before the visibility changes, so the form stays open
                                // while the owner works, and an exception from the callback leaves
                                // it open.
                                await _additionalpickupCallback?.Invoke(this);

                                // Both visibility setters raise a change.
                                AdditionalPickUpFormVisibility = false;

                                // The field was just set to false, so this shows the button again.
                                AdditionalPickUpButtonVisibility = !_additionalPickUpFormVisibility;
                            }
                            else
                            {
                                await _aggregatedServices.UserDialogs.AlertAsync(
                                    GetLanguageForSelectedKey("text_ShopCheckout_MessagesModal_AddAdditionalPickupPersonNameMessage"),
                                    GetLanguageForSelectedKey("text_ShopCheckout_MessagesModal_AddAdditionalPickupPersonNameTitle")
                                );
                            }

                            // Ends the tap whether the names passed or not, so a submit never
                            // falls through to reopening the form.
                            return;
                        }

                        // The first tap switches from the button to the form. The setters change
                        // both values and raise a change.
                        AdditionalPickUpButtonVisibility = false;
                        AdditionalPickUpFormVisibility = true;

                        AdditionalPickUpButtonVisibility = !_additionalPickUpFormVisibility;
                        AdditionalPickUpFormVisibility = _additionalPickUpFormVisibility;
                    });
                }

                return _additionalpickupCommand;
            }
        }

        /// <summary>
        /// The typed names are bound here, and the submit check reads these fields.
        /// </summary>
        public string AdditionalpickupFirstName { get => _additionalpickupFirstName; set => SetProperty(ref _additionalpickupFirstName, value); }
        public string AdditionalpickupLastName { get => _additionalpickupLastName; set => SetProperty(ref _additionalpickupLastName, value); }
        public bool AdditionalPickUpButtonVisibility { get => _additionalPickUpButtonVisibility; set => RaiseAndSetIfChanged(ref _additionalPickUpButtonVisibility, value); }
        public bool AdditionalPickUpFormVisibility { get => _additionalPickUpFormVisibility; set => RaiseAndSetIfChanged(ref _additionalPickUpFormVisibility, value); }

        /// <summary>The add button's tint: the app's link blue.</summary>
        public System.Drawing.Color HeaderTextColor => Ralmevik.Core.Tools.Constants.Colors.PeacockBlue;

        public string AdditionalPickupButtonTitle
        {
            get => GetLanguageForSelectedKey("text_ShopCheckout_AdditionalPickupPerson_Add_Button");
        }

        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        /// <summary>
        /// The app's text for a checkout language key; a key without one reads as itself.
        /// </summary>
        private static string GetLanguageForSelectedKey(string key) => key switch
        {
            "text_ShopCheckout_MessagesModal_AddAdditionalPickupPersonNameMessage" => Ralmevik.Core.Tools.Strings.Please_add_a_valid_order_contact,
            "text_ShopCheckout_MessagesModal_AddAdditionalPickupPersonNameTitle" => Ralmevik.Core.Tools.Strings.PickupPerson,
            "text_ShopCheckout_AdditionalPickupPerson_Add_Button" => Ralmevik.Core.Tools.Strings.Add,
            _ => key,
        };

        /// <summary>
        /// The form flag is written to its field, so no change is raised for it, while the button
        /// goes through its setter. With showAdditionalPickupView true the cell starts with the
        /// form open and the button hidden.
        /// </summary>
        public AdditionPickupPersonCellViewModel(
            IAggregatedServices services,
            bool hasShippingItems,
            bool showAdditionalPickupView,
            Func<AdditionPickupPersonCellViewModel, Task> AdditionalpickupCallback
        )
        {
            _aggregatedServices = services;
            _additionalpickupCallback = AdditionalpickupCallback;
            _additionalPickUpFormVisibility = showAdditionalPickupView;
            AdditionalPickUpButtonVisibility = !showAdditionalPickupView;
        }
    }
}
