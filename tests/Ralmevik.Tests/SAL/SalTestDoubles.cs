/*
 * Test doubles for the SAL: an environment config whose two base URLs depend on a name, secure
 * storage held in a dictionary, and a connection provider that always reports being online.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralmevik.SAL;
using Ralmevik.SAL.Interfaces;

namespace Ralmevik.Tests.SAL
{
    /// <summary>
    /// An environment of its own per test: Flurl keeps client settings (and the SAL's error
    /// listener) per base URL, so each test gets hosts no other test uses.
    /// </summary>
    internal class TestEnvironment : BaseEnvironmentConfig
    {
        private readonly string _name;

        public TestEnvironment(string name)
        {
            _name = name;
        }

        public override Uri BaseBoomiUrl => new Uri($"https://integration-{_name}.example/");
        public override Uri BaseSalesforceUrl => new Uri($"https://shop-{_name}.example/");
        /// <summary>
        /// Every key and secret is a fixed string that does not depend on the name.
        /// </summary>
        public override string DROIDRaygunAPIKey => "test";
        public override string IOSRaygunAPIKey => "test";
        public override string UAProductionAppSecret => "test";
        public override string UAProductionAppKey => "test";
        public override string FCMSenderId => "test";
        public override string BoomiUser => "boomi-user";
        public override string BoomiPassword => "boomi-pass";
        public override string SalesforceClientId => "client-123";
    }

    /// <summary>
    /// Secure storage kept in memory.
    /// </summary>
    internal class MemorySecureStorage : ISecureStorageProvider
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public Task StoreAsync(string key, object value)
        {
            // Storing under an existing key replaces the old value.
            _values[key] = value;
            return Task.CompletedTask;
        }

        public Task<T> RetrieveAsync<T>(string key) where T : new() => Task.FromResult(Retrieve<T>(key));

        /// <summary>
        /// A missing key gives default(T), which is null for reference types; a stored value of
        /// another type makes the cast throw InvalidCastException.
        /// </summary>
        public T Retrieve<T>(string key) where T : new() => _values.TryGetValue(key, out var value) ? (T)value : default(T);

        /// <summary>
        /// Returns false when the key was not present.
        /// </summary>
        public Task<bool> RemoveAsync(string key) => Task.FromResult(_values.Remove(key));
    }

    internal class Online : IConnectionStatusProvider
    {
        /// <summary>
        /// Always true, so code that checks connectivity always takes its online path.
        /// </summary>
        public bool IsConnectedToInternet() => true;
    }
}
