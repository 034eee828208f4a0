// Stand-in for Foundation.NSAttributedString / NSMutableAttributedString with UIKit's attribute
// keys (UIStringAttributes, UIStringAttributeKey, UITextAttributes): text with attribute runs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using ObjCRuntime;
using UIKit;

namespace Foundation
{
	[Register ("NSAttributedString", true)]
	public class NSAttributedString : NSObject, INSCopying, INSSecureCoding
	{
		internal sealed class Run
		{
			public int Start, Length;
			public NSDictionary Attributes;
		}

		internal string text;
		internal readonly List<Run> runs = new List<Run> ();

		public NSAttributedString () : this ("") { }

		public NSAttributedString (string str) : this (str, (NSDictionary) null) { }

		public NSAttributedString (string str, NSDictionary attributes)
		{
			text = str ?? "";
			if (attributes is not null && text.Length > 0)
				runs.Add (new Run { Start = 0, Length = text.Length, Attributes = attributes });
		}

		public NSAttributedString (string str, UIStringAttributes attributes) : this (str, attributes?.Dictionary) { }

		/// <summary>
		/// The strokeColor, ligatures, kerning, shadow and strokeWidth arguments are dropped here,
		/// while Xamarin's constructor stores them as attributes.
		/// </summary>
		public NSAttributedString (string str, UIFont font = null, UIColor foregroundColor = null, UIColor backgroundColor = null, UIColor strokeColor = null,
			NSParagraphStyle paragraphStyle = null, NSLigatureType ligatures = NSLigatureType.Default, float kerning = 0, NSUnderlineStyle underlineStyle = NSUnderlineStyle.None,
			NSShadow shadow = null, float strokeWidth = 0, NSUnderlineStyle strikethroughStyle = NSUnderlineStyle.None)
			: this (str, new UIStringAttributes { Font = font, ForegroundColor = foregroundColor, BackgroundColor = backgroundColor, ParagraphStyle = paragraphStyle, UnderlineStyle = underlineStyle == NSUnderlineStyle.None ? null : underlineStyle, StrikethroughStyle = strikethroughStyle == NSUnderlineStyle.None ? null : strikethroughStyle })
		{
		}

		public NSAttributedString (NSAttributedString other)
		{
			text = other?.text ?? "";
			if (other is not null)
				runs.AddRange (other.runs.Select (r => new Run { Start = r.Start, Length = r.Length, Attributes = r.Attributes }));
		}

		// HTML documents keep their text, tags dropped, as a text device shows it.
		public NSAttributedString (NSData data, NSAttributedStringDocumentAttributes options, ref NSError error)
		{
			// Options and error are ignored here. Every input is read as HTML and reduced to plain
			// text with no attribute runs, while Apple's class follows the document type and keeps
			// styling.
			text = HtmlToText (data?.ToString () ?? "");
		}

		public NSAttributedString (NSData data, NSAttributedStringDocumentAttributes options, out NSDictionary resultDocumentAttributes, ref NSError error)
		{
			text = HtmlToText (data?.ToString () ?? "");
			resultDocumentAttributes = new NSDictionary ();
		}

		public NSAttributedString (NSData data, NSDictionary options, out NSDictionary resultDocumentAttributes, ref NSError error)
		{
			text = HtmlToText (data?.ToString () ?? "");
			resultDocumentAttributes = new NSDictionary ();
		}

		public NSAttributedString (NSData data, ref NSError error) : this (data, (NSAttributedStringDocumentAttributes) null, ref error) { }

