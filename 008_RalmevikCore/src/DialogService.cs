using System.Threading.Tasks;
using Acr.UserDialogs;
using MvvmCross;

namespace Ralmevik.Core
{
    /// <summary>
    /// Dialogs of the Bluetooth device screens, shown through the app's IUserDialogs.
    /// </summary>
    public class DialogService
    {
        public static DialogService Instance { get; } = new DialogService();

        IUserDialogs Dialogs => Mvx.IoCProvider.Resolve<IUserDialogs>();

        public void ShowLoading(string title) => Dialogs.ShowLoading(title);

        /// <summary>
        /// True when the user taps okText. cancelable says whether a tap outside may dismiss it;
        /// the app's dialogs are only closed by their buttons.
        /// </summary>
        public Task<bool> ShowPopup(string title, string message, string okText, string cancelText, bool cancelable = true)
            => Dialogs.ConfirmAsync(message, title, okText, cancelText);
    }
}
