// Stand-in for CoreAnimation: CALayer (with its shape and gradient kinds), CATransaction and
// CACornerMask. Layers keep their properties and sublayers; nothing is composited.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using CoreGraphics;
using Foundation;
using ObjCRuntime;

namespace CoreAnimation
{
	/// <summary>
	/// Imitates Core Animation's layer tree. Layers only store the values set on them and link
	/// parents to children. Animations and transaction completions finish by posting their
	/// callbacks to MainLoop, and nothing is drawn.
	/// </summary>
	[Flags]
	public enum CACornerMask : ulong
	{
		MinXMinYCorner = 1 << 0,
		MaxXMinYCorner = 1 << 1,
		MinXMaxYCorner = 1 << 2,
		MaxXMaxYCorner = 1 << 3,
	}

	[Register ("CALayer", true)]
	public class CALayer : NSObject
	{
		readonly List<CALayer> sublayers = new List<CALayer> ();
		CGRect frame;

		public CALayer () { }

		protected internal CALayer (NativeHandle handle) : base (handle) { }

		public static CALayer Create () => new CALayer ();

		public string Name { get; set; }
		/// <summary>
		/// Frame is stored on its own and is never derived from Position, AnchorPoint, Bounds or
		/// Transform. In Core Animation, setting any of these changes the frame. The Bounds getter
		/// here also always gives a zero origin.
		/// </summary>
		public virtual CGRect Frame { get => frame; set => frame = value; }
		public CGRect Bounds { get => new CGRect (CGPoint.Empty, frame.Size); set => frame.Size = value.Size; }
		public CGPoint Position { get; set; }
		public CGPoint AnchorPoint { get; set; } = new CGPoint (0.5, 0.5);
		public NFloat ZPosition { get; set; }
		public NFloat CornerRadius { get; set; }
		public CACornerMask MaskedCorners { get; set; } = CACornerMask.MinXMinYCorner | CACornerMask.MaxXMinYCorner | CACornerMask.MinXMaxYCorner | CACornerMask.MaxXMaxYCorner;
		public NFloat BorderWidth { get; set; }
		public CGColor BorderColor { get; set; }
		public CGColor BackgroundColor { get; set; }
		public bool MasksToBounds { get; set; }
		public bool Hidden { get; set; }
		public float Opacity { get; set; } = 1;
		public bool Opaque { get; set; }
		public CGColor ShadowColor { get; set; }
		public CGSize ShadowOffset { get; set; } = new CGSize (0, -3);
		public float ShadowOpacity { get; set; }
		public NFloat ShadowRadius { get; set; } = 3;
		public CGPath ShadowPath { get; set; }
		public bool ShouldRasterize { get; set; }
		public NFloat RasterizationScale { get; set; } = 1;
		public CALayer Mask { get; set; }
		public CALayer SuperLayer { get; private set; }
		public NSObject Contents { get; set; }
		public NFloat ContentsScale { get; set; } = 1;
		public CATransform3D Transform { get; set; } = CATransform3D.Identity;
		public CGAffineTransform AffineTransform { get; set; } = CGAffineTransform.MakeIdentity ();

		// The view a layer backs, when it backs one.
		internal WeakReference<NSObject> Delegate { get; set; }

		public CALayer [] Sublayers {
			get => sublayers.Count == 0 ? null : sublayers.ToArray ();
			set {
				foreach (var l in sublayers.ToArray ())
					l.RemoveFromSuperLayer ();
				if (value is not null)
					foreach (var l in value)
						AddSublayer (l);
			}
		}

		public void AddSublayer (CALayer layer) => InsertSublayer (layer, sublayers.Count);

		public void InsertSublayer (CALayer layer, int index)
		{
			if (layer is null)
				return;
			layer.RemoveFromSuperLayer ();
			sublayers.Insert (Math.Clamp (index, 0, sublayers.Count), layer);
			layer.SuperLayer = this;
		}

		public void InsertSublayerBelow (CALayer layer, CALayer sibling)
		{
			int i = sibling is null ? 0 : sublayers.IndexOf (sibling);
			InsertSublayer (layer, i < 0 ? 0 : i);
		}

		public void InsertSublayerAbove (CALayer layer, CALayer sibling)
		{
			int i = sibling is null ? sublayers.Count : sublayers.IndexOf (sibling) + 1;
			InsertSublayer (layer, i <= 0 ? sublayers.Count : i);
		}

		public void ReplaceSublayer (CALayer layer, CALayer with)
		{
			int i = sublayers.IndexOf (layer);
			if (i < 0)
				return;
			layer.RemoveFromSuperLayer ();
			InsertSublayer (with, i);
		}

		public void RemoveFromSuperLayer ()
		{
			SuperLayer?.sublayers.Remove (this);
			SuperLayer = null;
		}

