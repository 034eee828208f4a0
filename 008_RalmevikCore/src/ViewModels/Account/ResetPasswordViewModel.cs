/*
 * Lets a signed-in user change their password through a list of cells: current password, new
 * password, confirmation, a requirements note and a save button. Each entry carries its own
 * validation rule, and the save button runs the same submit command that SubmitCommand exposes. On
 * submit, valid input is copied out, the fields are cleared and the change is sent to the customer
 * service. Stored credentials are then updated if the user stays signed in, and the view closes.
 * Errors meaning the current password was wrong get a specific alert text.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.SAL;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Account
{
    public class ResetPasswordViewModel : BaseListViewModel
    {
        #region Properties/Membervariables
        private IMvxAsyncCommand _submitCommand;
        /// <summary>
        /// The constructor already assigns _submitCommand, so this getter returns the same instance
        /// that is wired into ButtonEntry.
        /// </summary>
        public IMvxAsyncCommand SubmitCommand => _submitCommand ?? (_submitCommand = new MvxAsyncCommand(DoSubmitAsync));

        // CellViewModels - Must be declared as public
        public readonly EntryCellViewModel CurrentPasswordEntry;
        public readonly PasswordEntryCellViewModel NewPasswordEntry;
        public readonly PasswordEntryCellViewModel ConfirmNewPasswordEntry;
        public readonly ButtonCellViewModel ButtonEntry;
        #endregion Properties/Membervariables 

        #region Constructor

        public ResetPasswordViewModel(IAggregatedServices aggregatesServices) : base(aggregatesServices)
        {
            ViewTitle = Strings.Change_Password;
            _submitCommand = new MvxAsyncCommand(DoSubmitAsync);

            // The pattern only rejects empty or whitespace-only input: "  " fails, while " a"
            // passes.
            CurrentPasswordEntry = new PasswordEntryCellViewModel(
                Strings.Current_Password,
                Strings.Current_Password,
                @"^(?!\s*$).+",
                Strings.Invalid_Password);
            CurrentPasswordEntry.InputType = TextInputType.Password;

            // Requires at least eight characters with an uppercase letter, a lowercase letter and
            // a digit, and no tab anywhere: "Abcdefg1" passes, while "abcdefg1" fails because it
            // has no uppercase letter.
            NewPasswordEntry = new PasswordEntryCellViewModel(
                Strings.New_Password,
                Strings.New_Password,
                @"^(?!.*?\t)(?=.*?[A-Z])(?=.*?[0-9])(?=.*?[a-z]).{8,}$",
                Strings.Invalid_Password);
            NewPasswordEntry.InputType = TextInputType.NewPassword;

            // No pattern is given here; validity comes from the external validator, which checks
            // that this text equals the new password.
            ConfirmNewPasswordEntry = new PasswordEntryCellViewModel(
                Strings.Confirm_Password,
                Strings.Confirm_Password, 
                null,
                Strings.Invalid_Password,
                new ExternalValidator(PasswordsMatch, Strings.Password_confirmation_must_match));
            ConfirmNewPasswordEntry.InputType = TextInputType.NewPassword;

            ButtonEntry = new ButtonCellViewModel(
                Strings.Save_Password,
                _submitCommand,
                ButtonStyle.Primary);
        }
        #endregion Constructor 

        #region Actions

        /// <summary>
        /// Uses ordinal string equality on the two entries' current values; it is handed to the
        /// confirmation entry's validator.
        /// </summary>
        private bool PasswordsMatch() => ConfirmNewPasswordEntry.Value == NewPasswordEntry.Value;

        /// <summary>
        /// Cell order in this list is the display order, with the requirements note placed between
        /// the confirmation entry and the save button.
        /// </summary>
        public override Task Initialize()
        {
            var listItems = new List<BaseCellViewModel>();
            listItems.Add(CurrentPasswordEntry);
            listItems.Add(NewPasswordEntry);
            listItems.Add(ConfirmNewPasswordEntry);
            listItems.Add(new PasswordRequirementCellViewModel());
            listItems.Add(ButtonEntry);
            
            ListItems = new ObservableCollection<BaseCellViewModel>(listItems);
            return base.Initialize();
        }

        private async Task DoSubmitAsync()
        {
            if (GetAllRequiredEntryFieldsAreValid())
            {
                var customer = SessionProvider.Session.Customer;
                var password = CurrentPasswordEntry.Value;
                var newPassword = NewPasswordEntry.Value;
                var confirmPassword = ConfirmNewPasswordEntry.Value;

                // If the two new passwords differ, the confirmation entry is flagged with its own
                // message and submission stops before any field is cleared.
                if (!newPassword.Equals(confirmPassword, StringComparison.CurrentCulture))
                {
                    ConfirmNewPasswordEntry.IsInvalid = true;
                    ConfirmNewPasswordEntry.ErrorMessage = Strings.Password_does_not_match;
                    return;
                }
                
                // The values were copied into locals above, so clearing the entries here does not
                // change what the request sends.
                CurrentPasswordEntry.Value = string.Empty;
                ConfirmNewPasswordEntry.Value = string.Empty;
                NewPasswordEntry.Value = string.Empty;

                await GetFromApi(async () =>
                {
                    await CustomerService.ResetCustomerPasswordAsync(password, newPassword);

                    UserDialogs.Toast(Strings.Passwowrd_reset_successful);

                    // Saves the new password with the stored user name, so the saved credential
                    // pair matches the changed password.
                    if (Settings.IsStaySignedIn)
                    {
                        await StoreUserCredentialsService.StoreAsync(new RalmevikCredentials
                        {
                            Password = newPassword,
                            Username = Settings.UserName
                        });
                    }


                    await NavigationService.Close(this);
                });
            }
        }

        protected override async Task<AlertConfig> CreateAlertConfig(Exception e)
        {
            // Starts from the base alert and changes only the title and message for the two
            // password-rejection exceptions; any other exception keeps the base text.
            var config = await base.CreateAlertConfig(e);

            switch (e)
            {
                // A forbidden response on this call, which the shop API's client raises as an
                // invalid password, means the current password was rejected, so the generic alert
                // text is replaced.
                case ForbiddenExeption exception:
                case Ralmevik.SAL.Salesforce.InvalidPasswordException:
                    config.Message = Strings.Your_current_password_does_not_match_our_records__Please_try_again_;
                    config.Title = Strings.Oops_Server;
                    break;
            }

            return config;
        }

        #endregion Actions
    }
}