		internal static string HtmlToText (string html)
		{
			var s = Regex.Replace (html, @"<\s*br\s*/?>|</p>|</div>|</li>", "\n", RegexOptions.IgnoreCase);
			s = Regex.Replace (s, "<style.*?</style>|<script.*?</script>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
			s = Regex.Replace (s, "<[^>]+>", "");
			s = System.Net.WebUtility.HtmlDecode (s);
			return s.Trim ();
		}

		public string Value => text;

		public nint Length => text.Length;

		/// <summary>
		/// Each call returns a fresh copy, so edits to it never reach this string, unlike Apple's
		/// live mutable proxy.
		/// </summary>
		public NSString MutableString => new NSString (text);

		public override string ToString () => text;

		public override string Description => text;

		public NSAttributedString Substring (nint start, nint len)
		{
			var result = new NSMutableAttributedString (text.Substring ((int) start, (int) len));
			foreach (var r in runs) {
				int s = Math.Max (r.Start, (int) start), e = Math.Min (r.Start + r.Length, (int) (start + len));
				if (e > s)
					result.runs.Add (new Run { Start = s - (int) start, Length = e - s, Attributes = r.Attributes });
			}
			return result;
		}

		public NSDictionary GetAttributes (nint location, out NSRange effectiveRange)
		{
			var dict = new NSMutableDictionary ();
			// A location past the end gives an empty dictionary here, where Apple's class throws.
			foreach (var r in runs)
				if (location >= r.Start && location < r.Start + r.Length)
					foreach (var kv in r.Attributes)
						dict [kv.Key] = kv.Value;
			// The effective range is always one character long, whereas Apple reports the whole
			// span that shares these attributes.
			effectiveRange = new NSRange (location, 1);
			return dict;
		}

		public UIStringAttributes GetUIKitAttributes (nint location, out NSRange effectiveRange) => new UIStringAttributes (GetAttributes (location, out effectiveRange));

		public NSObject GetAttribute (NSString attribute, nint location, out NSRange effectiveRange) => GetAttributes (location, out effectiveRange).ObjectForKey (attribute);

		public void EnumerateAttributes (NSRange range, NSAttributedStringEnumeration options, NSAttributedRangeCallback callback)
		{
			bool stop = false;
			// Range and options are ignored. The stored runs are reported as they are, possibly
			// overlapping, instead of Apple's in-range, non-overlapping spans of merged
			// attributes.
			foreach (var r in runs.ToArray ()) {
				callback (r.Attributes, new NSRange (r.Start, r.Length), ref stop);
				if (stop)
					break;
			}
		}

		public void EnumerateAttribute (NSString attributeName, NSRange inRange, NSAttributedStringEnumeration options, NSAttributedStringCallback callback)
		{
			bool stop = false;
			// Runs without the attribute are skipped, while Apple also calls back with a null
			// value for those spans. Range and options are ignored here too.
			foreach (var r in runs.ToArray ()) {
				var value = r.Attributes?.ObjectForKey (attributeName);
				if (value is null)
					continue;
				callback (value, new NSRange (r.Start, r.Length), ref stop);
				if (stop)
					break;
			}
		}

		public CoreGraphics.CGRect GetBoundingRect (CoreGraphics.CGSize size, NSStringDrawingOptions options, NSStringDrawingContext context)
		{
			// The size comes from fixed metrics of 8 points per character and 20 per line,
			// ignoring fonts and options, unlike Apple's text measurement.
			var lines = Math.Max (1, text.Split ('\n').Length);
			return new CoreGraphics.CGRect (0, 0, NFloat.Min (size.Width, text.Length * 8), lines * 20);
		}

		public CoreGraphics.CGSize Size => new CoreGraphics.CGSize (text.Length * 8, 20);

		/// <summary>
		/// This fills the rectangle instead of drawing glyphs, and the point overload below draws
		/// nothing.
		/// </summary>
		public void DrawString (CoreGraphics.CGRect rect) => UIGraphics.GetCurrentContext ()?.FillRect (rect);

		public void DrawString (CoreGraphics.CGPoint point) { }

		/// <summary>
		/// Only the text is compared, while Apple's equality also requires equal attributes.
		/// </summary>
		protected override bool IsEqualTo (NSObject other) => other is NSAttributedString a && a.text == text;

		public override int GetHashCode () => text.GetHashCode ();
	}

	public delegate void NSAttributedRangeCallback (NSDictionary attrs, NSRange range, ref bool stop);

	public delegate void NSAttributedStringCallback (NSObject value, NSRange range, ref bool stop);

	[Flags]
	public enum NSAttributedStringEnumeration : ulong { None = 0, Reverse = 2, LongestEffectiveRangeNotRequired = 1 << 20 }

	[Flags]
	public enum NSStringDrawingOptions : ulong { UsesLineFragmentOrigin = 1, UsesFontLeading = 2, UsesDeviceMetrics = 8, TruncatesLastVisibleLine = 32 }

	public class NSStringDrawingContext : NSObject { }