		public void RemoveAllAnimations () { }

		public void RemoveAnimation (string key) { }

		public void AddAnimation (CAAnimation animation, string key)
		{
			// Animations end at once on this device: the model values already hold the end state.
			if (animation is not null)
				MainLoop.Post (() => animation.AnimationStopped?.Invoke (animation, true));
		}

		public void SetNeedsDisplay () { }

		public void SetNeedsLayout () { }

		public void LayoutIfNeeded () { }

		/// <summary>
		/// Fills the bounds once, whereas Core Animation renders the layer with its contents and
		/// sublayers.
		/// </summary>
		public virtual void RenderInContext (CGContext ctx) => ctx?.FillRect (Bounds);

		public virtual void DrawInContext (CGContext ctx) { }
	}

	[Register ("CAShapeLayer", true)]
	public class CAShapeLayer : CALayer
	{
		public CGPath Path { get; set; }
		public CGColor FillColor { get; set; }
		public CGColor StrokeColor { get; set; }
		public NFloat LineWidth { get; set; } = 1;
		public NFloat StrokeStart { get; set; }
		public NFloat StrokeEnd { get; set; } = 1;
		public string LineCap { get; set; }
		public string LineJoin { get; set; }
		public NSNumber [] LineDashPattern { get; set; }
		public string FillRule { get; set; }
	}

	[Register ("CAGradientLayer", true)]
	public class CAGradientLayer : CALayer
	{
		public CGColor [] Colors { get; set; }
		public NSNumber [] Locations { get; set; }
		public CGPoint StartPoint { get; set; } = new CGPoint (0.5, 0);
		public CGPoint EndPoint { get; set; } = new CGPoint (0.5, 1);
		public NSString Type { get; set; }
	}

	[Register ("CATextLayer", true)]
	public class CATextLayer : CALayer
	{
		public string String { get; set; }
		public NFloat FontSize { get; set; } = 36;
		public CGColor ForegroundColor { get; set; }
	}

	public struct CATransform3D
	{
		public NFloat M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44;

		public static readonly CATransform3D Identity = new CATransform3D { M11 = 1, M22 = 1, M33 = 1, M44 = 1 };

		public static CATransform3D MakeScale (NFloat sx, NFloat sy, NFloat sz) => new CATransform3D { M11 = sx, M22 = sy, M33 = sz, M44 = 1 };

		public static CATransform3D MakeTranslation (NFloat tx, NFloat ty, NFloat tz) => new CATransform3D { M11 = 1, M22 = 1, M33 = 1, M44 = 1, M41 = tx, M42 = ty, M43 = tz };

		/// <summary>
		/// Ignores its arguments and returns Identity, unlike Core Animation, which builds a
		/// rotation matrix.
		/// </summary>
		public static CATransform3D MakeRotation (NFloat angle, NFloat x, NFloat y, NFloat z) => Identity;
	}

	public class CAAnimation : NSObject
	{
		public double Duration { get; set; }
		public double BeginTime { get; set; }
		public float RepeatCount { get; set; }
		public bool RemovedOnCompletion { get; set; } = true;
		public NSString FillMode { get; set; }
		public CAMediaTimingFunction TimingFunction { get; set; }
		public Action<CAAnimation, bool> AnimationStopped { get; set; }
	}

	public class CABasicAnimation : CAAnimation
	{
		public static CABasicAnimation FromKeyPath (string path) => new CABasicAnimation { KeyPath = path };
		public string KeyPath { get; set; }
		public NSObject From { get; set; }
		public NSObject To { get; set; }
	}

	public class CAMediaTimingFunction : NSObject
	{
		public static CAMediaTimingFunction FromName (NSString name) => new CAMediaTimingFunction ();
	}

	public static class CATransaction
	{
		[ThreadStatic]
		static Stack<List<Action>> open;

		public static void Begin ()
		{
			open ??= new Stack<List<Action>> ();
			open.Push (new List<Action> ());
		}

		/// <summary>
		/// Every block set is kept and all of them run, while Core Animation keeps only the last
		/// one. With no open transaction, this opens one that only an explicit Commit ends, not the
		/// run loop.
		/// </summary>
		public static void SetCompletionBlock (Action completion)
		{
			if (open is null || open.Count == 0)
				Begin ();
			open.Peek ().Add (completion);
		}

		public static void Commit ()
		{
			if (open is null || open.Count == 0)
				return;
			// The changes of a transaction show at once; its completion runs after the current
			// work, as on the device once the animations have finished.
			foreach (var completion in open.Pop ())
				if (completion is not null)
					MainLoop.Post (completion);
		}

		public static bool DisableActions { get; set; }

		public static double AnimationDuration { get; set; }
	}
}
