/*
 * Drives a sign-up form: it builds a fixed list of entry, toggle and link cells, validates them
 * when the anchor button is pressed, registers the account, then tries to sign in and, if chosen,
 * store the credentials. After registration, a water test cached while the user was a guest is
 * uploaded through a queue of server calls that asks the user to retry or cancel when a step
 * fails. The modal is then closed. Registration errors go through HandleError, which offers to go
 * to sign-in with the typed email. HandleError uses CreateAlertConfig to show a specific message
 * when the email is already taken.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Core.Models.ModelState;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO;
using Ralmevik.DTO.Requests;
using Ralmevik.DTO.Salesforce;
using Ralmevik.SAL;
using Ralmevik.SAL.Salesforce;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Account
{
    public class CreateAccountViewModel : BaseListViewModel
    {
        /// <summary>
        /// Handed to the privacy policy cell built in Initialize, together with the terms command,
        /// so that cell's links open the pages in the app.
        /// </summary>
        IMvxCommand _privacyPolicyCommand;
        IMvxCommand _termsAndConditionCommand;

        private string _anchorButtonTitle;

        public string AnchorButtonTitle
        {
            get => _anchorButtonTitle;
            set => SetProperty(ref _anchorButtonTitle, value);
        }

        MvxAsyncCommand _anchorButtonCommand;
        public MvxAsyncCommand AnchorButtonCommand
        {
            // Created on first read and then reused, so every reader of the property gets the same
            // command instance.
            get => _anchorButtonCommand ?? (_anchorButtonCommand = new MvxAsyncCommand(DoSubmitAsync));
        }

        public readonly EntryCellViewModel FirstNameEntry;
        public readonly EntryCellViewModel LastNameEntry;
        public readonly EntryCellViewModel EmailEntry;
        public readonly PasswordEntryCellViewModel PasswordEntry;
        public readonly PasswordEntryCellViewModel ConfirmPasswordEntry;
        public readonly EntryCellViewModel PhoneNumberEntry;

        private readonly ToggleCellViewModel _rememberMeOptionCell;
        /// <summary>
        /// Starts true, matching the initial value true passed to the toggle cell; each toggle
        /// callback flips it, and DoSubmitAsync reads it to decide whether credentials are stored
        /// after login.
        /// </summary>
        private bool _staySignedIn = true;

        protected IRootStore RootStore;

        public CreateAccountViewModel(IAggregatedServices services, IRootStore rootStore) : base(services)
        {
            ViewTitle = Strings.Create_Account;
            RootStore = rootStore;

            AnchorButtonTitle = Strings.Create_Account;

            _termsAndConditionCommand = new MvxAsyncCommand(DoShowTermsAndConditions);
            _privacyPolicyCommand = new MvxAsyncCommand(DoShowPrivacyPolicy);

            // The pattern accepts only letters, spaces, hyphens, dots and apostrophes; because of
            // the "*" it also matches an empty string, so the regex alone does not make the field
            // required.
            FirstNameEntry = EntryCellViewModel.RequiredCell(Strings.First_Name, Strings.First_Name, "^[a-zA-Z-.' ]*$", $"{Strings.First_Name} {Strings.is_required}");
            FirstNameEntry.InputType = TextInputType.CapSentences;
            FirstNameEntry.KeyboardAction = KeyboardAction.Next;
            FirstNameEntry.ContentType = TextContentType.FirstName;
            FirstNameEntry.MaxLength = 256;

            LastNameEntry = EntryCellViewModel.RequiredCell(Strings.Last_Name, Strings.Last_Name, "^[a-zA-Z-.' ]*$", $"{Strings.Last_Name} {Strings.is_required}");
            LastNameEntry.InputType = TextInputType.CapSentences;
            LastNameEntry.KeyboardAction = KeyboardAction.Next;
            LastNameEntry.ContentType = TextContentType.LastName;
            LastNameEntry.MaxLength = 256;

            EmailEntry = EntryCellViewModel.EmailCell(Strings.Email, Strings.Email, "EMAIL", $"{Strings.Email} {Strings.is_invalid}");
            EmailEntry.KeyboardAction = KeyboardAction.Next;
            EmailEntry.ContentType = TextContentType.Email;
            EmailEntry.MaxLength = 256;

            // The pattern demands at least eight characters with an uppercase letter, a digit and
            // a lowercase letter, and rejects any tab: "Pool2024x" passes, while "pool2024" fails
            // for lack of an uppercase letter.
            PasswordEntry = new PasswordEntryCellViewModel(Strings.Password, Strings.Password, "^(?!.*?\\t)(?=.*?[A-Z])(?=.*?[0-9])(?=.*?[a-z]).{8,}$", Strings.Invalid_Password);
            PasswordEntry.InputType = TextInputType.NewPassword;
            PasswordEntry.KeyboardAction = KeyboardAction.Next;

            // No pattern is given here; the only check that comes from this code is
            // PasswordsMatch, which compares the two cells' current values whenever validation
            // runs.
            ConfirmPasswordEntry = new PasswordEntryCellViewModel(Strings.Confirm_Password, Strings.Confirm_Password, null, Strings.Invalid_Password,
                                        new ExternalValidator(PasswordsMatch, Strings.Password_confirmation_must_match));
            ConfirmPasswordEntry.InputType = TextInputType.Password;
            ConfirmPasswordEntry.KeyboardAction = KeyboardAction.Next;

            // Optional phone: an optional "+" with one or two digits and a space, then 3-3-4
            // digits, optional brackets round the area code and optional space, dot or hyphen
            // separators; "(555) 123-4567" and "+1 555.123.4567" both match.
            PhoneNumberEntry = new EntryCellViewModel(Strings.Phone_Number, Strings.Phone_Number, "^(\\+\\d{1,2}\\s)?\\(?\\d{3}\\)?[\\s.-]?\\d{3}[\\s.-]?\\d{4}$", Strings.Invalid_Phone_Number, isRequired: false);
            PhoneNumberEntry.InputType = TextInputType.Phone;
            PhoneNumberEntry.KeyboardAction = KeyboardAction.Done;
            PhoneNumberEntry.ContentType = TextContentType.Phone;

            _rememberMeOptionCell = new ToggleCellViewModel(Strings.StaySignedIn, string.Empty, true, ToggleStaySignedIn, TextStyleEnum.Regular);
        }

        private void ToggleStaySignedIn(ToggleCellViewModel vm)
        {
            _staySignedIn = !_staySignedIn;
        }

        /// <summary>
        /// Plain string equality, so two null values also count as matching.
        /// </summary>
        private bool PasswordsMatch() => ConfirmPasswordEntry.Value == PasswordEntry.Value;

        private async Task DoShowPrivacyPolicy() => await OpenUrlHelper.OpenUrlInAppAsync(new Uri("http://www.aquashop.example/app-privacyandsecuritypolicies.htm"));

        private async Task DoShowTermsAndConditions() => await OpenUrlHelper.OpenUrlInAppAsync(new Uri("http://www.aquashop.example/app-mobile-terms.htm"));

        public override async Task Initialize()
        {
            await base.Initialize();

            var passwordRequirement = new PasswordRequirementCellViewModel();

            // The list order is the on-screen order; the password requirement cell sits between
            // the password and its confirmation.
            var list = new List<BaseCellViewModel>
            {
                new CreateAccountHeaderCellViewModel(),
                FirstNameEntry,
                LastNameEntry,
                EmailEntry,
                PasswordEntry,
                passwordRequirement,
                ConfirmPasswordEntry,
                PhoneNumberEntry,
                _rememberMeOptionCell,
                new PrivacyPolicyCellViewModel(_privacyPolicyCommand, _termsAndConditionCommand)
            };

            ListItems = new System.Collections.ObjectModel.ObservableCollection<BaseCellViewModel>(list);
        }

        protected async Task DoSubmitAsync()
        {
            // Required and optional cells must all be valid; otherwise nothing is sent.
            if (GetAllRequiredEntryFieldsAreValid() && GetAllOptionalEntryFieldsAreValid())
            {
                // The values are copied before the API call because the password cells are cleared
                // inside it, and the login and stored credentials still need the typed password.
                var fName = FirstNameEntry.Value;
                var lname = LastNameEntry.Value;
                var email = EmailEntry.Value;
                var password = PasswordEntry.Value;
                var confirmPassword = ConfirmPasswordEntry.Value;
                var phone = PhoneNumberEntry.Value;

                await GetFromApi(async () =>
                {
                    // Only dots are removed from the phone: "555.123.4567" becomes "5551234567",
                    // "(555) 123-4567" is sent unchanged, and a null phone stays null.
                    var registrationModel = new RegistrationRequest
                    {
                        FirstName = fName,
                        LastName = lname,
                        Email = email,
                        Password = password,
                        PasswordConfirmation = confirmPassword,
                        PhoneNumber = phone?.Replace(".", string.Empty)
                    };

                    // The store id is attached only when one is set, and it is reset to null after
                    // a successful registration so it is not sent with a later one.
                    if (!string.IsNullOrEmpty(Settings.MyStoreId))
                    {
                        registrationModel.MyStoreId = Settings.MyStoreId;
                    }

                    await AuthenticationService.RegisterAsync(registrationModel);

                    TrackEvent("Click", AnalyticsHelper.CreateAccountEvent);

                    // Reached only after RegisterAsync returns; if registration throws, the form
                    // keeps both passwords for another attempt.
                    PasswordEntry.Value = string.Empty;
                    ConfirmPasswordEntry.Value = string.Empty;
                    Settings.MyStoreId = null;
                    
                    // A failed sign-in is logged and swallowed, so an account that was created
                    // still goes on to OnAccountCreatedAsync and the modal closes.
                    try
                    {
                        // Uses the captured password, because PasswordEntry was emptied just
                        // above.
                        var loginResponse = await AuthenticationService.LoginAsync(email, password);
                        // Credentials are stored only when login returned a response and the
                        // stay-signed-in flag is still on.
                        if (loginResponse != null && _staySignedIn)
                        {
                            var credentials = new RalmevikCredentials
                            {
                                Username = EmailEntry.Value,
                                Password = password
                            };
                            await StoreUserCredentialsService.StoreAsync(credentials);
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Error(e);
                    }

                    await OnAccountCreatedAsync();
                }, true, null, e => HandleError(e), e => HandleError(e));
            }
        }

        /// <summary>
        /// Returns true only when a cached guest test was found and BackFillGuestAccountAsync
        /// completed; the water test cache is cleared either way, and the modal is closed after
        /// GetFromApi returns.
        /// </summary>
        protected virtual async Task<bool> OnAccountCreatedAsync()
        {
            var localProfilesUploaded = false;
            await GetFromApi(async () =>
            {
                // Only the first cached state is uploaded; clearing the store afterwards drops any
                // others.
                var waterTestState = (await RootStore.WaterTestStateStore.GetAllAsync()).FirstOrDefault();
                if (waterTestState != null)
                {
                    await BackFillGuestAccountAsync(waterTestState);
                    localProfilesUploaded = true;
                }
                await RootStore.WaterTestStateStore.ClearCacheAsync();
            });      
            
            await NavigationService.ChangePresentation(new Routing.Presentation.CloseModalPresentationHint());
            return localProfilesUploaded;
        }

        /// <summary>
        /// The queued steps clear the local caches, create the pool profile, then submit the water
        /// test. The state object and pProfile are already held in memory, so clearing the stores
        /// in the first step does not lose the data being sent.
        /// </summary>
        public Task BackFillGuestAccountAsync(WaterTestState waterTestState)
        {
            var pProfile = waterTestState.PoolProfile;
            var backfillTestErrorMessage = Strings.Login_was_successful_but_we_were_unable_to_submit_your_test_data__would_you_like_to_try_again_;
            var operations = new ApiOperationQueue(Logger);
            // This cache-clearing step is given a null error message, unlike the two server calls.
            operations.Enqueue(
                new OperationTask(() => Task.WhenAll(RootStore.TreatmentPlanStore.ClearCacheAsync(), 
                                                     RootStore.TreatmentStepStore.ClearCacheAsync(),
                                                     RootStore.DefaultPoolProfileStore.ClearCacheAsync(),
                                                     RootStore.WaterTestStateStore.ClearCacheAsync()), null));
            operations.Enqueue(
                new OperationTask(
                    action: async () => pProfile = await PoolProfileService.CreatePoolProfileAsync(pProfile),
                    errorMessage: backfillTestErrorMessage));
            operations.Enqueue(new OperationTask(
                action: () =>
                    WaterTestService.SubmitWaterTestAsync(
                        waterTestState.Ph,
                        waterTestState.FreeAvailableChlorine,
                        waterTestState.TotalAlkalinity,
                        waterTestState.CyanuricAcid,
                        waterTestState.TotalAvailableChlorine,
                        waterTestState.CalciumHardness,
                        waterTestState.Phosphates,
                        waterTestState.TotalDissolvedSolids,
                        waterTestState.Iron,
                        waterTestState.Copper,
                        pProfile.Id,
                        waterTestState.Biguanides,
                        waterTestState.BlackAlgae,
                        waterTestState.CloudyHazyWater,
                        waterTestState.DarkOilyWaterRing,
                        waterTestState.DirtyFilter,
                        waterTestState.FreshFill,
                        waterTestState.GreenYellowBrownAlgae,
                        waterTestState.Salt,
                        waterTestState.ScaleFormation,
                        waterTestState.SurfaceStains,
                        waterTestState.WaterFoaming,
                        waterTestState.Bromine),
                errorMessage: backfillTestErrorMessage));

            // When a step fails, the user is asked to try again with the step's error message;
            // Cancel clears the queue, and the user's answer is returned to
            // ProcessOperationsAsync.
            return operations.ProcessOperationsAsync(async (t, e) =>
            {
                var result = await UserDialogs.ConfirmAsync(t.ErrorMessage, Strings.Oops_Server, Strings.Try_Again, Strings.Cancel);
                if (!result)
                {
                    operations.Clear();
                }
                return result;
            });
        }

        /// <summary>
        /// For LoginAlreadyInUseException, the base config is replaced with the email-taken title
        /// and message; any other error keeps the base config.
        /// </summary>
        protected override async Task<AlertConfig> CreateAlertConfig(Exception e)
        {
            var alertConfig = await base.CreateAlertConfig(e);

            if (e is LoginAlreadyInUseException)
            {
                alertConfig = new Acr.UserDialogs.AlertConfig
                {
                    Title = Strings.Oops_Server,
                    Message = Strings.CreateAccountEmailExists
                };
            }
               
            return alertConfig;
        }

        /// <summary>
        /// Every error is shown with Sign In and Cancel buttons. Sign In closes this modal first,
        /// then opens LoginViewModel with the typed email as its parameter. The method returns true
        /// in all cases.
        /// </summary>
        protected async Task<bool> HandleError(Exception e)
        {
            var alertConfig = await CreateAlertConfig(e);

            var result = await UserDialogs.ConfirmAsync(alertConfig.Message, alertConfig.Title, Strings.Sign_In, Strings.Cancel);

            if (result)
            {
                await NavigationService.ChangePresentation(new Routing.Presentation.CloseModalPresentationHint());

                await NavigationService.Navigate<LoginViewModel, string>(EmailEntry.Value);
            }

            return true;
        }
    }
}
