/*
 * Drives a sign-in screen. The constructor builds the email, password, stay-signed-in, sign-in and
 * forgot-password cells, and `Initialize` lists them in that order. Submitting validates the
 * required fields, reads any guest basket, logs in, merges or transfers that basket, then runs
 * `OnAuthenticationSuccess`. Only if both stages succeed does it store or remove saved credentials
 * according to the stay-signed-in choice, publish a `LoginMessage` and call the subclass's
 * `OnLoginComplete`. Otherwise it logs out through `OnUserLoginFailedAsync`. An unauthorized error
 * offers a password reset, and selecting the reset-prompt cell also opens the forgot-password
 * flow.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Ralmevik.Core.Models;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.Tools.Messages;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO.Salesforce;
using Ralmevik.SAL;
using Ralmevik.SAL.Models;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Account
{
    /// <summary>
    /// The string parameter is an email address used to prefill the email entry.
    /// </summary>
    public abstract class BaseLoginViewModel : BaseListViewModel<string>
    {
        public readonly EntryCellViewModel EmailEntry;
        public readonly PasswordEntryCellViewModel PasswordEntry;

        public readonly ButtonCellViewModel SignInButton;
        public readonly ButtonCellViewModel ForgotPasswordButton;
        /// <summary>
        /// Not assigned in this class. `RemovePasswordPromptCell` checks it for null before
        /// removing it from the list.
        /// </summary>
        protected PasswordResetPromptCellViewModel PasswordResetPromptCellViewModel;

        private readonly StaySignedInCellViewModel
            _rememberMeOptionCell = new StaySignedInCellViewModel();

        private IMvxAsyncCommand _submitCommand;
        private IMvxAsyncCommand _forgotPasswordCommand;
        /// <summary>
        /// Returning true routes cell taps to `ItemSelectedAsync`, which is how the reset-prompt
        /// cell opens the forgot-password flow.
        /// </summary>
        public override bool HandleSelection => true;
        
        
        public BaseLoginViewModel(IAggregatedServices aggregatesServices) : base(aggregatesServices)
        {
            ViewTitle = Strings.Your_Account;

            EmailEntry = EntryCellViewModel.EmailCell(Strings.Email, Strings.Email_Hint, "EMAIL", $"{Strings.Email} {Strings.is_invalid}");
            EmailEntry.BackgroundColor = Colors.White;
            EmailEntry.ContentType = TextContentType.Email;

            PasswordEntry =
                new PasswordEntryCellViewModel(Strings.Password, Strings.Password)
                {
                    InputType = TextInputType.Password,
                    KeyboardAction = KeyboardAction.Next,
                    BackgroundColor = Colors.White
                };

            // Setting these properties again after the initializer means the password keyboard
            // ends with `Done`, not the `Next` set above.
            EmailEntry.InputType = TextInputType.Email;
            PasswordEntry.InputType = TextInputType.Password;
            PasswordEntry.KeyboardAction = KeyboardAction.Done;
            PasswordEntry.ContentType = TextContentType.Password;
            
            

            SignInButton = new ButtonCellViewModel(Strings.Sign_In, SubmitCommand, ButtonStyle.Primary)
            {
                BackgroundColor = Colors.White,
            };

            ForgotPasswordButton = new ButtonCellViewModel(Strings.Forgot_Password, ForgotPasswordCommand,
                ButtonStyle.Text)
            {
                BackgroundColor = Colors.White,
            };

            

            // Prefills from the stored user name. MvvmCross calls `Prepare` after the constructor,
            // so a navigation parameter, even null, replaces this value.
            EmailEntry.Value = Settings.UserName;

        }
        public override void Prepare(string parameter)
        {
            EmailEntry.Value = parameter;
        }

        public override Task Initialize()
        {
            var items = new List<BaseCellViewModel>();
            items.Add(EmailEntry);
            items.Add(PasswordEntry);
            items.Add(_rememberMeOptionCell);
            items.Add(SignInButton);

            items.Add(ForgotPasswordButton);

            ListItems = new ObservableCollection<BaseCellViewModel>(items);

            return base.Initialize();

        }

        protected void RemovePasswordPromptCell()
        {
            Settings.ShowResetPasswordPrompt = false;

            if (PasswordResetPromptCellViewModel != null)
            {
                ListItems.Remove(PasswordResetPromptCellViewModel);
            }
        }

        protected virtual async Task<Basket> GetGuestBasketOrDefaultAsync()
        {
            Basket guestBasket = null;

            // A basket is fetched only for a guest session that has a basket id. Errors are logged
            // and swallowed, so login still proceeds with a null guest basket.
            if (SessionProvider.IsGuestLoggedIn && !string.IsNullOrWhiteSpace(SessionProvider.Session.BasketId))
            {
                try
                {
                    guestBasket = await BasketService.GetCurrentBasketAsync();
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                }
            }

            return guestBasket;
        }
        protected virtual async Task DoSubmitAsync()
        {
            if (GetAllRequiredEntryFieldsAreValid())
            {
                // The credentials and the two locals are captured before the callback clears
                // `PasswordEntry`. They still hold the typed password for login and for storing.
                RalmevikCredentials credentials = new RalmevikCredentials()
                {
                    Username = EmailEntry.Value,
                    Password = PasswordEntry.Value
                };

                var email = EmailEntry.Value;
                var password = PasswordEntry.Value;

                bool success = false;
                bool basketWasMerged = false;

                Session session = null;

                await GetFromApi(async () =>
                    {
                        // The password field is cleared before any network call, so it is empty
                        // whatever the outcome.
                        PasswordEntry.Value = string.Empty;
                        // The guest basket is read before `LoginAsync` runs. When there was none,
                        // null is passed to `MergeOrTransferBasketAsync`.
                        Basket guestBasket = await GetGuestBasketOrDefaultAsync();
                        var currentSession = await AuthenticationService.LoginAsync(email, password);
                        session = currentSession;
                        basketWasMerged = await BasketService.MergeOrTransferBasketAsync(guestBasket);
                        TrackEvent("Click", AnalyticsHelper.SignInEvent);

                        // Set only when login, basket merge and tracking have all completed inside
                        // the callback.
                        success = true;
                    },
                    true,
                    async (UnauthorizedException ex) =>
                    {
                        // Clears the busy state so the dialog can show. "Try Again" leaves the
                        // user to type the password again and "Reset Password" (false) opens the
                        // reset flow; returning false keeps the same wrong password from being
                        // sent again.
                        IsBusy = false;
                        bool result =
                            await UserDialogs.ConfirmAsync(Strings.VerifyEmailAndPassword, Strings.Oops_Server,
                                Strings.Try_Again, Strings.Reset_Password);
                        
                        if (!result)
                        {
                            await DoForgotPassword();
                        }

                        return false;
                    },
                    (SALException ex) =>
                    {
                        // Any other SAL error clears the password field as well.
                        PasswordEntry.Value = string.Empty;
                        return Task.FromResult(false);
                    });

                if (success)
                {
                    // A second stage runs only after login succeeded. If it fails, the overall
                    // attempt is treated as failed.
                    success = await OnAuthenticationSuccess();
                }

                if (success)
                {
                    // Credentials are saved only when stay-signed-in is checked. Otherwise any
                    // previously stored ones are removed.
                    if (_rememberMeOptionCell.IsStaySignedIn)
                    {
                        await StoreUserCredentialsService.StoreAsync(credentials);
                    }
                    else
                    {
                        await StoreUserCredentialsService.RemoveAsync();
                    }

                    Messenger.Publish(new LoginMessage(this, session));
                    await OnLoginComplete(basketWasMerged);
                }
                else
                {
                    // This path is also reached when `LoginAsync` itself failed, so `LogoutAsync`
                    // runs after every unsuccessful attempt.
                    await OnUserLoginFailedAsync();
                }
            }
        }

        protected abstract Task OnLoginComplete(bool basketWasMerged);

        protected virtual Task OnUserLoginFailedAsync()
        {
            return AuthenticationService.LogoutAsync();
        }

        protected override async Task<AlertConfig> CreateAlertConfig(Exception e)
        {
            var alertConfig = await base.CreateAlertConfig(e);

            // The checks are ordered and the first match wins. An unprocessable-entity error is
            // adjusted using the typed email, and only an Unauthorized SAL error gets the
            // invalid-password message.
            if (e is UnprocessableEntityException ex)
            {
                alertConfig = ex.HandleRelateOnlyError(alertConfig, EmailEntry.Value);
            }
            else if (e is SALException exception && exception.StatusCode == HttpStatusCode.Unauthorized)
            {
                alertConfig.Message = Strings.Invalid_Password_Message;
            }

            return alertConfig;
        }

        protected virtual async Task<bool> OnAuthenticationSuccess()
        {
            // The flag turns true only once `RemovePaymentMethodOnLoginAsync` has completed inside
            // the `GetFromApi` callback.
            bool userDataDownloadComplete = false;

            await GetFromApi(async () =>
            {
                await BasketService.RemovePaymentMethodOnLoginAsync();
                userDataDownloadComplete = true;
            });

            return userDataDownloadComplete;
        }

        private Task DoForgotPassword()
        {
            Settings.ShowResetPasswordPrompt = false;
            // Clears the reset-prompt flag and removes the prompt cell from the list before
            // opening the forgot-password screen.
            RemovePasswordPromptCell();

             return NavigationService.Navigate(typeof(ForgotPasswordViewModel));
        }

        public IMvxAsyncCommand SubmitCommand => _submitCommand ?? (_submitCommand = new MvxAsyncCommand(() =>
        {
            return DoSubmitAsync();
        }));

        public IMvxAsyncCommand ForgotPasswordCommand =>
            _forgotPasswordCommand ?? (_forgotPasswordCommand = new MvxAsyncCommand(DoForgotPassword));
        

        public override Task ItemSelectedAsync(BaseCellViewModel item)
        {
            // Tapping the reset-prompt cell takes the forgot-password path. Every other cell falls
            // through to the base selection handling.
            if (item is PasswordResetPromptCellViewModel)
            {
                return DoForgotPassword();
            }

            return base.ItemSelectedAsync(item);
        }
    }
}
