// Stand-in for UIKit.UIImage, UIBezierPath, UIGraphics and UIGraphicsImageRenderer. Images the
// app names by file are blank placeholders that keep their name and size.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using CoreGraphics;
using Foundation;
using ObjCRuntime;

namespace UIKit
{
	/// <summary>
	/// Images carry only a name and a size, never pixels. Files and bundle names give 24×24
	/// placeholders, and system symbols give 20×20 ones with an sf: prefix. Image contexts and
	/// renderers run the drawing code but return a blank image named drawn at the requested size.
	/// </summary>
	[Register ("UIImage", true)]
	public class UIImage : NSObject, INSSecureCoding
	{
		public UIImage () : this (null, new CGSize (0, 0)) { }

		public UIImage (string filename) : this (Path.GetFileNameWithoutExtension (filename ?? ""), new CGSize (24, 24)) { }

		public UIImage (NSData data) : this ("data", new CGSize (24, 24))
		{
			Data = data;
		}

		public UIImage (CGImage cgImage) : this ("cgimage", new CGSize ((double) cgImage.Width, (double) cgImage.Height))
		{
			CGImage = cgImage;
		}

		internal UIImage (string name, CGSize size)
		{
			Name = name;
			Size = size;
		}

		// The name the code loaded the image by: what the text screen shows for it.
		public string Name { get; }

		public CGSize Size { get; }

		/// <summary>
		/// Always 1, where UIKit reports the scale of the loaded asset.
		/// </summary>
		public NFloat CurrentScale => 1;

		public NSData Data { get; }

		public CGImage CGImage { get; }

		public UIImageRenderingMode RenderingMode { get; private set; }

		public UIEdgeInsets CapInsets { get; private set; }

		public UIImageOrientation Orientation => UIImageOrientation.Up;

		public static UIImage FromBundle (string name) => string.IsNullOrEmpty (name) ? null : new UIImage (name, new CGSize (24, 24));

		public static UIImage FromBundle (string name, NSBundle bundle, UITraitCollection traitCollection) => FromBundle (name);

		public static UIImage FromFile (string filename) => string.IsNullOrEmpty (filename) ? null : new UIImage (filename);

		public static UIImage LoadFromData (NSData data) => data is null ? null : new UIImage (data);

		public static UIImage LoadFromData (NSData data, NFloat scale) => LoadFromData (data);

		public static UIImage GetSystemImage (string name) => string.IsNullOrEmpty (name) ? null : new UIImage ("sf:" + name, new CGSize (20, 20));

		public static UIImage GetSystemImage (string name, UIImageConfiguration configuration) => GetSystemImage (name);

		public static UIImage FromImage (CGImage image) => new UIImage (image);

		public UIImage ImageWithRenderingMode (UIImageRenderingMode renderingMode) => new UIImage (Name, Size) { RenderingMode = renderingMode };

		public UIImage CreateResizableImage (UIEdgeInsets capInsets) => new UIImage (Name, Size) { CapInsets = capInsets };

		public UIImage StretchableImage (nint leftCapWidth, nint topCapHeight) => this;

		/// <summary>
		/// Returns the image unchanged, ignoring the color.
		/// </summary>
		public UIImage ApplyTintColor (UIColor color) => this;

		public UIImage ImageWithAlignmentRectInsets (UIEdgeInsets alignmentInsets) => this;

		public UIImage Scale (CGSize newSize) => new UIImage (Name, newSize);

		public UIImage GetImageFlippedForRightToLeftLayoutDirection () => this;

		/// <summary>
		/// Returns the bytes the image was loaded from, or the name's string data, not an encoded
		/// PNG; AsJPEG returns the same.
		/// </summary>
		public NSData AsPNG () => Data ?? NSData.FromString (Name ?? "");

		public NSData AsJPEG () => AsPNG ();

		public NSData AsJPEG (NFloat compressionQuality) => AsPNG ();

		public void Draw (CGRect rect) => UIGraphics.CurrentContext ()?.FillRect (rect);

		public void Draw (CGPoint point) => Draw (new CGRect (point, Size));

		public override string Description => "image " + (Name ?? "");
	}

	public class UIImageConfiguration : NSObject { }

	public class UIImageSymbolConfiguration : UIImageConfiguration
	{
		public static UIImageSymbolConfiguration Create (NFloat pointSize) => new UIImageSymbolConfiguration ();
		public static UIImageSymbolConfiguration Create (UIFont font) => new UIImageSymbolConfiguration ();
	}

	[Register ("UIBezierPath", true)]
	public class UIBezierPath : NSObject
	{
		public UIBezierPath ()
		{
			CGPath = new CGPath ();
		}

		public CGPath CGPath { get; set; }

		public NFloat LineWidth { get; set; } = 1;

		public CGLineCap LineCapStyle { get; set; }

		public CGLineJoin LineJoinStyle { get; set; }

		public bool Empty => CGPath.IsEmpty;

