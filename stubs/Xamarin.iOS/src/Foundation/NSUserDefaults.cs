// Stand-in for Foundation.NSUserDefaults (kept in a JSON file under the user's data folder, one
// per suite), NSCoder, NSKeyedArchiver/NSKeyedUnarchiver, NSLocale, NSTimeZone,
// NSDateComponents and NSProcessInfo.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using ObjCRuntime;

namespace Foundation
{
	[Register ("NSUserDefaults", true)]
	public class NSUserDefaults : NSObject
	{
		static NSUserDefaults standard;
		readonly string file;
		readonly Dictionary<string, JsonElement> values = new Dictionary<string, JsonElement> ();
		readonly Dictionary<string, NSObject> registered = new Dictionary<string, NSObject> ();

		public NSUserDefaults (string suiteName) : this (suiteName, NSUserDefaultsType.SuiteName) { }

		public NSUserDefaults (string name, NSUserDefaultsType type)
		{
			var dir = Environment.GetEnvironmentVariable ("IOS_STANDIN_DATA")
				?? Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "ios-standin", NSBundle.MainBundle.BundleIdentifier);
			Directory.CreateDirectory (dir);
			file = Path.Combine (dir, (string.IsNullOrEmpty (name) ? "standard" : name) + ".defaults.json");
			if (File.Exists (file)) {
				try {
					using var doc = JsonDocument.Parse (File.ReadAllText (file));
					foreach (var p in doc.RootElement.EnumerateObject ())
						values [p.Name] = p.Value.Clone ();
				} catch (JsonException) {
				}
			}
		}

		public static NSUserDefaults StandardUserDefaults => standard ??= new NSUserDefaults (null, NSUserDefaultsType.SuiteName);

		public static void ResetStandardUserDefaults () => standard = null;

		void Save ()
		{
			lock (values) {
				using var stream = new MemoryStream ();
				using (var w = new Utf8JsonWriter (stream, new JsonWriterOptions { Indented = true })) {
					w.WriteStartObject ();
					foreach (var kv in values) {
						w.WritePropertyName (kv.Key);
						kv.Value.WriteTo (w);
					}
					w.WriteEndObject ();
				}
				File.WriteAllBytes (file, stream.ToArray ());
			}
		}

		void Put (string key, Action<Utf8JsonWriter> write)
		{
			using var stream = new MemoryStream ();
			using (var w = new Utf8JsonWriter (stream))
				write (w);
			using var doc = JsonDocument.Parse (stream.ToArray ());
			lock (values)
				values [key] = doc.RootElement.Clone ();
			Save ();
		}

		bool TryGet (string key, out JsonElement value)
		{
			lock (values)
				return values.TryGetValue (key, out value);
		}

		public void SetString (string value, string defaultName)
		{
			if (value is null)
				RemoveObject (defaultName);
			else
				Put (defaultName, w => w.WriteStringValue (value));
		}

		public void SetInt (nint value, string defaultName) => Put (defaultName, w => w.WriteNumberValue ((long) value));
		public void SetBool (bool value, string defaultName) => Put (defaultName, w => w.WriteBooleanValue (value));
		public void SetDouble (double value, string defaultName) => Put (defaultName, w => w.WriteNumberValue (value));
		public void SetFloat (float value, string defaultName) => Put (defaultName, w => w.WriteNumberValue (value));
		public void SetURL (NSUrl url, string defaultName) => SetString (url?.AbsoluteString, defaultName);

		public override void SetValueForKey (NSObject value, NSString key) => SetObject (value, key);

