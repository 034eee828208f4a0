// Stand-in for Foundation.NSString, NSStringEncoding and NSLog: an immutable string object.
using System;
using System.Linq;
using System.Text;
using ObjCRuntime;

namespace Foundation
{
	public enum NSStringEncoding : ulong
	{
		ASCIIStringEncoding = 1,
		UTF8 = 4,
		Unicode = 10,
	}

	[Register ("NSString", true)]
	public class NSString : NSObject, INSCopying, INSSecureCoding, IComparable<NSString>
	{
		readonly string value;

		public static readonly NSString Empty = new NSString ("");

		public NSString () : this ("")
		{
		}

		public NSString (string str)
		{
			value = str ?? throw new ArgumentNullException (nameof (str));
		}

		protected NSString (NativeHandle handle) : base (handle)
		{
			value = "";
		}

		public nint Length => value.Length;

		public static NativeHandle CreateNative (string str)
		{
			if (str is null)
				return NativeHandle.Zero;
			return new NSString (str).Handle;
		}

		/// <summary>
		/// This does nothing in the stub. In Xamarin.iOS, it releases the native string that
		/// CreateNative made.
		/// </summary>
		public static void ReleaseNative (NativeHandle handle)
		{
		}

		public static string FromHandle (NativeHandle handle) => Runtime.GetNSObject (handle)?.ToString ();

		public static NSString FromData (NSData data, NSStringEncoding encoding)
		{
			if (data is null)
				return null;
			var bytes = data.ToArray ();
			var text = encoding == NSStringEncoding.Unicode ? Encoding.Unicode.GetString (bytes)
				: encoding == NSStringEncoding.ASCIIStringEncoding ? Encoding.ASCII.GetString (bytes)
				: Encoding.UTF8.GetString (bytes);
			return new NSString (text);
		}

		// Drawing a string: the device has no pixels; the context records where it went.
		public CoreGraphics.CGSize DrawString (CoreGraphics.CGRect rect, UIKit.UIStringAttributes attributes)
		{
			UIKit.UIGraphics.GetCurrentContext ()?.FillRect (rect);
			return StringSize (attributes?.Font);
		}

		public CoreGraphics.CGSize DrawString (CoreGraphics.CGPoint point, UIKit.UIStringAttributes attributes) => DrawString (new CoreGraphics.CGRect (point, StringSize (attributes?.Font)), attributes);

		public CoreGraphics.CGSize DrawString (CoreGraphics.CGRect rect, UIKit.UIFont font) => DrawString (rect, new UIKit.UIStringAttributes { Font = font });

		public CoreGraphics.CGSize DrawString (CoreGraphics.CGPoint point, UIKit.UIFont font) => DrawString (point, new UIKit.UIStringAttributes { Font = font });

		public CoreGraphics.CGSize StringSize (UIKit.UIFont font)
		{
			var size = (double) (font?.PointSize ?? 17);
			var lines = value.Split ('\n');
			// Size is estimated from character counts rather than measured from the font's glyphs.
			// With no font, 17 pt is assumed, so "abc" is 3 × 17 × 0.55 = 28.05 wide and ceil(17 ×
			// 1.2) = 21 high.
			return new CoreGraphics.CGSize (lines.Max (l => l.Length) * size * 0.55, lines.Length * Math.Ceiling (size * 1.2));
		}

		public CoreGraphics.CGSize GetSizeUsingAttributes (UIKit.UIStringAttributes attributes) => StringSize (attributes?.Font);

		public CoreGraphics.CGRect GetBoundingRect (CoreGraphics.CGSize size, NSStringDrawingOptions options, UIKit.UIStringAttributes attributes, NSStringDrawingContext context)
		{
			var s = StringSize (attributes?.Font);
			return new CoreGraphics.CGRect (0, 0, System.Runtime.InteropServices.NFloat.Min (size.Width, s.Width), s.Height);
		}

		public NSData Encode (NSStringEncoding enc) => NSData.FromString (value, enc);

		public static implicit operator string (NSString str) => str?.value;

		public static explicit operator NSString (string str) => str is null ? null : new NSString (str);

		public override string ToString () => value;

		public override string Description => value;

		protected override bool IsEqualTo (NSObject other) => other is NSString s && s.value == value;

		public override int GetHashCode () => value.GetHashCode ();

		public int CompareTo (NSString other) => string.CompareOrdinal (value, other?.value);

		public static bool operator == (NSString a, NSString b) => a?.value == b?.value;

		public static bool operator != (NSString a, NSString b) => a?.value != b?.value;

		public override bool Equals (object obj) => obj is NSString s ? s.value == value : obj is string str && str == value;

		/// <summary>
		/// string.Format needs .NET {0} placeholders here, whereas Foundation format strings use
		/// printf-style specifiers such as %@.
		/// </summary>
		public NSString LocalizedFormat (params object [] args) => new NSString (string.Format (value, args));

		public static NSString LocalizedFormat (string format, params object [] args) => new NSString (string.Format (format, args));
	}

	[Register ("NSMutableString", true)]
	public class NSMutableString : NSString
	{
		public NSMutableString (string str) : base (str)
		{
		}
	}

	// NSLog writes a formatted line to the device log; here the log is standard error.
	public static class NSLog
	{
		public static void Log (string format, params object [] args)
		{
			Console.Error.WriteLine (args is null || args.Length == 0 ? format : string.Format (format, args));
		}
	}
}