	public enum NSDocumentType { Unknown = -1, PlainText, RTF, RTFD, HTML, MacSimpleText, DocFormat, WordML, OfficeOpenXml, WebArchive, OpenDocument }

	public class NSAttributedStringDocumentAttributes : NSObject
	{
		public NSAttributedStringDocumentAttributes () { }
		public NSAttributedStringDocumentAttributes (NSDictionary dictionary) { }

		public NSDocumentType DocumentType { get; set; }
		public NSStringEncoding StringEncoding { get; set; }
		public NSDictionary Dictionary => new NSDictionary ();
	}

	public enum NSLigatureType { None, Default, All }

	[Register ("NSMutableAttributedString", true)]
	public class NSMutableAttributedString : NSAttributedString
	{
		public NSMutableAttributedString () { }

		public NSMutableAttributedString (string str) : base (str) { }

		public NSMutableAttributedString (string str, NSDictionary attributes) : base (str, attributes) { }

		public NSMutableAttributedString (string str, UIStringAttributes attributes) : base (str, attributes) { }

		public NSMutableAttributedString (NSAttributedString other) : base (other) { }

		public NSMutableAttributedString (string str, UIFont font = null, UIColor foregroundColor = null, UIColor backgroundColor = null, UIColor strokeColor = null,
			NSParagraphStyle paragraphStyle = null, NSLigatureType ligatures = NSLigatureType.Default, float kerning = 0, NSUnderlineStyle underlineStyle = NSUnderlineStyle.None,
			NSShadow shadow = null, float strokeWidth = 0, NSUnderlineStyle strikethroughStyle = NSUnderlineStyle.None)
			: base (str, font, foregroundColor, backgroundColor, strokeColor, paragraphStyle, ligatures, kerning, underlineStyle, shadow, strokeWidth, strikethroughStyle)
		{
		}

		public NSMutableAttributedString (NSData data, NSAttributedStringDocumentAttributes options, ref NSError error) : base (data, options, ref error) { }

		public void AddAttribute (NSString attributeName, NSObject value, NSRange range)
		{
			var dict = new NSMutableDictionary ();
			dict [attributeName] = value;
			AddAttributes (dict, range);
		}

		public void AddAttributes (NSDictionary attrs, NSRange range)
		{
			if (attrs is null)
				return;
			Check (range);
			runs.Add (new Run { Start = (int) range.Location, Length = (int) range.Length, Attributes = attrs });
		}

		public void AddAttributes (UIStringAttributes attrs, NSRange range) => AddAttributes (attrs?.Dictionary, range);

		public void SetAttributes (NSDictionary attrs, NSRange range)
		{
			Check (range);
			RemoveRuns (range);
			if (attrs is not null)
				runs.Add (new Run { Start = (int) range.Location, Length = (int) range.Length, Attributes = attrs });
		}

		public void SetAttributes (UIStringAttributes attrs, NSRange range) => SetAttributes (attrs?.Dictionary, range);

		public void RemoveAttribute (string name, NSRange range)
		{
			var key = new NSString (name);
			foreach (var r in runs)
				if (r.Start < range.Location + range.Length && range.Location < r.Start + r.Length && r.Attributes.ContainsKey (key)) {
					var copy = new NSMutableDictionary (r.Attributes);
					copy.Remove (key);
					r.Attributes = copy;
				}
		}

		/// <summary>
		/// Runs that only partly overlap the range survive, so SetAttributes leaves their
		/// attributes in place there, unlike Apple, which replaces all attributes in the range.
		/// </summary>
		void RemoveRuns (NSRange range) => runs.RemoveAll (r => r.Start >= range.Location && r.Start + r.Length <= range.Location + range.Length);

		void Check (NSRange range)
		{
			if (range.Location < 0 || range.Length < 0 || range.Location + range.Length > text.Length)
				throw new ArgumentOutOfRangeException (nameof (range), "Range " + range + " out of bounds; string length " + text.Length);
		}

		public void Append (NSAttributedString attrString)
		{
			if (attrString is null)
				return;
			int offset = text.Length;
			text += attrString.text;
			foreach (var r in attrString.runs)
				runs.Add (new Run { Start = r.Start + offset, Length = r.Length, Attributes = r.Attributes });
		}

