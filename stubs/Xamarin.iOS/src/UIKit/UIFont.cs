// Stand-in for UIKit.UIFont: a font name and size (no glyphs; line height follows the size).
using System;
using System.Runtime.InteropServices;
using Foundation;
using ObjCRuntime;

namespace UIKit
{
	/// <summary>
	/// Models a font as a name, size and weight only. Each metric is a fixed fraction of the size
	/// (17 pt gives LineHeight ceil(20.4) = 21), not the typeface's own metrics.
	/// </summary>
	[Register ("UIFont", true)]
	public class UIFont : NSObject, INSCopying
	{
		UIFont (string name, NFloat size, UIFontWeight weight = UIFontWeight.Regular)
		{
			Name = name;
			PointSize = size;
			Weight = weight;
		}

		public string Name { get; }
		public string FamilyName => Name.Split ('-') [0];
		public NFloat PointSize { get; }
		public UIFontWeight Weight { get; }
		public NFloat LineHeight => (NFloat) Math.Ceiling ((double) PointSize * 1.2);
		public NFloat Ascender => PointSize * 0.8f;
		public NFloat Descender => -PointSize * 0.2f;
		public NFloat CapHeight => PointSize * 0.7f;
		public NFloat xHeight => PointSize * 0.5f;
		public UIFontDescriptor FontDescriptor => new UIFontDescriptor (this);

		/// <summary>
		/// Any non-empty name gives a font here, unlike UIKit, which returns null for a name it has
		/// no font for.
		/// </summary>
		public static UIFont FromName (string name, NFloat size) => string.IsNullOrEmpty (name) ? null : new UIFont (name, size);
		public static UIFont SystemFontOfSize (NFloat size) => new UIFont (".SFUI-Regular", size);
		public static UIFont SystemFontOfSize (NFloat size, UIFontWeight weight) => new UIFont (".SFUI-" + weight, size, weight);
		public static UIFont SystemFontOfSize (NFloat size, NFloat weight) => SystemFontOfSize (size, weight >= 0.4f ? UIFontWeight.Bold : weight >= 0.23f ? UIFontWeight.Semibold : weight > 0 ? UIFontWeight.Medium : UIFontWeight.Regular);
		public static UIFont BoldSystemFontOfSize (NFloat size) => new UIFont (".SFUI-Bold", size, UIFontWeight.Bold);
		public static UIFont ItalicSystemFontOfSize (NFloat size) => new UIFont (".SFUI-Italic", size);
		public static UIFont MonospacedDigitSystemFontOfSize (NFloat size, NFloat weight) => SystemFontOfSize (size, weight);
		public static UIFont PreferredBody => SystemFontOfSize (17);
		public static UIFont PreferredCaption1 => SystemFontOfSize (12);
		public static UIFont PreferredCaption2 => SystemFontOfSize (11);
		public static UIFont PreferredFootnote => SystemFontOfSize (13);
		public static UIFont PreferredHeadline => BoldSystemFontOfSize (17);
		public static UIFont PreferredSubheadline => SystemFontOfSize (15);
		public static UIFont PreferredTitle1 => SystemFontOfSize (28);
		public static UIFont PreferredTitle2 => SystemFontOfSize (22);
		public static UIFont PreferredTitle3 => SystemFontOfSize (20);
		public static UIFont GetPreferredFontForTextStyle (UIFontTextStyle style) => style switch {
			UIFontTextStyle.LargeTitle => SystemFontOfSize (34),
			UIFontTextStyle.Title1 => SystemFontOfSize (28),
			UIFontTextStyle.Title2 => SystemFontOfSize (22),
			UIFontTextStyle.Title3 => SystemFontOfSize (20),
			UIFontTextStyle.Headline => BoldSystemFontOfSize (17),
			UIFontTextStyle.Subheadline => SystemFontOfSize (15),
			UIFontTextStyle.Callout => SystemFontOfSize (16),
			UIFontTextStyle.Footnote => SystemFontOfSize (13),
			UIFontTextStyle.Caption1 => SystemFontOfSize (12),
			UIFontTextStyle.Caption2 => SystemFontOfSize (11),
			_ => SystemFontOfSize (17),
		};
		public static NFloat SystemFontSize => 14;
		public static NFloat LabelFontSize => 17;
		public static UIFont FromDescriptor (UIFontDescriptor descriptor, NFloat pointSize) => new UIFont (descriptor.Font.Name, pointSize == 0 ? descriptor.Font.PointSize : pointSize, descriptor.Font.Weight);
		public static string [] FamilyNames => new [] { ".SFUI" };

		public UIFont WithSize (NFloat size) => new UIFont (Name, size, Weight);

		protected override bool IsEqualTo (NSObject other) => other is UIFont f && f.Name == Name && f.PointSize == PointSize;

		public override string Description => Name + " " + PointSize + "pt";
	}

	public class UIFontDescriptor : NSObject
	{
		internal UIFontDescriptor (UIFont font)
		{
			Font = font;
		}

		internal UIFont Font { get; }

		/// <summary>
		/// Ignores the traits and returns this descriptor, where UIKit returns one with the traits
		/// applied.
		/// </summary>
		public UIFontDescriptor CreateWithTraits (UIFontDescriptorSymbolicTraits symbolicTraits) => this;

		public UIFontDescriptorSymbolicTraits SymbolicTraits => Font.Weight >= UIFontWeight.Bold ? UIFontDescriptorSymbolicTraits.Bold : 0;
	}

	[Flags]
	public enum UIFontDescriptorSymbolicTraits : uint { Italic = 1, Bold = 2, Expanded = 32, Condensed = 64, MonoSpace = 1024 }
}
