// Stand-in for Xamarin.Essentials.Permissions and its exceptions: each permission's answer is kept
// in permissions.json in the device folder. A permission never asked for is Unknown; asking shows
// the request on the device stand-in, whose user allows it.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    /// <summary>
    /// Xamarin.Essentials also has Disabled (2) and Restricted (4), which this stub leaves out, so
    /// a stored answer under either name reads back as Unknown.
    /// </summary>
    public enum PermissionStatus
    {
        Unknown = 0,
        Denied = 1,
        Granted = 3
    }

    public class PermissionException : UnauthorizedAccessException
    {
        public PermissionException(string message) : base(message)
        {
        }
    }

    public class FeatureNotSupportedException : NotSupportedException
    {
        public FeatureNotSupportedException(string message) : base(message)
        {
        }
    }

    public static class Permissions
    {
        static readonly KeyValueFile Answers = new KeyValueFile("permissions.json");

        public static Task<PermissionStatus> RequestAsync<TPermission>() where TPermission : BasePermission, new() =>
            new TPermission().RequestAsync();

        public abstract class BasePermission
        {
            string Name => GetType().Name;

            public virtual Task<PermissionStatus> CheckStatusAsync() =>
                Task.FromResult(Enum.TryParse<PermissionStatus>(Answers.Get(Name), out var status) ? status : PermissionStatus.Unknown);

            public virtual async Task<PermissionStatus> RequestAsync()
            {
                var status = await CheckStatusAsync();
                if (status != PermissionStatus.Unknown)
                    return status;
                DeviceLog.Add($"permission asked: {Name}, allowed");
                Answers.Set(Name, PermissionStatus.Granted.ToString());
                return PermissionStatus.Granted;
            }
        }

        public class LocationWhenInUse : BasePermission
        {
        }

        public class LocationAlways : BasePermission
        {
        }

        public class Camera : BasePermission
        {
        }
    }
}
