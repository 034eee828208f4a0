// Stand-in for UIKit.UIColor: an RGBA colour; named colours come from the app's asset catalogue,
// which this device does not have, so they are looked up in a table the app may fill.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using CoreGraphics;
using Foundation;
using ObjCRuntime;

namespace UIKit
{
	/// <summary>
	/// Holds one fixed RGBA value per instance, built from components, bytes, HSB or a CGColor, and
	/// read back through GetRGBA, GetHSBA and ToHex; colours compare equal when all four components
	/// match.
	/// </summary>
	[Register ("UIColor", true)]
	public class UIColor : NSObject, INSCopying, INSSecureCoding
	{
		static readonly Dictionary<string, UIColor> named = new Dictionary<string, UIColor> ();

		readonly NFloat red, green, blue, alpha;
		readonly string name;

		public UIColor (NFloat red, NFloat green, NFloat blue, NFloat alpha)
		{
			this.red = red;
			this.green = green;
			this.blue = blue;
			this.alpha = alpha;
		}

		public UIColor (CGColor color) : this (color.Components [0], color.Components [1], color.Components [2], color.Components [3])
		{
		}

		UIColor (string name, NFloat red, NFloat green, NFloat blue, NFloat alpha = default) : this (red, green, blue, alpha == default && name != "clear" ? 1 : alpha)
		{
			this.name = name;
		}

		/// <summary>
		/// The provider runs once, against the current trait collection, when the colour is built;
		/// UIKit calls it again each time the colour is resolved, so here a later change of traits
		/// never alters the colour.
		/// </summary>
		public UIColor (Func<UITraitCollection, UIColor> dynamicProvider) : this (dynamicProvider (UITraitCollection.CurrentTraitCollection).CGColor)
		{
		}

		protected internal UIColor (NativeHandle handle) : base (handle) { }

		public static UIColor Black => new UIColor ("black", 0, 0, 0);
		public static UIColor White => new UIColor ("white", 1, 1, 1);
		public static UIColor Clear => new UIColor ("clear", 0, 0, 0, 0);
		public static UIColor Gray => new UIColor ("gray", 0.5f, 0.5f, 0.5f);
		public static UIColor LightGray => new UIColor ("lightGray", 2 / 3f, 2 / 3f, 2 / 3f);
		public static UIColor DarkGray => new UIColor ("darkGray", 1 / 3f, 1 / 3f, 1 / 3f);
		public static UIColor Red => new UIColor ("red", 1, 0, 0);
		public static UIColor Green => new UIColor ("green", 0, 1, 0);
		public static UIColor Blue => new UIColor ("blue", 0, 0, 1);
		public static UIColor Yellow => new UIColor ("yellow", 1, 1, 0);
		public static UIColor Orange => new UIColor ("orange", 1, 0.5f, 0);
		public static UIColor Purple => new UIColor ("purple", 0.5f, 0, 0.5f);
		public static UIColor Brown => new UIColor ("brown", 0.6f, 0.4f, 0.2f);
		public static UIColor Cyan => new UIColor ("cyan", 0, 1, 1);
		public static UIColor Magenta => new UIColor ("magenta", 1, 0, 1);
		/// <summary>
		/// SystemBackground and Label are fixed white and black in this stub, while in UIKit they
		/// are dynamic and follow the light or dark interface style.
		/// </summary>
		public static UIColor SystemBackground => White;
		public static UIColor SystemGray => Gray;
		public static UIColor SystemBlue => new UIColor ("systemBlue", 0, 122 / 255f, 1);
		public static UIColor SystemRed => new UIColor ("systemRed", 1, 59 / 255f, 48 / 255f);
		public static UIColor SystemGreen => new UIColor ("systemGreen", 52 / 255f, 199 / 255f, 89 / 255f);
		public static UIColor Label => Black;
		public static UIColor SecondaryLabel => Gray;
		public static UIColor LinkColor => SystemBlue;

