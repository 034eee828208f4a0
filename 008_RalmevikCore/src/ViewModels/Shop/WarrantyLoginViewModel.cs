/*
 * Handles the warranty login attempt. It validates the form, logs in through the account service,
 * then routes by whether the user is an active purchaser. An active purchaser returns to a
 * warranty registration screen already in the stack, or else is sent to a new one. Other users go
 * to the trade program screen. In both cases this screen leaves the back stack. A failed login or
 * an exception sets ErrorMessage and re-enables the button.
 */
using System.Threading.Tasks;
using MvvmCross.Logging;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Messages;
using Ralmevik.SAL;
using Ralmevik.Core.Interfaces;
using Acr.UserDialogs;
using Ralmevik.Core.Routing.Presentation;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.DTO.Constants;
using System;
using Ralmevik.DTO;

namespace Ralmevik.Core.ViewModels.Shop
{
    public partial class WarrantyLoginViewModel : BaseLoginViewModel
    {
        async Task HandleLogin()
        {
            if (Validate())
            {
                HideSoftKeys();
                // Disabled for the whole request so repeated taps cannot start parallel logins. It
                // is turned back on only after a failed login or an error. After a successful
                // login the screen is left, so it stays off.
                IsLoginButtonEnabled = false;

                UserDialogs.Instance.ShowLoading();
                try
                {
                    string isLogged = await AccountService.LoginAsync(Email, Password);
                    // Success is detected by comparing the returned string to SuccessResponse; any
                    // other string counts as a failed login.
                    if (isLogged == RequestMessages.SuccessResponse)
                    {
                        var userisActive = await ShopificationService.IsUserActivePurchaser();

                        // Anything other than true sends the user to the trade program screen.
                        if (userisActive == true)
                        {
                            // Popping back avoids opening a second registration screen when one is
                            // already in the stack.
                            if (NavigationStackManager.HasViewModelInStack(typeof(WarrantyRegistrationViewModel)))
                            {
                                await NavigationService.ChangePresentation(new PopToViewModelPresentationHint(typeof(WarrantyRegistrationViewModel)));
                            }
                            else
                            {
                                // The registration screen receives default-constructed parameters.
                                HomeBaseParameters parameters = new HomeBaseParameters();

                                await NavigationService.ChangePresentation(new ShowAsPresentationHint(true));
                                await NavigationService.Navigate<WarrantyRegistrationViewModel, HomeBaseParameters>(parameters, default(IMvxBundle));
                                // The login screen is removed only after the registration screen
                                // has been navigated to, so the stack still has a screen to show.
                                await NavigationService.ChangePresentation(new RemoveViewModelFromBackStackHint(typeof(WarrantyLoginViewModel)));


                            }
                        }
                        else
                        {
                            await NavigationService.Navigate<TradeProgramViewModel>();
                            await NavigationService.ChangePresentation(new RemoveViewModelFromBackStackHint(typeof(WarrantyLoginViewModel)));
                        }
                    }
                    else
                    {
                        IsLoginButtonEnabled = true;
                        ErrorMessage = RequestMessages.ErrorResponse;
                    }
                }
                catch (APIErrorException ex)
                {
                    // An unauthenticated-user message is replaced by the generic log-in error. Any
                    // other API error shows its ExceptionMessage followed by the contact-us text.
                    ErrorMessage = ex.Message == RequestMessages.UnauthenticatedUserErrorText
                       ? UserConstants.ErrorTryingLogIn
                       : $"{ex.ExceptionMessage} { RequestMessages.ContactUs }";
                    IsLoginButtonEnabled = true;
                }
                catch (Exception)
                {
                    ErrorMessage = RequestMessages.ErrorResponse;
                    IsLoginButtonEnabled = true;
                }
                finally
                {
                    // Runs on success and on every failure, so the loading overlay is always
                    // dismissed. Exceptions of any kind are handled by the catch blocks above
                    // before it runs.
                    UserDialogs.Instance.HideLoading();
                }

            }
            else
            {
                // A failed validation only sets a message; the button state is not changed and no
                // loading overlay is shown.
                ErrorMessage = UserConstants.general_verify_data;
            }
        }
    }
}
