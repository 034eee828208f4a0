using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Ralmevik.Core.ViewModels.Account
{
    /// <summary>
    /// Keys of the remote feature switches the account screens read.
    /// </summary>
    public static class ConfigConstants
    {
        public const string ManageMyStore = "manage_my_store";
    }

    /// <summary>
    /// Remote feature switches. The values last fetched are kept in the app's preferences under
    /// "remote_config_" plus the key; a switch never fetched is off.
    /// </summary>
    public static class FirebaseRemoteConfigService
    {
        private const string PreferencePrefix = "remote_config_";

        public static Task<bool> GetConfigurationBoolValueAsync(string key)
        {
            return Task.FromResult(Preferences.Get(PreferencePrefix + key, false));
        }
    }
}
