// Stand-in for Java.Util (Calendar, Date), Java.Security.KeyStore and Javax.Crypto.Spec: the
// key store keeps secret-key entries in memory and reads/writes them as lines of
// "alias base64" through the streams the app opens.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Java.Util
{
    public enum CalendarField
    {
        Year = 1,
        Month = 2,
        DayOfMonth = 5,
        HourOfDay = 11,
        Minute = 12,
        Second = 13,
    }

    public class Calendar : Java.Lang.Object
    {
        public const int Sunday = 1, Monday = 2, Tuesday = 3, Wednesday = 4, Thursday = 5, Friday = 6, Saturday = 7;

        DateTime _time;

        Calendar(DateTime time) { _time = time; }

        public static Calendar Instance => new Calendar(DateTime.Now);

        public static Calendar GetInstance() => Instance;

        public Date Time
        {
            get => new Date(new DateTimeOffset(_time).ToUnixTimeMilliseconds());
            set => _time = DateTimeOffset.FromUnixTimeMilliseconds(value.Time).LocalDateTime;
        }

        public long TimeInMillis
        {
            get => new DateTimeOffset(_time).ToUnixTimeMilliseconds();
            set => _time = DateTimeOffset.FromUnixTimeMilliseconds(value).LocalDateTime;
        }

        public int Get(CalendarField field)
        {
            switch (field)
            {
                case CalendarField.Year: return _time.Year;
                case CalendarField.Month: return _time.Month - 1;
                case CalendarField.DayOfMonth: return _time.Day;
                case CalendarField.HourOfDay: return _time.Hour;
                case CalendarField.Minute: return _time.Minute;
                case CalendarField.Second: return _time.Second;
                // Any other field gives 0 here. java.util.Calendar computes every field, and
                // throws for an index outside its field range.
                default: return 0;
            }
        }

        /// <summary>
        /// A Java Calendar is lenient by default and rolls out-of-range values over, so month 12
        /// becomes January of the next year. Here the DateTime constructor throws
        /// ArgumentOutOfRangeException for such values instead, and it also drops the milliseconds.
        /// </summary>
        public void Set(int year, int month, int day) => _time = new DateTime(year, month + 1, day, _time.Hour, _time.Minute, _time.Second);
    }

    /// <summary>A moment as milliseconds since 1970 (UTC), as java.util.Date holds it.</summary>
    public class Date : Java.Lang.Object
    {
        public Date() : this(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()) { }

        public Date(long time) { Time = time; }

        public long Time { get; set; }
    }
}

namespace Javax.Crypto
{
    public interface ISecretKey : Android.Runtime.IJavaObject
    {
        byte[] GetEncoded();
    }
}

namespace Javax.Crypto.Spec
{
    public class SecretKeySpec : Java.Lang.Object, Javax.Crypto.ISecretKey
    {
        readonly byte[] _key;

        public SecretKeySpec(byte[] key, string algorithm)
        {
            _key = (byte[])key.Clone();
            Algorithm = algorithm;
        }

        public string Algorithm { get; }

        public byte[] GetEncoded() => (byte[])_key.Clone();
    }
}

namespace Java.Security
{
    public class KeyStoreException : Java.Lang.Exception
    {
        public KeyStoreException(string message) : base(message) { }
    }

    public class KeyStore : Java.Lang.Object
    {
        readonly Dictionary<string, byte[]> _entries = new Dictionary<string, byte[]>();
        bool _loaded;

        KeyStore(string type) { Type = type; }

        public string Type { get; }

        public static string DefaultType => "BKS";

        /// <summary>
        /// This stub accepts any type string. Java's KeyStore.getInstance throws KeyStoreException
        /// for a type that no provider supports.
        /// </summary>
        public static KeyStore GetInstance(string type) => new KeyStore(type);

        /// <summary>
        /// The password is never checked here. A Java key store uses it to verify the data's
        /// integrity and throws an IOException when it is wrong.
        /// </summary>
        public void Load(Stream stream, char[] password)
        {
            _entries.Clear();
            _loaded = true;
            if (stream == null)
                return;
            using var reader = new StreamReader(stream, Encoding.UTF8, false, 1024, leaveOpen: true);
            string line;
            var any = false;
            while ((line = reader.ReadLine()) != null)
            {
                any = true;
                var space = line.IndexOf(' ');
                try
                {
                    if (space <= 0)
                        throw new FormatException();
                    _entries[Uri.UnescapeDataString(line.Substring(0, space))] = Convert.FromBase64String(line.Substring(space + 1));
                }
                catch (FormatException)
                {
                    // As a key store does with data of another format: an I/O error, and the
                    // store stays uninitialised.
                    _entries.Clear();
                    _loaded = false;
                    throw new Java.IO.IOException("Invalid key store format");
                }
            }
            if (!any)
                throw new Java.IO.EOFException("empty key store");
        }

        public void Store(Stream stream, char[] password)
        {
            CheckLoaded();
            using var writer = new StreamWriter(stream, new UTF8Encoding(false), 1024, leaveOpen: true);
            foreach (var entry in _entries)
                writer.WriteLine(Uri.EscapeDataString(entry.Key) + " " + Convert.ToBase64String(entry.Value));
        }

        void CheckLoaded()
        {
            if (!_loaded)
                throw new KeyStoreException("Uninitialized keystore");
        }

        public bool ContainsAlias(string alias)
        {
            CheckLoaded();
            return _entries.ContainsKey(alias);
        }

        public void DeleteEntry(string alias)
        {
            CheckLoaded();
            _entries.Remove(alias);
        }

        public IEntry GetEntry(string alias, IProtectionParameter protParam)
        {
            CheckLoaded();
            return _entries.TryGetValue(alias, out var data) ? new SecretKeyEntry(new Javax.Crypto.Spec.SecretKeySpec(data, "RAW")) : null;
        }

        public void SetEntry(string alias, IEntry entry, IProtectionParameter protParam)
        {
            CheckLoaded();
            // Any entry that is not a SecretKeyEntry is dropped here without an error. Java's key
            // store either stores other entry types or throws KeyStoreException.
            if (entry is SecretKeyEntry secret)
                _entries[alias] = secret.SecretKey.GetEncoded();
        }

        public interface IEntry : Android.Runtime.IJavaObject { }

        public interface IProtectionParameter : Android.Runtime.IJavaObject { }

        public class PasswordProtection : Java.Lang.Object, IProtectionParameter
        {
            public PasswordProtection(char[] password) { }
        }

        public sealed class SecretKeyEntry : Java.Lang.Object, IEntry
        {
            public SecretKeyEntry(Javax.Crypto.ISecretKey secretKey) { SecretKey = secretKey; }

            public Javax.Crypto.ISecretKey SecretKey { get; }
        }
    }
}
