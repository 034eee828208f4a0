// Stand-in for Foundation's value objects: NSNumber, NSDecimalNumber, NSDate, NSData, NSUrl,
// NSError, NSUuid, NSRange, NSIndexPath.
using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using ObjCRuntime;

namespace Foundation
{
	[Register ("NSNumber", true)]
	public class NSNumber : NSObject, INSCopying
	{
		readonly double value;
		readonly bool isBool;

		public NSNumber (double value)
		{
			this.value = value;
		}

		public NSNumber (int value) : this ((double) value) { }
		/// <summary>
		/// Integers are stored as a double, so a long beyond 2^53 is rounded and Int64Value reads
		/// back the rounded value. Foundation's NSNumber keeps 64-bit integers exact. Equality and
		/// hashing here also compare the doubles.
		/// </summary>
		public NSNumber (long value) : this ((double) value) { }
		public NSNumber (float value) : this ((double) value) { }

		public NSNumber (bool value) : this (value ? 1.0 : 0.0)
		{
			isBool = true;
		}

		protected NSNumber (NSObjectFlag t) : base (t) { }

		public static NSNumber FromBoolean (bool value) => new NSNumber (value);
		public static NSNumber FromInt32 (int value) => new NSNumber (value);
		public static NSNumber FromInt64 (long value) => new NSNumber (value);
		public static NSNumber FromNInt (nint value) => new NSNumber ((long) value);
		public static NSNumber FromFloat (float value) => new NSNumber (value);
		public static NSNumber FromDouble (double value) => new NSNumber (value);
		public static NSNumber FromNFloat (NFloat value) => new NSNumber ((double) value);

		public virtual double DoubleValue => value;
		public float FloatValue => (float) value;
		public int Int32Value => (int) value;
		public long Int64Value => (long) value;
		public nint NIntValue => (nint) (long) value;
		public NFloat NFloatValue => (NFloat) value;
		public bool BoolValue => value != 0;
		public virtual string StringValue => isBool ? (BoolValue ? "1" : "0") : value.ToString (CultureInfo.InvariantCulture);

		public static implicit operator NSNumber (int value) => new NSNumber (value);
		public static implicit operator NSNumber (long value) => new NSNumber (value);
		public static implicit operator NSNumber (double value) => new NSNumber (value);
		public static implicit operator NSNumber (float value) => new NSNumber (value);
		public static implicit operator NSNumber (bool value) => new NSNumber (value);

		public override string Description => StringValue;

		protected override bool IsEqualTo (NSObject other) => other is NSNumber n && n.DoubleValue == DoubleValue;

		public override int GetHashCode () => DoubleValue.GetHashCode ();
	}

	[Register ("NSDecimalNumber", true)]
	public class NSDecimalNumber : NSNumber
	{
		readonly decimal number;

		public NSDecimalNumber (decimal value) : base ((double) value)
		{
			number = value;
		}

		public NSDecimalNumber (string value) : this (decimal.Parse (value, CultureInfo.InvariantCulture))
		{
		}

		public NSDecimalNumber (double value) : this ((decimal) value)
		{
		}

		/// <summary>
		/// The power of ten is computed as a double and the result must fit System.Decimal.
		/// Exponents above about 28 throw OverflowException, and very negative ones round toward
		/// zero. Foundation's NSDecimalNumber holds mantissa and exponent exactly.
		/// </summary>
		public NSDecimalNumber (long mantissa, short exponent, bool isNegative)
			: this ((isNegative ? -1 : 1) * mantissa * (decimal) Math.Pow (10, exponent))
		{
		}

		public static NSDecimalNumber Zero => new NSDecimalNumber (0m);
		public static NSDecimalNumber One => new NSDecimalNumber (1m);

		public decimal NSDecimalValue => number;

		public static explicit operator decimal (NSDecimalNumber d) => d.number;

		public override double DoubleValue => (double) number;

		public override string StringValue => number.ToString (CultureInfo.InvariantCulture);

		public NSDecimalNumber Add (NSDecimalNumber d) => new NSDecimalNumber (number + d.number);
		public NSDecimalNumber Subtract (NSDecimalNumber d) => new NSDecimalNumber (number - d.number);
		public NSDecimalNumber Multiply (NSDecimalNumber d) => new NSDecimalNumber (number * d.number);
		public NSDecimalNumber Divide (NSDecimalNumber d) => new NSDecimalNumber (number / d.number);
	}

