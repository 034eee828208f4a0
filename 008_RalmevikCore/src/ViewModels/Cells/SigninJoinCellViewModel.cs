/*
 * Builds a row with sign-in and join buttons whose styles follow the user's membership and
 * warranty flags. The commands, the enabled flag and the message can be set but not read back
 * through these properties.
 */
using Ralmevik.Core.Tools.Enums;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class SigninJoinCellViewModel : BaseCellViewModel
    {
        public ButtonStyle JoinButtonStyle { get; }

        public ButtonStyle SignInButtonStyle { get; }

        public string SignInButtonTitle { get; }

        public string JoinFreeButtonTitle { get; }

        private IMvxAsyncCommand _SignInCommand;
        public IMvxAsyncCommand SignInCommand
        {
            set { SetProperty(ref _SignInCommand, value); }
        }

        private IMvxAsyncCommand _JoinFreeCommand;
        public IMvxAsyncCommand JoinFreeCommand
        {
            set { SetProperty(ref _JoinFreeCommand, value); }
        }

        private bool _IsEnabled;
        public bool IsEnabled
        {
            set { SetProperty(ref _IsEnabled, value); }
        }

        private string _Message;
        public string Message
        {
            set { SetProperty(ref _Message, value); }
        }

        public SigninJoinCellViewModel(IMvxAsyncCommand signInCommand, IMvxAsyncCommand joinFreeCommand, bool hasAccuBlueMemeberShip, bool hasWarranty)
        {
            SignInCommand = signInCommand;

            JoinFreeCommand = joinFreeCommand;

            // The join style is passed true unless the user already has the membership.
            JoinButtonStyle = ButtonStyle.ContainmentButton(!hasAccuBlueMemeberShip);

            // Example: warranty true and membership false gives !true || false, which is false.
            // Every other pair of flags gives true.
            SignInButtonStyle = ButtonStyle.ContainmentButton(!hasWarranty || hasAccuBlueMemeberShip);

            // Both titles are fixed, get-only and set once here.
            SignInButtonTitle = "Sign In";
            JoinFreeButtonTitle = "Join for FREE";
        }
    }
}
