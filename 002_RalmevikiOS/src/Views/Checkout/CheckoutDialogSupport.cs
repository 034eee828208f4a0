// What the checkout dialogs (secure-code info, store pickup) call.
using System.Windows.Input;
using Ralmevik.iOS.CustomControls;
using UIKit;

namespace Ralmevik.iOS.Views.Checkout
{
    /// <summary>The colours and fonts the checkout dialogs are styled with.</summary>
    public static class CheckoutStyle
    {
        public static class Color
        {
            public static UIColor FENRETIAMediumBlue => UIColor.FromRGB(0, 92, 169);
            public static UIColor Iron => UIColor.FromRGB(213, 216, 220);
        }

        public static class Font
        {
            public static UIFont FENRETIABody => UIFont.SystemFontOfSize(17);
        }
    }

    public static class CommandButtonBindingExtensions
    {
        /// <summary>A tap on the button runs the view model's command.</summary>
        public static void SetBinding(this object viewModel, RoundedCornerButton button, ICommand command)
            => button.Command = command;
    }
}

namespace Ralmevik.Core.Events.Messages.Checkout
{
    /// <summary>Asks the dialog on screen to close.</summary>
    public class CloseDialogEvent : MvvmCross.Plugin.Messenger.MvxMessage
    {
        public CloseDialogEvent(object sender) : base(sender)
        {
        }
    }
}