		public void SetObject (NSObject value, string defaultName)
		{
			switch (value) {
			case null: RemoveObject (defaultName); break;
			case NSString s: SetString (s, defaultName); break;
			case NSNumber n: Put (defaultName, w => w.WriteNumberValue (n.DoubleValue)); break;
			case NSDate d: Put (defaultName, w => w.WriteStringValue (((DateTime) d).ToString ("o"))); break;
			case NSData data: Put (defaultName, w => { w.WriteStartObject (); w.WriteString ("$data", Convert.ToBase64String (data.ToArray ())); w.WriteEndObject (); }); break;
			// Every element is written as its string, so numbers or dates in the array come back
			// as NSString. Foundation's defaults keep each element's property-list type.
			case NSArray a: Put (defaultName, w => { w.WriteStartArray (); foreach (var o in a) w.WriteStringValue (o?.ToString ()); w.WriteEndArray (); }); break;
			case NSDictionary dict: Put (defaultName, w => { w.WriteStartObject (); foreach (var kv in dict) w.WriteString (kv.Key.ToString (), kv.Value?.ToString ()); w.WriteEndObject (); }); break;
			default: SetString (value.ToString (), defaultName); break;
			}
		}

		public void RemoveObject (string defaultName)
		{
			lock (values)
				values.Remove (defaultName);
			Save ();
		}

		public string StringForKey (string defaultName) =>
			TryGet (defaultName, out var v) ? (v.ValueKind == JsonValueKind.String ? v.GetString () : v.ValueKind == JsonValueKind.Number ? v.GetRawText () : null) : registered.TryGetValue (defaultName, out var r) ? r?.ToString () : null;

		/// <summary>
		/// A stored string such as "42" is not parsed. Since it is not a JSON number, the lookup
		/// falls to the registered default or 0, whereas Foundation's integerForKey: reads it as
		/// 42. DoubleForKey behaves the same way.
		/// </summary>
		public nint IntForKey (string defaultName) => TryGet (defaultName, out var v) && v.ValueKind == JsonValueKind.Number ? (nint) v.GetDouble () : (registered.TryGetValue (defaultName, out var r) && r is NSNumber n ? n.NIntValue : 0);

		public bool BoolForKey (string defaultName) =>
			TryGet (defaultName, out var v) ? v.ValueKind == JsonValueKind.True || (v.ValueKind == JsonValueKind.Number && v.GetDouble () != 0) || (v.ValueKind == JsonValueKind.String && (v.GetString () == "1" || string.Equals (v.GetString (), "yes", StringComparison.OrdinalIgnoreCase) || string.Equals (v.GetString (), "true", StringComparison.OrdinalIgnoreCase)))
			: registered.TryGetValue (defaultName, out var r) && r is NSNumber n && n.BoolValue;

		public double DoubleForKey (string defaultName) => TryGet (defaultName, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetDouble () : (registered.TryGetValue (defaultName, out var r) && r is NSNumber n ? n.DoubleValue : 0);

		public float FloatForKey (string defaultName) => (float) DoubleForKey (defaultName);

		public NSUrl URLForKey (string defaultName) => StringForKey (defaultName) is string s ? NSUrl.FromString (s) : null;

		public NSObject ObjectForKey (string defaultName)
		{
			if (!TryGet (defaultName, out var v))
				return registered.TryGetValue (defaultName, out var r) ? r : null;
			switch (v.ValueKind) {
			case JsonValueKind.String: return new NSString (v.GetString ());
			case JsonValueKind.Number: return new NSNumber (v.GetDouble ());
			case JsonValueKind.True: return new NSNumber (true);
			case JsonValueKind.False: return new NSNumber (false);
			case JsonValueKind.Array: return NSArray.FromStrings (v.EnumerateArray ().Select (e => e.ToString ()).ToArray ());
			case JsonValueKind.Object:
				if (v.TryGetProperty ("$data", out var data))
					return NSData.FromArray (Convert.FromBase64String (data.GetString ()));
				var dict = new NSMutableDictionary ();
				foreach (var p in v.EnumerateObject ())
					dict [p.Name] = new NSString (p.Value.ToString ());
				return dict;
			default: return null;
			}
		}

		public NSObject this [string key] { get => ObjectForKey (key); set => SetObject (value, key); }

		public NSData DataForKey (string defaultName) => ObjectForKey (defaultName) as NSData;

		public string [] StringArrayForKey (string defaultName) => (ObjectForKey (defaultName) as NSArray)?.Select (o => o?.ToString ()).ToArray ();

		public NSDictionary DictionaryForKey (string defaultName) => ObjectForKey (defaultName) as NSDictionary;

		public NSDictionary ToDictionary ()
		{
			var d = new NSMutableDictionary ();
			lock (values)
				foreach (var k in values.Keys.ToArray ())
					d [k] = ObjectForKey (k);
			return d;
		}

		public void RegisterDefaults (NSDictionary registrationDictionary)
		{
			if (registrationDictionary is null)
				return;
			foreach (var kv in registrationDictionary)
				registered [kv.Key.ToString ()] = kv.Value;
		}

		/// <summary>
		/// The domain name is ignored and this suite's own values are cleared. Foundation removes
		/// the named domain.
		/// </summary>
		public void RemovePersistentDomain (string domainName)
		{
			lock (values)
				values.Clear ();
			Save ();
		}

		public bool Synchronize () => true;
	}