	[Register ("NSDate", true)]
	public class NSDate : NSObject, INSCopying
	{
		static readonly DateTime reference = new DateTime (2001, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		public NSDate () : this (DateTime.UtcNow)
		{
		}

		NSDate (DateTime utc)
		{
			Utc = utc.Kind == DateTimeKind.Local ? utc.ToUniversalTime () : DateTime.SpecifyKind (utc, DateTimeKind.Utc);
		}

		internal DateTime Utc { get; }

		public static NSDate Now => new NSDate ();

		public static NSDate DistantFuture => new NSDate (new DateTime (4001, 1, 1, 0, 0, 0, DateTimeKind.Utc));

		public static NSDate DistantPast => new NSDate (new DateTime (1, 1, 1, 0, 0, 0, DateTimeKind.Utc));

		public double SecondsSinceReferenceDate => (Utc - reference).TotalSeconds;

		public double SecondsSince1970 => (Utc - DateTime.UnixEpoch).TotalSeconds;

		public static NSDate FromTimeIntervalSinceReferenceDate (double secs) => new NSDate (reference.AddSeconds (secs));

		public static NSDate FromTimeIntervalSince1970 (double secs) => new NSDate (DateTime.UnixEpoch.AddSeconds (secs));

		public static NSDate FromTimeIntervalSinceNow (double secs) => new NSDate (DateTime.UtcNow.AddSeconds (secs));

		public NSDate AddSeconds (double seconds) => new NSDate (Utc.AddSeconds (seconds));

		public double GetSecondsSince (NSDate anotherDate) => (Utc - anotherDate.Utc).TotalSeconds;

		/// <summary>
		/// Both conversions are implicit in this stub, while Xamarin declares NSDate's conversions
		/// to and from DateTime explicit. The constructor above takes a DateTime of unspecified
		/// kind as UTC.
		/// </summary>
		public static implicit operator DateTime (NSDate d) => d is null ? default : d.Utc;

		public static implicit operator NSDate (DateTime dt) => new NSDate (dt);

		public override string Description => Utc.ToString ("yyyy-MM-dd HH:mm:ss +0000", CultureInfo.InvariantCulture);

		protected override bool IsEqualTo (NSObject other) => other is NSDate d && d.Utc == Utc;

		public override int GetHashCode () => Utc.GetHashCode ();
	}

	[Register ("NSData", true)]
	public class NSData : NSObject, INSCopying
	{
		readonly byte [] bytes;

		public NSData () : this (Array.Empty<byte> ())
		{
		}

		protected NSData (byte [] bytes)
		{
			this.bytes = bytes ?? Array.Empty<byte> ();
		}

		public nuint Length => (nuint) bytes.Length;

		public static NSData FromArray (byte [] buffer) => new NSData ((byte []) buffer.Clone ());

		public static NSData FromString (string s) => FromString (s, NSStringEncoding.UTF8);

		public static NSData FromString (string s, NSStringEncoding encoding)
		{
			if (s is null)
				return null;
			var enc = encoding == NSStringEncoding.Unicode ? Encoding.Unicode : encoding == NSStringEncoding.ASCIIStringEncoding ? Encoding.ASCII : Encoding.UTF8;
			return new NSData (enc.GetBytes (s));
		}

		public static NSData FromFile (string path) => File.Exists (path) ? new NSData (File.ReadAllBytes (path)) : null;

		/// <summary>
		/// Only file URLs are read here, and any other scheme gives null. Foundation also loads
		/// data from http and other URL schemes.
		/// </summary>
		public static NSData FromUrl (NSUrl url) => url?.IsFileUrl == true ? FromFile (url.Path) : null;

		public static NSData FromStream (Stream stream)
		{
			using (var ms = new MemoryStream ()) {
				stream.CopyTo (ms);
				return new NSData (ms.ToArray ());
			}
		}

		public byte [] ToArray () => (byte []) bytes.Clone ();

		public Stream AsStream () => new MemoryStream (bytes, false);

		public string GetBase64EncodedString (NSDataBase64EncodingOptions options) => Convert.ToBase64String (bytes);