		public CGRect Bounds => CGPath.BoundingBox;

		public CGPoint CurrentPoint => CGPath.CurrentPoint;

		public static UIBezierPath FromRect (CGRect rect) => new UIBezierPath { CGPath = CGPath.FromRect (rect) };

		/// <summary>
		/// Ovals and rounded rects become the plain rectangle here, so Bounds and ContainsPoint
		/// cover the full rect.
		/// </summary>
		public static UIBezierPath FromOval (CGRect inRect) => FromRect (inRect);

		public static UIBezierPath FromRoundedRect (CGRect rect, NFloat cornerRadius) => FromRect (rect);

		public static UIBezierPath FromRoundedRect (CGRect rect, UIRectCorner corners, CGSize radii) => FromRect (rect);

		public static UIBezierPath FromArc (CGPoint center, NFloat radius, NFloat startAngle, NFloat endAngle, bool clockwise)
		{
			var path = new UIBezierPath ();
			path.CGPath.AddArc (center.X, center.Y, radius, startAngle, endAngle, clockwise);
			return path;
		}

		public static UIBezierPath FromPath (CGPath path) => new UIBezierPath { CGPath = path };

		public void MoveTo (CGPoint point) => CGPath.MoveToPoint (point);

		public void AddLineTo (CGPoint point) => CGPath.AddLineToPoint (point);

		public void AddArc (CGPoint center, NFloat radius, NFloat startAngle, NFloat endAngle, bool clockWise) => CGPath.AddArc (center.X, center.Y, radius, startAngle, endAngle, clockWise);

		public void AddCurveToPoint (CGPoint endPoint, CGPoint controlPoint1, CGPoint controlPoint2) => CGPath.AddCurveToPoint (controlPoint1, controlPoint2, endPoint);

		public void AddQuadCurveToPoint (CGPoint endPoint, CGPoint controlPoint) => CGPath.AddQuadCurveToPoint (controlPoint.X, controlPoint.Y, endPoint.X, endPoint.Y);

		public void AppendPath (UIBezierPath path) => CGPath.AddLines (path.CGPath.points.ToArray ());

		public void ClosePath () => CGPath.CloseSubpath ();

		public void RemoveAllPoints () => CGPath = new CGPath ();

		/// <summary>
		/// Strokes and fills only the bounding box, not the path's shape.
		/// </summary>
		public void Stroke () => UIGraphics.CurrentContext ()?.StrokeRect (Bounds);

		public void Fill () => UIGraphics.CurrentContext ()?.FillRect (Bounds);

		public void AddClip () { }

		public void SetLineDash (NFloat [] values, NFloat phase) { }

		public bool ContainsPoint (CGPoint point) => Bounds.Contains (point);
	}

	public static class UIGraphics
	{
		[ThreadStatic]
		static Stack<CGContext> contexts;

		static Stack<CGContext> Contexts => contexts ??= new Stack<CGContext> ();

		public static CGContext GetCurrentContext () => Contexts.Count == 0 ? null : Contexts.Peek ();

		internal static CGContext CurrentContext () => GetCurrentContext ();

		public static void PushContext (CGContext ctx) => Contexts.Push (ctx);

		public static void PopContext ()
		{
			if (Contexts.Count > 0)
				Contexts.Pop ();
		}

		static readonly Stack<CGSize> imageSizes = new Stack<CGSize> ();

		public static void BeginImageContext (CGSize size) => BeginImageContextWithOptions (size, false, 0);

		public static void BeginImageContextWithOptions (CGSize size, bool opaque, NFloat scale)
		{
			imageSizes.Push (size);
			PushContext (new CGContext ());
		}

		public static UIImage GetImageFromCurrentImageContext () =>
			imageSizes.Count == 0 ? null : new UIImage ("drawn", imageSizes.Peek ());

		public static void EndImageContext ()
		{
			if (imageSizes.Count > 0)
				imageSizes.Pop ();
			PopContext ();
		}
	}

	public class UIGraphicsImageRendererContext : NSObject
	{
		internal UIGraphicsImageRendererContext (CGContext context)
		{
			CGContext = context;
		}

		public CGContext CGContext { get; }

		public void FillRect (CGRect rect) => CGContext.FillRect (rect);
	}

	public class UIGraphicsImageRenderer : NSObject
	{
		readonly CGSize size;

		public UIGraphicsImageRenderer (CGSize size)
		{
			this.size = size;
		}

		public UIGraphicsImageRenderer (CGRect bounds) : this (bounds.Size) { }

		public UIImage CreateImage (Action<UIGraphicsImageRendererContext> actions)
		{
			var ctx = new CGContext ();
			UIGraphics.PushContext (ctx);
			try {
				actions?.Invoke (new UIGraphicsImageRendererContext (ctx));
			} finally {
				UIGraphics.PopContext ();
			}
			return new UIImage ("drawn", size);
		}
	}
}