	public enum NSUserDefaultsType { UserName, SuiteName }

	[Register ("NSCoder", true)]
	public class NSCoder : NSObject
	{
		internal readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		public NSCoder () { }

		public virtual bool ContainsKey (string key) => values.ContainsKey (key);

		public virtual void Encode (NSObject val, string key) => values [key] = val;
		public virtual void Encode (bool val, string key) => values [key] = val;
		public virtual void Encode (double val, string key) => values [key] = val;
		public virtual void Encode (float val, string key) => values [key] = val;
		public virtual void Encode (int val, string key) => values [key] = val;
		public virtual void Encode (long val, string key) => values [key] = val;
		public virtual void Encode (nint val, string key) => values [key] = (long) val;

		public virtual NSObject DecodeObject (string key) => values.TryGetValue (key, out var v) ? v as NSObject : null;
		public virtual bool DecodeBool (string key) => values.TryGetValue (key, out var v) && v is bool b && b;
		public virtual double DecodeDouble (string key) => values.TryGetValue (key, out var v) ? Convert.ToDouble (v) : 0;
		public virtual float DecodeFloat (string key) => (float) DecodeDouble (key);
		public virtual int DecodeInt (string key) => values.TryGetValue (key, out var v) ? Convert.ToInt32 (v) : 0;
		public virtual long DecodeLong (string key) => values.TryGetValue (key, out var v) ? Convert.ToInt64 (v) : 0;
		public virtual nint DecodeNInt (string key) => (nint) DecodeLong (key);
	}

	// Archives keep the object graph by reference: the data written stands for the object.
	[Register ("NSKeyedArchiver", true)]
	public class NSKeyedArchiver : NSCoder
	{
		static readonly Dictionary<string, NSObject> archived = new Dictionary<string, NSObject> ();

		public static NSData GetArchivedData (NSObject obj, bool requiringSecureCoding, out NSError error)
		{
			error = null;
			// requiringSecureCoding is ignored. The returned data is only a key into a static
			// in-process table: it cannot be unarchived in another process, and each archived root
			// stays referenced for the life of the process. Foundation serializes the object graph
			// into the data itself.
			return ArchivedDataWithRootObject (obj);
		}

		public static NSData ArchivedDataWithRootObject (NSObject root)
		{
			var key = "archive:" + Guid.NewGuid ().ToString ("N");
			lock (archived)
				archived [key] = root;
			return NSData.FromString (key);
		}

		internal static NSObject Lookup (NSData data)
		{
			lock (archived)
				return data is not null && archived.TryGetValue (data.ToString (), out var o) ? o : null;
		}
	}

	[Register ("NSKeyedUnarchiver", true)]
	public class NSKeyedUnarchiver : NSCoder
	{
		public static NSObject UnarchiveObject (NSData data) => NSKeyedArchiver.Lookup (data);

		public static NSObject GetUnarchivedObject (Class cls, NSData data, out NSError error)
		{
			error = null;
			return NSKeyedArchiver.Lookup (data);
		}

		public static NSObject GetUnarchivedObject (Type type, NSData data, out NSError error)
		{
			error = null;
			return NSKeyedArchiver.Lookup (data);
		}
	}

