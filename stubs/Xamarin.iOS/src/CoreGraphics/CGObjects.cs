// Stand-in for CoreGraphics' drawing objects: CGColor, CGColorSpace, CGPath, CGContext, CGImage.
// Nothing is rasterised; paths keep their points and contexts record what was drawn.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Foundation;
using ObjCRuntime;

namespace CoreGraphics
{
	/// <summary>
	/// Imitates CoreGraphics objects as plain data. Colours hold their components, paths hold a
	/// list of points used only for the bounding box, and contexts add a line of text for each fill
	/// or stroke.
	/// </summary>
	public class CGColor : INativeObject, IDisposable
	{
		public CGColor (NFloat red, NFloat green, NFloat blue, NFloat alpha)
		{
			Components = new [] { red, green, blue, alpha };
			Handle = Runtime.NewHandle ();
		}

		public CGColor (NFloat red, NFloat green, NFloat blue) : this (red, green, blue, 1) { }

		public CGColor (CGColor source, NFloat alpha) : this (source.Components [0], source.Components [1], source.Components [2], alpha) { }

		public NativeHandle Handle { get; }

		public NFloat [] Components { get; }

		public NFloat Alpha => Components [3];

		public nint NumberOfComponents => Components.Length;

		public void Dispose () { }

		public override string ToString () => $"CGColor({Components [0]:0.###}, {Components [1]:0.###}, {Components [2]:0.###}, {Components [3]:0.###})";
	}

	public class CGColorSpace : INativeObject, IDisposable
	{
		CGColorSpace () { Handle = Runtime.NewHandle (); }

		public static CGColorSpace CreateDeviceRGB () => new CGColorSpace ();

		public NativeHandle Handle { get; }

		public void Dispose () { }
	}

	public class CGPath : INativeObject, IDisposable
	{
		internal readonly List<CGPoint> points = new List<CGPoint> ();

		public CGPath ()
		{
			Handle = Runtime.NewHandle ();
		}

		public CGPath (CGPath reference) : this ()
		{
			points.AddRange (reference.points);
		}

		public NativeHandle Handle { get; }

		public bool IsEmpty => points.Count == 0;

		public CGPoint CurrentPoint => points.Count == 0 ? CGPoint.Empty : points [points.Count - 1];

		public CGRect BoundingBox {
			get {
				if (points.Count == 0)
					return CGRect.Empty;
				NFloat minX = points [0].X, minY = points [0].Y, maxX = minX, maxY = minY;
				foreach (var p in points) {
					minX = NFloat.Min (minX, p.X); minY = NFloat.Min (minY, p.Y);
					maxX = NFloat.Max (maxX, p.X); maxY = NFloat.Max (maxY, p.Y);
				}
				return new CGRect (minX, minY, maxX - minX, maxY - minY);
			}
		}

		public void MoveToPoint (NFloat x, NFloat y) => points.Add (new CGPoint (x, y));
		public void MoveToPoint (CGPoint point) => points.Add (point);
		public void AddLineToPoint (NFloat x, NFloat y) => points.Add (new CGPoint (x, y));
		public void AddLineToPoint (CGPoint point) => points.Add (point);
		public void AddLines (CGPoint [] points) => this.points.AddRange (points);

		public void AddRect (CGRect rect)
		{
			points.Add (rect.Location);
			points.Add (new CGPoint (rect.Right, rect.Bottom));
		}

		/// <summary>
		/// Stores only the corners of the full circle's square, so the bounding box ignores the
		/// angles. CoreGraphics adds just the arc.
		/// </summary>
		public void AddArc (NFloat x, NFloat y, NFloat radius, NFloat startAngle, NFloat endAngle, bool clockwise)
		{
			points.Add (new CGPoint (x - radius, y - radius));
			points.Add (new CGPoint (x + radius, y + radius));
		}

		/// <summary>
		/// Drops both control points, while CoreGraphics counts control points in a path's bounding
		/// box.
		/// </summary>
		public void AddCurveToPoint (CGPoint cp1, CGPoint cp2, CGPoint point) => points.Add (point);

		public void AddQuadCurveToPoint (NFloat cpx, NFloat cpy, NFloat x, NFloat y) => points.Add (new CGPoint (x, y));

		public void CloseSubpath ()
		{
			if (points.Count > 0)
				points.Add (points [0]);
		}

		public static CGPath FromRect (CGRect rectangle)
		{
			var path = new CGPath ();
			path.AddRect (rectangle);
			return path;
		}

