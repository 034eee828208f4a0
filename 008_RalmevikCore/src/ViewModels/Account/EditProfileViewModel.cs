/*
 * Lets a signed-in customer edit their name and phone. The form cells are built once, refilled
 * from the session customer each time the view appears, and the Save button submits them as a new
 * customer record. Email is shown disabled, so the value saved is the one loaded from the session.
 * Two detail cells open the password change screen and the notification settings screen.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Services;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.SAL.Salesforce;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Account
{
    public class EditProfileViewModel : BaseListViewModel
    {
        private string _anchorButtonTitle;

        public string AnchorButtonTitle
        {
            get => _anchorButtonTitle;
            set => SetProperty(ref _anchorButtonTitle, value);
        }

        private MvxAsyncCommand _saveButtonCommand;
        public MvxAsyncCommand SaveButtonCommand
        {
            get => _saveButtonCommand ?? (_saveButtonCommand = new MvxAsyncCommand(DoSubmitAsync));
        }

        private readonly EntryCellViewModel _firstNameEntry;
        private readonly EntryCellViewModel _lastNameEntry;
        private readonly EntryCellViewModel _emailEntry;
        private readonly EntryCellViewModel _phoneNumberEntry;
        private readonly ButtonCellViewModel _buttonEntry;

        private readonly PlainTextWithDetailsImageCellViewModel _changePasswordCell;
        private readonly PlainTextWithDetailsImageCellViewModel _notificationSettingCell;

        public EditProfileViewModel(IAggregatedServices services) : base(services)
        {
            ViewTitle = Strings.Account_Profile;

            AnchorButtonTitle = Strings.Save_Profile;

            // The pattern rejects empty and whitespace-only names: "  " fails and " Ann" passes.
            _firstNameEntry = EntryCellViewModel.RequiredCell(Strings.First_Name, Strings.First_Name, "^(?!\\s*$).+");
            _firstNameEntry.InputType = TextInputType.CapSentences;
            _firstNameEntry.MaxLength = 256;

            _lastNameEntry = EntryCellViewModel.RequiredCell(Strings.Last_Name, Strings.Last_Name, "^(?!\\s*$).+");
            _lastNameEntry.InputType = TextInputType.CapSentences;
            _lastNameEntry.MaxLength = 256;

            _emailEntry = new EntryCellViewModel(Strings.Email, Strings.Email, "EMAIL", $"{Strings.Email} {Strings.is_invalid}");
            _emailEntry.IsEnabled = false;
            _emailEntry.DisclaimerText = Strings.Email_Disclaimer;
            _emailEntry.MaxLength = 256;

            // Same phone pattern as sign-up, so "555-123-4567" and "(555) 123 4567" both match.
            _phoneNumberEntry = new EntryCellViewModel(Strings.Phone_Number, Strings.Phone_Number, "^(\\+\\d{1,2}\\s)?\\(?\\d{3}\\)?[\\s.-]?\\d{3}[\\s.-]?\\d{4}$", Strings.Invalid_Phone_Number);
            _phoneNumberEntry.InputType = TextInputType.Phone;

            // Reading SaveButtonCommand here creates the lazily built command, so the button and
            // the public property share one instance.
            _buttonEntry = new ButtonCellViewModel(Strings.Save, SaveButtonCommand, ButtonStyle.Primary);

            _changePasswordCell = new PlainTextWithDetailsImageCellViewModel(Strings.Change_Password, "ic_chevron_right_black", GoToChangePasswordAsync);
            _changePasswordCell.BackgroundColor = Colors.Black;

            _notificationSettingCell = new PlainTextWithDetailsImageCellViewModel(Strings.Notifications_Settings, "ic_chevron_right_black", GoToNotificationSettinsAsync);
            _notificationSettingCell.BackgroundColor = Colors.Black;

        }

        public override async Task Initialize()
        {
            await base.Initialize();

            ListItems = new ObservableCollection<BaseCellViewModel>(new BaseCellViewModel[]
            {
                _firstNameEntry, _lastNameEntry, _emailEntry, _phoneNumberEntry, _buttonEntry, _changePasswordCell, _notificationSettingCell
            });
        }

        /// <summary>
        /// Runs on every appearance, so coming back from the password or notification screens
        /// resets the fields to the session values and drops unsaved edits; a null customer leaves
        /// all four fields null.
        /// </summary>
        public override void ViewAppearing()
        {
            base.ViewAppearing();

            var user = SessionProvider.Session.Customer;
            _firstNameEntry.Value = user?.FirstName;
            _lastNameEntry.Value = user?.LastName;
            _emailEntry.Value = user?.Email;
            _phoneNumberEntry.Value = user?.PhoneHome;
        }

        private async Task DoSubmitAsync()
        {
            if (GetAllRequiredEntryFieldsAreValid() && GetAllOptionalEntryFieldsAreValid())
            {

                string fname = _firstNameEntry.Value; ;
                string lname = _lastNameEntry.Value;
                string email = _emailEntry.Value;
                string phone = _phoneNumberEntry.Value;

                await GetFromApi(async () =>
                {
                    // CustomerId and AuthType come from the session customer, and the other fields
                    // come from the values read before the call.
                    var user = SessionProvider.Session.Customer;

                    // A new Customer is built here; the session customer object is not modified by
                    // this method.
                    var customer = new Ralmevik.DTO.Salesforce.Customer()
                    {
                        CustomerId = user.CustomerId,
                        AuthType = user.AuthType,
                        LastName = lname,
                        FirstName = fname,
                        Email = email,
                        PhoneHome = phone,
                    };

                    await CustomerService.UpdateCustomerAsync(customer);

                    TrackEvent("Click", AnalyticsHelper.EditProfileEvent);

                    // The toast and the close happen only after UpdateCustomerAsync returns, so if
                    // it throws the screen stays open with the edits.
                    UserDialogs.Toast(Strings.Success);
                    await NavigationService.Close(this);
                });
            }
        }

        private Task GoToChangePasswordAsync()
        {
            return NavigationService.Navigate(typeof(ResetPasswordViewModel));
        }
        private Task GoToNotificationSettinsAsync()
        {
            return NavigationService.Navigate(typeof(NotificationSettingsViewModel));
        }
    }
}