		public void Append (NSAttributedString first, params object [] rest)
		{
			Append (first);
			foreach (var o in rest)
				Append (o as NSAttributedString ?? new NSAttributedString (o?.ToString () ?? ""));
		}

		public void Insert (NSAttributedString attrString, nint location)
		{
			var tail = Substring (location, text.Length - location);
			DeleteRange (new NSRange (location, text.Length - location));
			Append (attrString);
			Append (tail);
		}

		public void Replace (NSRange range, string newValue)
		{
			Check (range);
			var tail = Substring (range.Location + range.Length, text.Length - range.Location - range.Length);
			DeleteRange (new NSRange (range.Location, text.Length - range.Location));
			// The new text gets no attributes, while Apple gives it those of the first replaced
			// character.
			text += newValue ?? "";
			Append (tail);
		}

		public void Replace (NSRange range, NSAttributedString value)
		{
			Check (range);
			var tail = Substring (range.Location + range.Length, text.Length - range.Location - range.Length);
			DeleteRange (new NSRange (range.Location, text.Length - range.Location));
			Append (value);
			Append (tail);
		}

		public void SetString (NSAttributedString attrString)
		{
			text = "";
			runs.Clear ();
			Append (attrString);
		}

		public void DeleteRange (NSRange range)
		{
			Check (range);
			int start = (int) range.Location, len = (int) range.Length;
			text = text.Remove (start, len);
			foreach (var r in runs.ToArray ()) {
				int s = r.Start, e = r.Start + r.Length;
				int ns = s < start ? s : Math.Max (start, s - len);
				int ne = e <= start ? e : Math.Max (start, e - len);
				if (ne <= ns)
					runs.Remove (r);
				else {
					r.Start = ns;
					r.Length = ne - ns;
				}
			}
		}

		public void BeginEditing () { }

		public void EndEditing () { }
	}

	public class NSParagraphStyle : NSObject
	{
		public static NSParagraphStyle Default => new NSMutableParagraphStyle ();

		public virtual UITextAlignment Alignment { get; set; }
		public virtual NFloat LineSpacing { get; set; }
		public virtual NFloat ParagraphSpacing { get; set; }
		public virtual NFloat LineHeightMultiple { get; set; }
		public virtual NFloat MinimumLineHeight { get; set; }
		public virtual NFloat MaximumLineHeight { get; set; }
		public virtual NFloat HeadIndent { get; set; }
		public virtual NFloat FirstLineHeadIndent { get; set; }
		public virtual UILineBreakMode LineBreakMode { get; set; }
	}

	public class NSMutableParagraphStyle : NSParagraphStyle
	{
	}

	public class NSShadow : NSObject
	{
		public CoreGraphics.CGSize ShadowOffset { get; set; }
		public NFloat ShadowBlurRadius { get; set; }
		public NSObject ShadowColor { get; set; }
	}
}

namespace UIKit
{
	using Foundation;

	public static class UIStringAttributeKey
	{
		public static NSString Font => new NSString ("NSFont");
		public static NSString ForegroundColor => new NSString ("NSColor");
		public static NSString BackgroundColor => new NSString ("NSBackgroundColor");
		public static NSString UnderlineStyle => new NSString ("NSUnderline");
		public static NSString UnderlineColor => new NSString ("NSUnderlineColor");
		public static NSString StrikethroughStyle => new NSString ("NSStrikethrough");
		public static NSString StrikethroughColor => new NSString ("NSStrikethroughColor");
		public static NSString ParagraphStyle => new NSString ("NSParagraphStyle");
		public static NSString KerningAdjustment => new NSString ("NSKern");
		public static NSString Link => new NSString ("NSLink");
		public static NSString BaselineOffset => new NSString ("NSBaselineOffset");
		public static NSString StrokeColor => new NSString ("NSStrokeColor");
		public static NSString StrokeWidth => new NSString ("NSStrokeWidth");
		public static NSString Shadow => new NSString ("NSShadow");
		public static NSString Attachment => new NSString ("NSAttachment");
	}

	// Typed view of an attribute dictionary.
	public class UIStringAttributes
	{
		public UIStringAttributes () : this (new NSMutableDictionary ()) { }

		public UIStringAttributes (NSDictionary dictionary)
		{
			Dictionary = dictionary as NSMutableDictionary ?? new NSMutableDictionary (dictionary);
		}

