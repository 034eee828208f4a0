/*
 * Opens the phone dialer for a number and turns each failure into a logged entry and an alert
 * dialog.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Ralmevik.Core.Interfaces;
using MvvmCross;
using Xamarin.Essentials;

namespace Ralmevik.Core.Tools.Helpers
{
    public static class PhoneCallHelper
    {
        private static ILogger _logger => Mvx.IoCProvider.Resolve<ILogger>();

        /// <summary>
        /// Returns a completed task after the dialer opens, or the alert's task on failure.
        /// </summary>
        public static Task MakePhoneCall(string number)
        {
            try
            {
                PhoneDialer.Open(number);
                return Task.CompletedTask;
            }
            catch (ArgumentNullException ex)
            {
                _logger.Error(ex);
                return UserDialogs.Instance.AlertAsync(Strings.Invalid_Phone_Number, Strings.Oops_Client, null, default);
            }
            catch (FeatureNotSupportedException ex)
            {
                // Devices without calling support are logged as a warning only, not as an error.
                _logger.Warn(nameof(PhoneCallHelper), ex.Message);
                return UserDialogs.Instance.AlertAsync(Strings.Phone_call_is_not_supported_on_this_device, Strings.Oops_Client, null, default);
            }
            catch (Exception ex)
            {
                // Any other exception falls back to the generic alert.
                _logger.Error(ex);
                return UserDialogs.Instance.AlertAsync(Strings.Something_Went_Wrong, Strings.Oops_Client, null, default);
            }
        }
    }
}
