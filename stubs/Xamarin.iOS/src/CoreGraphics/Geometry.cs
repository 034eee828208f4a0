// Stand-in for CoreGraphics' geometry: CGPoint, CGSize, CGRect, CGAffineTransform.
using System;
using System.Globalization;
using System.Runtime.InteropServices;

namespace CoreGraphics
{
	/// <summary>
	/// Imitates the CoreGraphics value types as NFloat fields, with equality by field values and
	/// text forms in the invariant culture.
	/// </summary>
	[StructLayout (LayoutKind.Sequential)]
	public struct CGPoint : IEquatable<CGPoint>
	{
		public NFloat X;
		public NFloat Y;

		public static readonly CGPoint Empty;

		public CGPoint (NFloat x, NFloat y)
		{
			X = x;
			Y = y;
		}

		public CGPoint (double x, double y) : this ((NFloat) x, (NFloat) y) { }

		public bool IsEmpty => X == 0 && Y == 0;

		public static bool operator == (CGPoint l, CGPoint r) => l.X == r.X && l.Y == r.Y;
		public static bool operator != (CGPoint l, CGPoint r) => !(l == r);
		public static CGPoint operator + (CGPoint l, CGSize r) => new CGPoint (l.X + r.Width, l.Y + r.Height);
		public static CGPoint operator - (CGPoint l, CGSize r) => new CGPoint (l.X - r.Width, l.Y - r.Height);

		public bool Equals (CGPoint other) => this == other;
		public override bool Equals (object obj) => obj is CGPoint p && this == p;
		public override int GetHashCode () => HashCode.Combine (X, Y);
		public override string ToString () => string.Format (CultureInfo.InvariantCulture, "{{X={0}, Y={1}}}", X, Y);
	}

	[StructLayout (LayoutKind.Sequential)]
	public struct CGSize : IEquatable<CGSize>
	{
		public NFloat Width;
		public NFloat Height;

		public static readonly CGSize Empty;

		public CGSize (NFloat width, NFloat height)
		{
			Width = width;
			Height = height;
		}

		public CGSize (double width, double height) : this ((NFloat) width, (NFloat) height) { }

		public bool IsEmpty => Width == 0 && Height == 0;

		public static bool operator == (CGSize l, CGSize r) => l.Width == r.Width && l.Height == r.Height;
		public static bool operator != (CGSize l, CGSize r) => !(l == r);

		public bool Equals (CGSize other) => this == other;
		public override bool Equals (object obj) => obj is CGSize s && this == s;
		public override int GetHashCode () => HashCode.Combine (Width, Height);
		public override string ToString () => string.Format (CultureInfo.InvariantCulture, "{{Width={0}, Height={1}}}", Width, Height);
	}

	[StructLayout (LayoutKind.Sequential)]
	public struct CGRect : IEquatable<CGRect>
	{
		CGPoint origin;
		CGSize size;

		public static readonly CGRect Empty;

		public CGRect (NFloat x, NFloat y, NFloat width, NFloat height)
		{
			origin = new CGPoint (x, y);
			size = new CGSize (width, height);
		}

		public CGRect (double x, double y, double width, double height) : this ((NFloat) x, (NFloat) y, (NFloat) width, (NFloat) height) { }

		public CGRect (CGPoint location, CGSize size)
		{
			origin = location;
			this.size = size;
		}

		public CGPoint Location { get => origin; set => origin = value; }
		public CGSize Size { get => size; set => size = value; }
		public NFloat X { get => origin.X; set => origin.X = value; }
		public NFloat Y { get => origin.Y; set => origin.Y = value; }
		public NFloat Width { get => size.Width; set => size.Width = value; }
		public NFloat Height { get => size.Height; set => size.Height = value; }
		public NFloat Left => X;
		public NFloat Top => Y;
		public NFloat Right => X + Width;
		public NFloat Bottom => Y + Height;
		public bool IsEmpty => Width <= 0 || Height <= 0;

