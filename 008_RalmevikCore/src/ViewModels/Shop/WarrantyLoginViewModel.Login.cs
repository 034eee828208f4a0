using System;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using MvvmCross;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Messages;
using Ralmevik.SAL;
using Ralmevik.SAL.Models;

namespace Ralmevik.Core.ViewModels.Shop
{
    /// <summary>
    /// What HandleLogin calls, from its callers: the sign-in button runs HandleLogin in place of
    /// the base login; the login goes through AuthenticationService and answers a status text,
    /// and an active purchaser is a customer with at least one order.
    /// </summary>
    public partial class WarrantyLoginViewModel
    {
        Session _session;

        public WarrantyLoginViewModel(IAggregatedServices services) : base(services) { }

        protected override Task DoSubmitAsync() => HandleLogin();

        protected override Task OnLoginComplete(bool basketWasMerged) => Task.CompletedTask;

        bool Validate() => GetAllRequiredEntryFieldsAreValid();

        /// <summary>Core holds no keyboard service; the view drops the keyboard as the screen changes.</summary>
        void HideSoftKeys() { }

        bool IsLoginButtonEnabled { get; set; } = true;

        string Email => EmailEntry.Value;

        string Password => PasswordEntry.Value;

        /// <summary>Shown under the password entry.</summary>
        string ErrorMessage { get => PasswordEntry.ErrorMessage; set => PasswordEntry.ErrorMessage = value; }

        WarrantyLoginViewModel AccountService => this;

        WarrantyLoginViewModel ShopificationService => this;

        async Task<string> LoginAsync(string email, string password)
        {
            try
            {
                _session = await AuthenticationService.LoginAsync(email, password);
            }
            catch (UnauthorizedException)
            {
                throw new APIErrorException(RequestMessages.UnauthenticatedUserErrorText);
            }
            catch (SALException e)
            {
                throw new APIErrorException(e.Message);
            }
            Messenger.Publish(new LoginMessage(this, _session));
            return _session != null ? RequestMessages.SuccessResponse : RequestMessages.ErrorResponse;
        }

        async Task<bool?> IsUserActivePurchaser()
            => (await OrderService.GetOrdersListAsync(_session.CustomerId, 1, 1))?.TotalResults > 0;

        static class NavigationStackManager
        {
            public static bool HasViewModelInStack(Type type)
                => Mvx.IoCProvider.TryResolve(out IMvxViewPresenter presenter)
                   && presenter is MvxStackViewPresenter stack && stack.Stack.Any(type.IsInstanceOfType);
        }

        class APIErrorException : Exception
        {
            public APIErrorException(string message) : base(message) { }

            public string ExceptionMessage => Message;
        }

        static class RequestMessages
        {
            public const string SuccessResponse = "Success";
            public static string ErrorResponse => Strings.VerifyEmailAndPassword;
            public const string UnauthenticatedUserErrorText = "Unauthenticated";
            public static string ContactUs => Strings.Contact;
        }

        static class UserConstants
        {
            public static string ErrorTryingLogIn => Strings.VerifyEmailAndPassword;
            public static string general_verify_data => Strings.Something_Went_Wrong;
        }
    }

    /// <summary>UserDialogs.Instance, read where the view model's UserDialogs hides the static class.</summary>
    public static class UserDialogsInstance
    {
        extension(IUserDialogs dialogs)
        {
            public IUserDialogs Instance => dialogs;
        }
    }

    /// <summary>Shows the next screen as a modal (true) or pushed (false).</summary>
    public class ShowAsPresentationHint : MvxPresentationHint
    {
        public ShowAsPresentationHint(bool modal) => Modal = modal;

        public bool Modal { get; }
    }

    /// <summary>Home's parameters for warranty registration; none are set by its caller.</summary>
    public class HomeBaseParameters
    {
    }

    /// <summary>Warranty registration, where an active purchaser goes after signing in.</summary>
    public class WarrantyRegistrationViewModel : BaseViewModel<HomeBaseParameters>
    {
        public WarrantyRegistrationViewModel(IAggregatedServices services) : base(services) { }

        public override void Prepare(HomeBaseParameters parameter) { }
    }

    /// <summary>The trade program, where a customer who is no active purchaser goes after signing in.</summary>
    public class TradeProgramViewModel : BaseViewModel
    {
        public TradeProgramViewModel(IAggregatedServices services) : base(services) { }
    }
}
