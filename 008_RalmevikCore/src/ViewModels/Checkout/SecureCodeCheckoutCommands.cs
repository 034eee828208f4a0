using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Checkout
{
    /// <summary>The checkout command the secure-code dialog's update button runs.</summary>
    public class SecureCodeCheckoutCommands
    {
        public SecureCodeCheckoutCommands(IMvxAsyncCommand buttonTappedCommand)
        {
            ButtonTappedCommand = buttonTappedCommand;
        }

        public IMvxAsyncCommand ButtonTappedCommand { get; }
    }
}