		public NSMutableDictionary Dictionary { get; }

		T Get<T> (NSString key) where T : NSObject => Dictionary.ObjectForKey (key) as T;

		void Set (NSString key, NSObject value)
		{
			if (value is null)
				Dictionary.Remove (key);
			else
				Dictionary [key] = value;
		}

		public UIFont Font { get => Get<UIFont> (UIStringAttributeKey.Font); set => Set (UIStringAttributeKey.Font, value); }
		public UIColor ForegroundColor { get => Get<UIColor> (UIStringAttributeKey.ForegroundColor); set => Set (UIStringAttributeKey.ForegroundColor, value); }
		public UIColor BackgroundColor { get => Get<UIColor> (UIStringAttributeKey.BackgroundColor); set => Set (UIStringAttributeKey.BackgroundColor, value); }
		public UIColor UnderlineColor { get => Get<UIColor> (UIStringAttributeKey.UnderlineColor); set => Set (UIStringAttributeKey.UnderlineColor, value); }
		public UIColor StrikethroughColor { get => Get<UIColor> (UIStringAttributeKey.StrikethroughColor); set => Set (UIStringAttributeKey.StrikethroughColor, value); }
		public UIColor StrokeColor { get => Get<UIColor> (UIStringAttributeKey.StrokeColor); set => Set (UIStringAttributeKey.StrokeColor, value); }
		public NSParagraphStyle ParagraphStyle { get => Get<NSParagraphStyle> (UIStringAttributeKey.ParagraphStyle); set => Set (UIStringAttributeKey.ParagraphStyle, value); }
		public NSShadow Shadow { get => Get<NSShadow> (UIStringAttributeKey.Shadow); set => Set (UIStringAttributeKey.Shadow, value); }
		public NSUrl Link { get => Get<NSUrl> (UIStringAttributeKey.Link); set => Set (UIStringAttributeKey.Link, value); }

		public NSUnderlineStyle? UnderlineStyle {
			get => Get<NSNumber> (UIStringAttributeKey.UnderlineStyle) is NSNumber n ? (NSUnderlineStyle) n.Int64Value : null;
			set => Set (UIStringAttributeKey.UnderlineStyle, value.HasValue ? new NSNumber ((long) value.Value) : null);
		}

		public NSUnderlineStyle? StrikethroughStyle {
			get => Get<NSNumber> (UIStringAttributeKey.StrikethroughStyle) is NSNumber n ? (NSUnderlineStyle) n.Int64Value : null;
			set => Set (UIStringAttributeKey.StrikethroughStyle, value.HasValue ? new NSNumber ((long) value.Value) : null);
		}

		public float? KerningAdjustment {
			get => Get<NSNumber> (UIStringAttributeKey.KerningAdjustment)?.FloatValue;
			set => Set (UIStringAttributeKey.KerningAdjustment, value.HasValue ? new NSNumber (value.Value) : null);
		}

		public float? BaselineOffset {
			get => Get<NSNumber> (UIStringAttributeKey.BaselineOffset)?.FloatValue;
			set => Set (UIStringAttributeKey.BaselineOffset, value.HasValue ? new NSNumber (value.Value) : null);
		}

		public float? StrokeWidth {
			get => Get<NSNumber> (UIStringAttributeKey.StrokeWidth)?.FloatValue;
			set => Set (UIStringAttributeKey.StrokeWidth, value.HasValue ? new NSNumber (value.Value) : null);
		}

		public static implicit operator NSDictionary (UIStringAttributes attributes) => attributes?.Dictionary;
	}

	public class UITextAttributes
	{
		public UIFont Font { get; set; }
		public UIColor TextColor { get; set; }
		public UIColor TextShadowColor { get; set; }
		public UIOffset TextShadowOffset { get; set; }

		public NSDictionary Dictionary {
			get {
				// Text shadow color and offset are left out, unlike Xamarin.
				var a = new UIStringAttributes { Font = Font, ForegroundColor = TextColor };
				return a.Dictionary;
			}
		}
	}

	public enum UIFontTextStyle { LargeTitle, Title1, Title2, Title3, Headline, Subheadline, Body, Callout, Footnote, Caption1, Caption2 }
}
