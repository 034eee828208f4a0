/*
 * Requests a runtime permission only when it is not yet granted, publishes the resulting status as
 * a PermissionChangedMessage when a message hub is registered, and returns the status. On iOS 14
 * and later the request is tracked by polling the status instead of awaiting the request alone.
 */
using System;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Messages;
using Xamarin.Essentials;
using static Xamarin.Essentials.Permissions;

namespace Ralmevik.Core.Tools.Helpers
{
    public static class PermissionHelper
    {
        public static async Task<PermissionStatus> RequestPermissionAsync(BasePermission permission)
        {
            // Stays Unknown if the status check throws; any exception is logged and the last
            // status reached is returned.
            PermissionStatus status = PermissionStatus.Unknown;

            try
            {
                status = await permission.CheckStatusAsync();

                // An already granted permission returns at once, with no request and no message.
                if (status != PermissionStatus.Granted)
                {
                    if (DeviceInfo.Platform == DevicePlatform.iOS && DeviceInfo.Version.Major >= 14)
                    {
                        status = await iOSRequestPermissionAsync(permission);
                    }
                    else
                    {
                        status = await permission.RequestAsync();
                    }

                    // Publish Message Status update
                    if (MvvmCross.Mvx.IoCProvider.TryResolve<IMessageHub>(out var messageHub))
                    {
                        messageHub.Publish(new PermissionChangedMessage(new object(), new Tuple<BasePermission, PermissionStatus>(permission, status)));
                    }
                }
            }
            catch (Exception ex)
            {
                MvvmCross.Mvx.IoCProvider.Resolve<ILogger>().Error(ExceptionTag.App, ex);
            }

            return status;
        }

        static async Task<PermissionStatus> iOSRequestPermissionAsync(BasePermission permission)
        {
            // Not awaited directly; completion is detected by the polling loop below.
            var requestTask = permission.RequestAsync();

            PermissionStatus status;
            // Checks every 50 ms while the status stays Unknown and the request is still pending.
            while ((status = await permission.CheckStatusAsync()) == PermissionStatus.Unknown)
            {
                if (requestTask.IsCompleted)
                {
                    return await requestTask;
                }

                await System.Threading.Tasks.Task.Delay(50);
            }

            // Returns the first status other than Unknown, even while the request task is still
            // pending.
            return status;
        }
    }
}