		public static UIColor FromRGB (NFloat red, NFloat green, NFloat blue) => new UIColor (red, green, blue, 1);
		public static UIColor FromRGB (int red, int green, int blue) => new UIColor (red / 255f, green / 255f, blue / 255f, 1);
		public static UIColor FromRGB (byte red, byte green, byte blue) => FromRGB ((int) red, green, blue);
		public static UIColor FromRGBA (NFloat red, NFloat green, NFloat blue, NFloat alpha) => new UIColor (red, green, blue, alpha);
		public static UIColor FromRGBA (int red, int green, int blue, int alpha) => new UIColor (red / 255f, green / 255f, blue / 255f, alpha / 255f);
		public static UIColor FromRGBA (byte red, byte green, byte blue, byte alpha) => FromRGBA ((int) red, green, blue, alpha);
		public static UIColor FromWhiteAlpha (NFloat white, NFloat alpha) => new UIColor (white, white, white, alpha);
		/// <summary>
		/// Gives a clear colour and ignores the image in this stub, unlike UIKit, which tiles the
		/// image as the colour.
		/// </summary>
		public static UIColor FromPatternImage (UIImage image) => Clear;

		public static UIColor FromHSB (NFloat hue, NFloat saturation, NFloat brightness) => FromHSBA (hue, saturation, brightness, 1);

		public static UIColor FromHSBA (NFloat hue, NFloat saturation, NFloat brightness, NFloat alpha)
		{
			double h = (double) hue * 6, s = (double) saturation, v = (double) brightness;
			int i = (int) Math.Floor (h) % 6;
			double f = h - Math.Floor (h), p = v * (1 - s), q = v * (1 - f * s), t = v * (1 - (1 - f) * s);
			var (r, g, b) = i switch { 0 => (v, t, p), 1 => (q, v, p), 2 => (p, v, t), 3 => (p, q, v), 4 => (t, p, v), _ => (v, p, q) };
			return new UIColor ((NFloat) r, (NFloat) g, (NFloat) b, alpha);
		}

		// A colour set of the asset catalogue; the device stand-in has none unless the app
		// registers it, and then answers null as iOS does for an unknown name.
		public static UIColor FromName (string name)
		{
			lock (named)
				return name is not null && named.TryGetValue (name, out var c) ? c : null;
		}

		public static void RegisterNamedColor (string name, UIColor color)
		{
			lock (named)
				named [name] = color;
		}

		public UIColor ColorWithAlpha (NFloat alpha) => new UIColor (red, green, blue, alpha);

		public CGColor CGColor => new CGColor (red, green, blue, alpha);

		public void GetRGBA (out NFloat red, out NFloat green, out NFloat blue, out NFloat alpha)
		{
			red = this.red;
			green = this.green;
			blue = this.blue;
			alpha = this.alpha;
		}

		public void GetWhite (out NFloat white, out NFloat alpha)
		{
			white = (red + green + blue) / 3;
			alpha = this.alpha;
		}

		public void GetHSBA (out NFloat hue, out NFloat saturation, out NFloat brightness, out NFloat alpha)
		{
			double r = (double) red, g = (double) green, b = (double) blue;
			double max = Math.Max (r, Math.Max (g, b)), min = Math.Min (r, Math.Min (g, b)), d = max - min;
			double h = d == 0 ? 0 : max == r ? ((g - b) / d + 6) % 6 : max == g ? (b - r) / d + 2 : (r - g) / d + 4;
			hue = (NFloat) (h / 6);
			saturation = (NFloat) (max == 0 ? 0 : d / max);
			brightness = (NFloat) max;
			alpha = this.alpha;
		}

		public UIColor GetResolvedColor (UITraitCollection traitCollection) => this;

		public void SetStroke () => UIGraphics.CurrentContext ()?.SetStrokeColor (CGColor);
		public void SetFill () => UIGraphics.CurrentContext ()?.SetFillColor (CGColor);
		public void SetColor () { SetStroke (); SetFill (); }

		public string ToHex () => string.Format (CultureInfo.InvariantCulture, "#{0:X2}{1:X2}{2:X2}{3}",
			(int) Math.Round ((double) red * 255), (int) Math.Round ((double) green * 255), (int) Math.Round ((double) blue * 255),
			alpha >= 1 ? "" : ((int) Math.Round ((double) alpha * 255)).ToString ("X2"));

		protected override bool IsEqualTo (NSObject other) => other is UIColor c && c.red == red && c.green == green && c.blue == blue && c.alpha == alpha;

		public override int GetHashCode () => HashCode.Combine (red, green, blue, alpha);

		public override string Description => name ?? ToHex ();
	}
}