		public static CGPath FromRoundedRect (CGRect rectangle, NFloat cornerWidth, NFloat cornerHeight) => FromRect (rectangle);

		public void Dispose () { }
	}

	public enum CGLineCap { Butt, Round, Square }
	public enum CGLineJoin { Miter, Round, Bevel }
	public enum CGPathDrawingMode { Fill, EOFill, Stroke, FillStroke, EOFillStroke }
	public enum CGBlendMode { Normal, Multiply, Screen, Overlay, Clear = 16 }

	// A context records the operations drawn into it, as a text device has no pixels.
	public class CGContext : INativeObject, IDisposable
	{
		readonly List<string> operations = new List<string> ();
		readonly Stack<CGColor []> saved = new Stack<CGColor []> ();
		CGPath current = new CGPath ();

		public CGContext ()
		{
			Handle = Runtime.NewHandle ();
		}

		public NativeHandle Handle { get; }

		public IReadOnlyList<string> Operations => operations;

		public CGColor FillColor { get; private set; }

		public CGColor StrokeColor { get; private set; }

		public NFloat LineWidth { get; private set; } = 1;

		/// <summary>
		/// Saves only the two colours, so line width and the rest of the state are not restored.
		/// CoreGraphics saves the whole graphics state.
		/// </summary>
		public void SaveState () => saved.Push (new [] { FillColor, StrokeColor });

		public void RestoreState ()
		{
			if (saved.Count == 0)
				return;
			var s = saved.Pop ();
			FillColor = s [0];
			StrokeColor = s [1];
		}

		public void SetFillColor (CGColor color) => FillColor = color;
		public void SetFillColor (NFloat red, NFloat green, NFloat blue, NFloat alpha) => FillColor = new CGColor (red, green, blue, alpha);
		public void SetStrokeColor (CGColor color) => StrokeColor = color;
		public void SetStrokeColor (NFloat red, NFloat green, NFloat blue, NFloat alpha) => StrokeColor = new CGColor (red, green, blue, alpha);
		public void SetLineWidth (NFloat w) => LineWidth = w;
		public void SetLineCap (CGLineCap cap) { }
		public void SetLineJoin (CGLineJoin join) { }
		public void SetLineDash (NFloat phase, NFloat [] lengths) { }
		public void SetShouldAntialias (bool shouldAntialias) { }
		public void SetBlendMode (CGBlendMode mode) { }
		public void SetAlpha (NFloat alpha) { }

		public void FillRect (CGRect rect) => operations.Add ("fill " + rect);
		public void StrokeRect (CGRect rect) => operations.Add ("stroke " + rect);
		public void ClearRect (CGRect rect) => operations.Add ("clear " + rect);
		public void FillEllipseInRect (CGRect rect) => operations.Add ("fill ellipse " + rect);
		public void StrokeEllipseInRect (CGRect rect) => operations.Add ("stroke ellipse " + rect);
		public void MoveTo (NFloat x, NFloat y) => current.MoveToPoint (x, y);
		public void AddLineToPoint (NFloat x, NFloat y) => current.AddLineToPoint (x, y);
		public void AddPath (CGPath path) => current.AddLines (path.points.ToArray ());
		public void AddRect (CGRect rect) => current.AddRect (rect);
		public void AddArc (NFloat x, NFloat y, NFloat radius, NFloat startAngle, NFloat endAngle, bool clockwise) => current.AddArc (x, y, radius, startAngle, endAngle, clockwise);
		public void ClosePath () => current.CloseSubpath ();

		public void StrokePath () => DrawPath (CGPathDrawingMode.Stroke);
		public void FillPath () => DrawPath (CGPathDrawingMode.Fill);

		public void DrawPath (CGPathDrawingMode mode)
		{
			operations.Add (mode + " path " + current.BoundingBox);
			current = new CGPath ();
		}

		/// <summary>
		/// The transform and clip calls do nothing, so rectangles are recorded in the caller's own
		/// coordinates.
		/// </summary>
		public void TranslateCTM (NFloat tx, NFloat ty) { }
		public void ScaleCTM (NFloat sx, NFloat sy) { }
		public void RotateCTM (NFloat angle) { }
		public void ClipToRect (CGRect rect) { }

		public void Dispose () { }
	}

	public class CGImage : INativeObject, IDisposable
	{
		public CGImage (nint width, nint height)
		{
			Width = width;
			Height = height;
			Handle = Runtime.NewHandle ();
		}

		public NativeHandle Handle { get; }

		public nint Width { get; }

		public nint Height { get; }

		public void Dispose () { }
	}
}
