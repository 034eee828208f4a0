/*
 * Holds the bindable state of a checkout button row: the command run on tap, its title, an enabled
 * flag, a text color and an optional message block with its own sign-in and join commands. Every
 * property writes its backing field through SetProperty, so bound views hear of changes. Two
 * constructors fill it. The short one sets the checkout command, the title and both message
 * titles, and leaves the message flag false and the sign-in and join commands null. The longer one
 * also sets those three.
 */
using Ralmevik.Core.Tools;
using MvvmCross.Commands;
using Newtonsoft.Json;
using Ralmevik.Core.Interfaces;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class SecureCheckoutButtonCellViewModel : BaseCellViewModel
    {
        private IMvxAsyncCommand _secureCheckoutCommand;
        private System.Drawing.Color _textColor;
        private bool _canCheckOut;
        private bool _doDisplayABHMessage;
        private string _signinTitle;
        private string _joinInTitle;
        private string _buttonTitle;
        private IMvxAsyncCommand _signInCommand;
        private IMvxAsyncCommand _joinFreeCommand;

        public IMvxAsyncCommand SecureCheckoutCommand
        {
            get => _secureCheckoutCommand;
            set => SetProperty(ref _secureCheckoutCommand, value);
        }

        public System.Drawing.Color TextColor
        {
            get => _textColor;
            set => SetProperty(ref _textColor, value);
        }

        public bool CanCheckOut
        {
            get => _canCheckOut;
            set => SetProperty(ref _canCheckOut, value);
        }

        public bool DoDisplayABHMessage
        {
            get => _doDisplayABHMessage;
            set => SetProperty(ref _doDisplayABHMessage, value);
        }

        public string SigninTitle
        {
            get => _signinTitle;
            set => SetProperty(ref _signinTitle, value);
        }

        public string JoinInTitle
        {
            get => _joinInTitle;
            set => SetProperty(ref _joinInTitle, value);
        }

        public string ButtonTitle
        {
            get => _buttonTitle;
            set => SetProperty(ref _buttonTitle, value);
        }

        public IMvxAsyncCommand SignInCommand
        {
            get => _signInCommand;
            set => SetProperty(ref _signInCommand, value);
        }

        public IMvxAsyncCommand JoinFreeCommand
        {
            get => _joinFreeCommand;
            set => SetProperty(ref _joinFreeCommand, value);
        }

        /// <summary>
        /// CanCheckOut starts true here and in the other constructor. Neither constructor sets
        /// TextColor, so it stays default(Color), which is Color.Empty, until a caller assigns it.
        /// </summary>
        public SecureCheckoutButtonCellViewModel(IMvxAsyncCommand checkoutCommand,string title = "  Secure Checkout")
        {
            SecureCheckoutCommand = checkoutCommand;

            CanCheckOut = true;

            ButtonTitle = title;
            SigninTitle = Strings.ABH_Buy_Options_SignedIn_String;
            JoinInTitle =  Strings.ABH_Buy_Options_Not_Signed_String;
        }

        /// <summary>
        /// Repeats the short constructor's assignments instead of chaining to it, so a changed
        /// default must be edited in both places.
        /// </summary>
        public SecureCheckoutButtonCellViewModel(IMvxAsyncCommand checkoutCommand,bool displayABHMessage,IMvxAsyncCommand signInCommand,IMvxAsyncCommand joinFreeCommand,string title = "  Secure Checkout")
        {
            SecureCheckoutCommand = checkoutCommand;

            CanCheckOut = true;

            ButtonTitle = title;
            SigninTitle = Strings.ABH_Buy_Options_SignedIn_String;
            JoinInTitle =  Strings.ABH_Buy_Options_Not_Signed_String;

            // Only this constructor can turn the message on; with the short one
            // DoDisplayABHMessage stays false.
            DoDisplayABHMessage = displayABHMessage;

            SignInCommand = signInCommand;
            JoinFreeCommand = joinFreeCommand;
        }
    }
}