	[Register ("NSLocale", true)]
	public class NSLocale : NSObject
	{
		readonly CultureInfo culture;

		public NSLocale (string identifier)
		{
			culture = CultureInfo.GetCultureInfo (identifier.Replace ('_', '-'));
		}

		public static NSLocale CurrentLocale => new NSLocale (CultureInfo.CurrentCulture.Name.Length == 0 ? "en-US" : CultureInfo.CurrentCulture.Name);
		public static NSLocale AutoUpdatingCurrentLocale => CurrentLocale;
		public static NSLocale SystemLocale => new NSLocale ("en-US");
		public static string [] PreferredLanguages => new [] { CurrentLocale.LanguageCode };

		public string Identifier => culture.Name.Replace ('-', '_');
		public string LocaleIdentifier => Identifier;
		public string LanguageCode => culture.TwoLetterISOLanguageName;
		/// <summary>
		/// A locale with no region gives "US" here and "USD" for CurrencyCode. Foundation returns
		/// nil for both on a language-only locale such as "en".
		/// </summary>
		public string CountryCode => culture.Name.Contains ('-') ? culture.Name.Split ('-').Last () : "US";
		public string CurrencyCode => culture.Name.Contains ('-') ? new RegionInfo (culture.Name).ISOCurrencySymbol : "USD";
		public string CurrencySymbol => culture.NumberFormat.CurrencySymbol;
		public string DecimalSeparator => culture.NumberFormat.NumberDecimalSeparator;
	}

	[Register ("NSTimeZone", true)]
	public class NSTimeZone : NSObject
	{
		readonly TimeZoneInfo zone;

		public NSTimeZone (string name) { zone = TimeZoneInfo.FindSystemTimeZoneById (name); }

		NSTimeZone (TimeZoneInfo zone) { this.zone = zone; }

		public static NSTimeZone LocalTimeZone => new NSTimeZone (TimeZoneInfo.Local);
		public static NSTimeZone SystemTimeZone => LocalTimeZone;
		public static NSTimeZone DefaultTimeZone => LocalTimeZone;
		public static NSTimeZone FromName (string tzName) => new NSTimeZone (tzName);
		/// <summary>
		/// Only "UTC" and "GMT" are recognized and any other abbreviation gives null. Foundation
		/// maps many more, such as "EST" or "PST".
		/// </summary>
		public static NSTimeZone FromAbbreviation (string abbreviation) => abbreviation == "UTC" || abbreviation == "GMT" ? new NSTimeZone (TimeZoneInfo.Utc) : null;

		public string Name => zone.Id;
		public nint GetSecondsFromGMT => (nint) zone.GetUtcOffset (DateTime.UtcNow).TotalSeconds;
	}

	public enum NSCalendarType { Gregorian }

	[Flags]
	public enum NSCalendarUnit : ulong { Era = 2, Year = 4, Month = 8, Day = 16, Hour = 32, Minute = 64, Second = 128, Weekday = 512, WeekOfYear = 8192, Nanosecond = 32768 }

	[Register ("NSDateComponents", true)]
	public class NSDateComponents : NSObject
	{
		public static readonly nint Undefined = nint.MaxValue;

		public nint Era { get; set; } = Undefined;
		public nint Year { get; set; } = Undefined;
		public nint Month { get; set; } = Undefined;
		public nint Day { get; set; } = Undefined;
		public nint Hour { get; set; } = Undefined;
		public nint Minute { get; set; } = Undefined;
		public nint Second { get; set; } = Undefined;
		public nint Nanosecond { get; set; } = Undefined;
		public nint Weekday { get; set; } = Undefined;
		public nint WeekOfYear { get; set; } = Undefined;
		public NSCalendar Calendar { get; set; }
		public NSTimeZone TimeZone { get; set; }
		public NSDate Date => (Calendar ?? NSCalendar.CurrentCalendar).DateFromComponents (this);