		public NFloat GetMinX () => NFloat.Min (X, X + Width);
		public NFloat GetMinY () => NFloat.Min (Y, Y + Height);
		public NFloat GetMaxX () => NFloat.Max (X, X + Width);
		public NFloat GetMaxY () => NFloat.Max (Y, Y + Height);
		public NFloat GetMidX () => X + Width / 2;
		public NFloat GetMidY () => Y + Height / 2;
		public NFloat GetWidth () => NFloat.Abs (Width);
		public NFloat GetHeight () => NFloat.Abs (Height);

		public bool Contains (CGPoint pt) => pt.X >= GetMinX () && pt.X < GetMaxX () && pt.Y >= GetMinY () && pt.Y < GetMaxY ();

		public void Inflate (NFloat x, NFloat y)
		{
			origin.X -= x;
			origin.Y -= y;
			size.Width += x * 2;
			size.Height += y * 2;
		}

		public static CGRect Inflate (CGRect rect, NFloat x, NFloat y)
		{
			rect.Inflate (x, y);
			return rect;
		}

		public static CGRect Intersect (CGRect a, CGRect b)
		{
			var x = NFloat.Max (a.X, b.X);
			var y = NFloat.Max (a.Y, b.Y);
			var r = NFloat.Min (a.Right, b.Right);
			var bt = NFloat.Min (a.Bottom, b.Bottom);
			return r < x || bt < y ? Empty : new CGRect (x, y, r - x, bt - y);
		}

		public bool IntersectsWith (CGRect rect) => rect.X < Right && X < rect.Right && rect.Y < Bottom && Y < rect.Bottom;

		public CGRect Inset (NFloat dx, NFloat dy) => new CGRect (X + dx, Y + dy, Width - 2 * dx, Height - 2 * dy);

		public static bool operator == (CGRect l, CGRect r) => l.origin == r.origin && l.size == r.size;
		public static bool operator != (CGRect l, CGRect r) => !(l == r);

		public bool Equals (CGRect other) => this == other;
		public override bool Equals (object obj) => obj is CGRect r && this == r;
		public override int GetHashCode () => HashCode.Combine (origin, size);
		public override string ToString () => string.Format (CultureInfo.InvariantCulture, "{{X={0},Y={1},Width={2},Height={3}}}", X, Y, Width, Height);
	}

	[StructLayout (LayoutKind.Sequential)]
	public struct CGAffineTransform
	{
		public NFloat A, B, C, D, Tx, Ty;

		public CGAffineTransform (NFloat a, NFloat b, NFloat c, NFloat d, NFloat tx, NFloat ty)
		{
			A = a; B = b; C = c; D = d; Tx = tx; Ty = ty;
		}

		public static CGAffineTransform MakeIdentity () => new CGAffineTransform (1, 0, 0, 1, 0, 0);

		public static CGAffineTransform MakeRotation (NFloat angle) =>
			new CGAffineTransform ((NFloat) Math.Cos ((double) angle), (NFloat) Math.Sin ((double) angle), (NFloat) (-Math.Sin ((double) angle)), (NFloat) Math.Cos ((double) angle), 0, 0);

		public static CGAffineTransform MakeScale (NFloat sx, NFloat sy) => new CGAffineTransform (sx, 0, 0, sy, 0, 0);

		public static CGAffineTransform MakeTranslation (NFloat tx, NFloat ty) => new CGAffineTransform (1, 0, 0, 1, tx, ty);

		public bool IsIdentity => A == 1 && B == 0 && C == 0 && D == 1 && Tx == 0 && Ty == 0;

		public static CGAffineTransform Multiply (CGAffineTransform a, CGAffineTransform b) =>
			new CGAffineTransform (a.A * b.A + a.B * b.C, a.A * b.B + a.B * b.D, a.C * b.A + a.D * b.C, a.C * b.B + a.D * b.D, a.Tx * b.A + a.Ty * b.C + b.Tx, a.Tx * b.B + a.Ty * b.D + b.Ty);

		public static CGAffineTransform operator * (CGAffineTransform a, CGAffineTransform b) => Multiply (a, b);

		public CGPoint TransformPoint (CGPoint p) => new CGPoint (A * p.X + C * p.Y + Tx, B * p.X + D * p.Y + Ty);

		public override string ToString () => $"[{A}, {B}, {C}, {D}, {Tx}, {Ty}]";
	}
}