		/// <summary>
		/// The auxiliaryFile flag is ignored and the bytes are written straight to the target. The
		/// result is always true, and a failed write throws an IOException, where Foundation's
		/// writeToFile returns false.
		/// </summary>
		public bool Save (string file, bool auxiliaryFile)
		{
			File.WriteAllBytes (file, bytes);
			return true;
		}

		public override string ToString () => Encoding.UTF8.GetString (bytes);

		public override string Description => "{length = " + bytes.Length + "}";

		protected override bool IsEqualTo (NSObject other) => other is NSData d && d.bytes.AsSpan ().SequenceEqual (bytes);
	}

	[Flags]
	public enum NSDataBase64EncodingOptions : ulong
	{
		None = 0,
	}

	/// <summary>
	/// Adds no members, so this buffer stays empty and fixed. Foundation's NSMutableData can be
	/// appended to and resized.
	/// </summary>
	[Register ("NSMutableData", true)]
	public class NSMutableData : NSData
	{
		public NSMutableData () { }
	}

	[Register ("NSURL", true)]
	public class NSUrl : NSObject, INSCopying
	{
		readonly Uri uri;
		readonly string text;

		public NSUrl (string urlString)
		{
			text = urlString ?? throw new ArgumentNullException (nameof (urlString));
			Uri.TryCreate (urlString, UriKind.RelativeOrAbsolute, out uri);
		}

		/// <summary>
		/// isDir is ignored, so no trailing slash is added for a directory as Foundation's
		/// fileURLWithPath:isDirectory: does. CreateFileUrl also drops relativeToUrl.
		/// </summary>
		public NSUrl (string path, bool isDir) : this (new Uri (System.IO.Path.GetFullPath (path)).AbsoluteUri)
		{
		}

		public static NSUrl FromString (string s)
		{
			if (s is null || !Uri.TryCreate (s, UriKind.RelativeOrAbsolute, out _))
				return null;
			return new NSUrl (s);
		}

		public static NSUrl FromFilename (string url) => new NSUrl (url, false);

		public static NSUrl CreateFileUrl (string path, bool isDir, NSUrl relativeToUrl) => new NSUrl (path, isDir);

		public string AbsoluteString => uri is not null && uri.IsAbsoluteUri ? uri.AbsoluteUri : text;

		public NSUrl AbsoluteUrl => this;

		public string Scheme => uri is not null && uri.IsAbsoluteUri ? uri.Scheme : null;

		public string Host => uri is not null && uri.IsAbsoluteUri ? uri.Host : null;

		/// <summary>
		/// Keeps any trailing slash of the absolute path, whereas Foundation's NSURL path strips
		/// it.
		/// </summary>
		public string Path => uri is not null && uri.IsAbsoluteUri ? Uri.UnescapeDataString (uri.AbsolutePath) : text;

		public string Query => uri is not null && uri.IsAbsoluteUri && uri.Query.Length > 0 ? uri.Query.Substring (1) : null;

		public string Fragment => uri is not null && uri.IsAbsoluteUri && uri.Fragment.Length > 0 ? uri.Fragment.Substring (1) : null;

		public string LastPathComponent => System.IO.Path.GetFileName (Path);

		public bool IsFileUrl => Scheme == "file";

		public NSUrl Append (string pathComponent, bool isDirectory) => new NSUrl (AbsoluteString.TrimEnd ('/') + "/" + pathComponent + (isDirectory ? "/" : ""));

		public static implicit operator Uri (NSUrl url) => url?.uri;

		public static implicit operator NSUrl (Uri uri) => uri is null ? null : new NSUrl (uri.OriginalString);

		public override string ToString () => AbsoluteString;

		public override string Description => AbsoluteString;

		protected override bool IsEqualTo (NSObject other) => other is NSUrl u && u.AbsoluteString == AbsoluteString;

		public override int GetHashCode () => AbsoluteString.GetHashCode ();
	}

	[Register ("NSURLRequest", true)]
	public class NSUrlRequest : NSObject, INSCopying
	{
		public NSUrlRequest (NSUrl url)
		{
			Url = url;
		}

		public static NSUrlRequest FromUrl (NSUrl url) => new NSUrlRequest (url);

		public NSUrl Url { get; }

		public virtual string HttpMethod { get; set; } = "GET";

		public virtual NSDictionary Headers { get; set; } = new NSMutableDictionary ();

		public virtual NSData Body { get; set; }
	}

