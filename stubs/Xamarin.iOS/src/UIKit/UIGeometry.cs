// Stand-in for UIKit's geometry structs: UIEdgeInsets, UIOffset, NSDirectionalEdgeInsets.
using System;
using System.Runtime.InteropServices;

namespace UIKit
{
	/// <summary>
	/// Plain value structs for insets and offsets. Insets (10,5,10,5) turn a 100×50 rect at 0,0
	/// into 5,10,90,30.
	/// </summary>
	public struct UIEdgeInsets : IEquatable<UIEdgeInsets>
	{
		public NFloat Top, Left, Bottom, Right;

		public static readonly UIEdgeInsets Zero;

		public UIEdgeInsets (NFloat top, NFloat left, NFloat bottom, NFloat right)
		{
			Top = top;
			Left = left;
			Bottom = bottom;
			Right = right;
		}

		public CoreGraphics.CGRect InsetRect (CoreGraphics.CGRect rect) =>
			new CoreGraphics.CGRect (rect.X + Left, rect.Y + Top, rect.Width - Left - Right, rect.Height - Top - Bottom);

		public static bool operator == (UIEdgeInsets a, UIEdgeInsets b) => a.Equals (b);
		public static bool operator != (UIEdgeInsets a, UIEdgeInsets b) => !a.Equals (b);
		public bool Equals (UIEdgeInsets o) => Top == o.Top && Left == o.Left && Bottom == o.Bottom && Right == o.Right;
		public override bool Equals (object obj) => obj is UIEdgeInsets o && Equals (o);
		public override int GetHashCode () => HashCode.Combine (Top, Left, Bottom, Right);
		public override string ToString () => $"{{{Top}, {Left}, {Bottom}, {Right}}}";
	}

	public struct NSDirectionalEdgeInsets
	{
		public NFloat Top, Leading, Bottom, Trailing;

		public static readonly NSDirectionalEdgeInsets Zero;

		public NSDirectionalEdgeInsets (NFloat top, NFloat leading, NFloat bottom, NFloat trailing)
		{
			Top = top;
			Leading = leading;
			Bottom = bottom;
			Trailing = trailing;
		}
	}

	public struct UIOffset
	{
		public NFloat Horizontal, Vertical;

		public static readonly UIOffset Zero;

		public UIOffset (NFloat horizontal, NFloat vertical)
		{
			Horizontal = horizontal;
			Vertical = vertical;
		}
	}
}
