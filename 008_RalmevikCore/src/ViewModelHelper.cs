using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using MvvmCross;
using Ralmevik.Core.Tools;

namespace Ralmevik.Core
{
    /// <summary>
    /// Error handling the device screens share.
    /// </summary>
    public static class ViewModelHelper
    {
        /// <summary>
        /// Tells the user about a device failure: the Strings text under the key (the key itself
        /// without one), with the device's own message below it when there is one.
        /// </summary>
        public static Task HandleDeviceError(Exception deviceError, string key)
        {
            var text = Strings.ResourceManager.GetString(key, Strings.Culture) ?? key;
            var message = deviceError == null ? text : text + "\n" + deviceError.Message;
            return Mvx.IoCProvider.Resolve<IUserDialogs>().AlertAsync(message, Localization.Load().Device, "OK");
        }
    }
}