	[Register ("NSMutableURLRequest", true)]
	public class NSMutableUrlRequest : NSUrlRequest
	{
		public NSMutableUrlRequest (NSUrl url) : base (url)
		{
		}
	}

	[Register ("NSHTTPCookie", true)]
	public class NSHttpCookie : NSObject
	{
		public NSHttpCookie (string name, string value, string path = "/", string domain = null)
		{
			Name = name;
			Value = value;
			Path = path;
			Domain = domain;
		}

		public string Name { get; }
		public string Value { get; }
		public string Path { get; }
		public string Domain { get; }
	}

	[Register ("NSError", true)]
	public class NSError : NSObject
	{
		public NSError ()
		{
			Domain = new NSString ("");
			UserInfo = new NSDictionary ();
		}

		public NSError (NSString domain, nint code) : this (domain, code, null)
		{
		}

		public NSError (NSString domain, nint code, NSDictionary userInfo)
		{
			Domain = domain;
			Code = code;
			UserInfo = userInfo ?? new NSDictionary ();
		}

		public static NSError FromDomain (NSString domain, nint code) => new NSError (domain, code);

		public static NSError FromDomain (NSString domain, nint code, NSDictionary userInfo) => new NSError (domain, code, userInfo);

		public static NSString LocalizedDescriptionKey => new NSString ("NSLocalizedDescription");

		public static NSString LocalizedFailureReasonErrorKey => new NSString ("NSLocalizedFailureReason");

		public string Domain { get; }

		public nint Code { get; }

		public NSDictionary UserInfo { get; }

		public string LocalizedDescription =>
			UserInfo? [LocalizedDescriptionKey]?.ToString () ?? "The operation couldn’t be completed. (" + Domain + " error " + Code + ".)";

		public string LocalizedFailureReason => UserInfo? [LocalizedFailureReasonErrorKey]?.ToString ();

		public override string Description => "Error Domain=" + Domain + " Code=" + Code + " \"" + LocalizedDescription + "\"";
	}

	[Register ("NSUUID", true)]
	public class NSUuid : NSObject, INSCopying
	{
		readonly Guid guid;

		public NSUuid () : this (Guid.NewGuid ()) { }

		public NSUuid (string str) : this (Guid.Parse (str)) { }

		NSUuid (Guid guid)
		{
			this.guid = guid;
		}

		public string AsString () => guid.ToString ().ToUpperInvariant ();

		public override string Description => AsString ();
	}

	public struct NSRange
	{
		public nint Location;
		public nint Length;

		public NSRange (nint start, nint len)
		{
			Location = start;
			Length = len;
		}

		public static readonly nint NotFound = nint.MaxValue;

		public override string ToString () => "{" + Location + ", " + Length + "}";
	}

	[Register ("NSIndexPath", true)]
	public class NSIndexPath : NSObject, INSCopying
	{
		readonly nint [] indexes;

		NSIndexPath (params nint [] indexes)
		{
			this.indexes = indexes;
		}

		public static NSIndexPath FromRowSection (nint row, nint section) => new NSIndexPath (section, row);

		public static NSIndexPath FromItemSection (nint item, nint section) => new NSIndexPath (section, item);

		public static NSIndexPath FromIndex (nuint index) => new NSIndexPath ((nint) index);

		public static NSIndexPath Create (params int [] indexes) => new NSIndexPath (Array.ConvertAll (indexes, i => (nint) i));

		public nint Section => indexes.Length > 0 ? indexes [0] : 0;

		public nint Row => indexes.Length > 1 ? indexes [1] : 0;

		public nint Item => Row;

		public nint Length => indexes.Length;

		public nint [] GetIndexes () => (nint []) indexes.Clone ();

		public nint Compare (NSIndexPath other)
		{
			for (int i = 0; i < Math.Min (indexes.Length, other.indexes.Length); i++)
				if (indexes [i] != other.indexes [i])
					return indexes [i] < other.indexes [i] ? -1 : 1;
			return indexes.Length.CompareTo (other.indexes.Length);
		}

		protected override bool IsEqualTo (NSObject other) => other is NSIndexPath p && p.indexes.AsSpan ().SequenceEqual (indexes);

		public override int GetHashCode () => HashCode.Combine (Section, Row);

		public override string Description => "{length = " + indexes.Length + ", path = " + string.Join (" - ", indexes) + "}";
	}
}