		// The components that are set, as the description of a components object lists them.
		public NSDictionary ToDictionary ()
		{
			var d = new NSMutableDictionary ();
			void add (string k, nint v) { if (v != Undefined) d [k] = new NSNumber ((long) v); }
			add ("year", Year); add ("month", Month); add ("day", Day); add ("hour", Hour); add ("minute", Minute); add ("second", Second); add ("weekday", Weekday);
			return d;
		}
	}

	[Register ("NSCalendar", true)]
	public class NSCalendar : NSObject
	{
		public NSCalendar (NSCalendarType calendarType) { }

		public static NSCalendar CurrentCalendar => new NSCalendar (NSCalendarType.Gregorian);

		public NSTimeZone TimeZone { get; set; } = NSTimeZone.LocalTimeZone;

		public NSDateComponents Components (NSCalendarUnit unitFlags, NSDate fromDate)
		{
			// The machine's local time is used, not this calendar's TimeZone. Era, Nanosecond and
			// WeekOfYear are never filled even when requested.
			var d = ((DateTime) fromDate).ToLocalTime ();
			var c = new NSDateComponents { Calendar = this };
			if (unitFlags.HasFlag (NSCalendarUnit.Year)) c.Year = d.Year;
			if (unitFlags.HasFlag (NSCalendarUnit.Month)) c.Month = d.Month;
			if (unitFlags.HasFlag (NSCalendarUnit.Day)) c.Day = d.Day;
			if (unitFlags.HasFlag (NSCalendarUnit.Hour)) c.Hour = d.Hour;
			if (unitFlags.HasFlag (NSCalendarUnit.Minute)) c.Minute = d.Minute;
			if (unitFlags.HasFlag (NSCalendarUnit.Second)) c.Second = d.Second;
			if (unitFlags.HasFlag (NSCalendarUnit.Weekday)) c.Weekday = (int) d.DayOfWeek + 1;
			return c;
		}

		public NSDate DateFromComponents (NSDateComponents comps)
		{
			nint v (nint x, nint def) => x == NSDateComponents.Undefined ? def : x;
			var now = DateTime.Now;
			var dt = new DateTime ((int) v (comps.Year, now.Year), 1, 1, 0, 0, 0, DateTimeKind.Local)
				.AddMonths ((int) v (comps.Month, 1) - 1).AddDays ((int) v (comps.Day, 1) - 1)
				.AddHours ((int) v (comps.Hour, 0)).AddMinutes ((int) v (comps.Minute, 0)).AddSeconds ((int) v (comps.Second, 0));
			return dt;
		}

		public NSDate DateByAddingComponents (NSDateComponents comps, NSDate date, NSCalendarOptions opts)
		{
			nint v (nint x) => x == NSDateComponents.Undefined ? 0 : x;
			var d = ((DateTime) date).ToLocalTime ().AddYears ((int) v (comps.Year)).AddMonths ((int) v (comps.Month)).AddDays ((int) v (comps.Day))
				.AddHours ((int) v (comps.Hour)).AddMinutes ((int) v (comps.Minute)).AddSeconds ((int) v (comps.Second));
			return d;
		}
	}

	[Flags]
	public enum NSCalendarOptions : ulong { None = 0, WrapCalendarComponents = 1 }

	[Register ("NSProcessInfo", true)]
	public class NSProcessInfo : NSObject
	{
		public static NSProcessInfo ProcessInfo { get; } = new NSProcessInfo ();
		public string ProcessName => AppDomain.CurrentDomain.FriendlyName;
		public string [] Arguments => Environment.GetCommandLineArgs ();
		public NSDictionary Environment2 => new NSDictionary ();
		/// <summary>
		/// These are fixed values rather than the device's. PhysicalMemory is always 6 &lt;&lt; 30
		/// = 6,442,450,944 bytes, and the environment dictionary is always empty.
		/// </summary>
		public string OperatingSystemVersionString => "Version 17.5";
		public bool IsLowPowerModeEnabled => false;
		public ulong PhysicalMemory => 6UL << 30;
		public double SystemUptime => System.Environment.TickCount64 / 1000.0;
	}
}
