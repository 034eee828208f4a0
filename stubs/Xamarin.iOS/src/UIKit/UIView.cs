// Stand-in for UIKit.UIResponder and UIKit.UIView: the view tree. A view keeps its frame,
// subviews, colours, visibility, constraints and gesture recognizers; layout and drawing run
// when the device shows the screen (see DeviceScreen).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using CoreAnimation;
using CoreGraphics;
using Foundation;
using ObjCRuntime;

namespace UIKit
{
	public delegate void UICompletionHandler (bool finished);

	[Register ("UIResponder", true)]
	public class UIResponder : NSObject
	{
		static WeakReference<UIResponder> firstResponder;

		public UIResponder () { }

		protected UIResponder (NSObjectFlag t) : base (t) { }

		protected internal UIResponder (NativeHandle handle) : base (handle) { }

		internal static UIResponder FirstResponder => firstResponder is not null && firstResponder.TryGetTarget (out var r) ? r : null;

		public virtual UIResponder NextResponder => null;

		public virtual bool CanBecomeFirstResponder => false;

		public virtual bool CanResignFirstResponder => true;

		public virtual bool IsFirstResponder => FirstResponder == this;

		public virtual bool BecomeFirstResponder ()
		{
			if (!CanBecomeFirstResponder)
				return false;
			var current = FirstResponder;
			if (current == this)
				return true;
			if (current is not null && !current.ResignFirstResponder ())
				return false;
			firstResponder = new WeakReference<UIResponder> (this);
			DidBecomeFirstResponder ();
			return true;
		}

		public virtual bool ResignFirstResponder ()
		{
			if (FirstResponder != this)
				return true;
			firstResponder = null;
			DidResignFirstResponder ();
			return true;
		}

		internal virtual void DidBecomeFirstResponder () { }

		internal virtual void DidResignFirstResponder () { }

		public virtual UIView InputView => null;

		public virtual UIView InputAccessoryView => null;

		public virtual void TouchesBegan (NSSet touches, UIEvent evt) => NextResponder?.TouchesBegan (touches, evt);

		public virtual void TouchesMoved (NSSet touches, UIEvent evt) => NextResponder?.TouchesMoved (touches, evt);

		public virtual void TouchesEnded (NSSet touches, UIEvent evt) => NextResponder?.TouchesEnded (touches, evt);

		public virtual void TouchesCancelled (NSSet touches, UIEvent evt) => NextResponder?.TouchesCancelled (touches, evt);

		public virtual bool CanPerform (Selector action, NSObject withSender) => RespondsToSelector (action);

		public virtual void MotionEnded (UIEventSubtype motion, UIEvent evt) { }
	}

	public enum UIEventSubtype : long { None, MotionShake }

	public interface IUIAppearance : INativeObject { }

	public interface IUICoordinateSpace : INativeObject { }

	public interface IUITraitEnvironment : INativeObject { }

	[Register ("UIView", true)]
	public class UIView : UIResponder, IEnumerable, IUIAppearance, IUICoordinateSpace, IUITraitEnvironment
	{
		readonly List<UIView> subviews = new List<UIView> ();
		readonly List<NSLayoutConstraint> constraints = new List<NSLayoutConstraint> ();
		readonly List<UIGestureRecognizer> gestureRecognizers = new List<UIGestureRecognizer> ();
		readonly List<UILayoutGuide> layoutGuides = new List<UILayoutGuide> ();
		WeakReference<UIView> superview;
		CGRect frame;
		CALayer layer;
		bool needsLayout = true;
		bool hidden;
		NFloat alpha = 1;
		UIColor backgroundColor;
		UIColor tintColor;
		UILayoutGuide safeArea, margins;
		NSLayoutXAxisAnchor leading, trailing, left, right, centerX;
		NSLayoutYAxisAnchor top, bottom, centerY, firstBaseline, lastBaseline;
		NSLayoutDimension width, height;

		public UIView () { }

		public UIView (CGRect frame)
		{
			this.frame = frame;
		}

		/// <summary>
		/// The coder is ignored here, so a view built this way starts with an empty frame and
		/// default properties, unlike UIKit, which decodes the archived view.
		/// </summary>
		public UIView (NSCoder coder) { }

		protected UIView (NSObjectFlag t) : base (t) { }

		protected internal UIView (NativeHandle handle) : base (handle) { }

		// The controller whose view this is, so responder chains and the screen find it.
		internal WeakReference<UIViewController> OwnerController { get; set; }

		internal UIViewController ViewController => OwnerController is not null && OwnerController.TryGetTarget (out var vc) ? vc : null;

		internal bool NeedsDisplay { get; private set; } = true;

		public override UIResponder NextResponder => (UIResponder) ViewController ?? Superview;

		public virtual CGRect Frame {
			get => frame;
			set {
				if (frame.Size != value.Size)
					SetNeedsLayout ();
				frame = value;
				if (layer is not null)
					layer.Frame = value;
			}
		}

		public virtual CGRect Bounds {
			// Bounds always has origin (0,0) in this stub, and setting Bounds keeps only the size,
			// whereas UIKit stores a bounds origin that shifts how subviews are placed.
			get => new CGRect (CGPoint.Empty, frame.Size);
			set => Frame = new CGRect (frame.Location, value.Size);
		}

		public virtual CGPoint Center {
			get => new CGPoint (frame.X + frame.Width / 2, frame.Y + frame.Height / 2);
			set => Frame = new CGRect (value.X - frame.Width / 2, value.Y - frame.Height / 2, frame.Width, frame.Height);
		}

		public virtual CALayer Layer {
			get {
				if (layer is null) {
					layer = new CALayer { Frame = frame };
					layer.Delegate = new WeakReference<NSObject> (this);
					if (backgroundColor is not null)
						layer.BackgroundColor = backgroundColor.CGColor;
				}
				return layer;
			}
		}

		public static Class LayerClass => new Class (typeof (CALayer));

		public virtual bool Hidden {
			get => hidden;
			set {
				hidden = value;
				DeviceScreen.Invalidate ();
			}
		}

		public virtual NFloat Alpha { get => alpha; set { alpha = value; DeviceScreen.Invalidate (); } }

		public virtual bool Opaque { get; set; }

		public virtual UIColor BackgroundColor {
			get => backgroundColor;
			set {
				backgroundColor = value;
				if (layer is not null)
					layer.BackgroundColor = value?.CGColor;
			}
		}

		public virtual UIColor TintColor {
			get => tintColor ?? Superview?.TintColor ?? UIColor.SystemBlue;
			// Only this view's TintColorDidChange runs, while UIKit also calls it on subviews that
			// inherit the tint.
			set { tintColor = value; TintColorDidChange (); }
		}

		public virtual UIViewTintAdjustmentMode TintAdjustmentMode { get; set; }

		public virtual void TintColorDidChange () { }

		public virtual bool ClipsToBounds { get => Layer.MasksToBounds; set => Layer.MasksToBounds = value; }

		public virtual bool UserInteractionEnabled { get; set; } = true;

		public virtual bool MultipleTouchEnabled { get; set; }

		public virtual bool ExclusiveTouch { get; set; }

		public virtual nint Tag { get; set; }

		public virtual UIViewContentMode ContentMode { get; set; }

		public virtual UIViewAutoresizing AutoresizingMask { get; set; }

		public virtual bool AutosizesSubviews { get; set; } = true;

		/// <summary>
		/// The transform is only stored: Frame, hit-testing and point conversion never apply it,
		/// unlike UIKit, where a non-identity transform changes the frame.
		/// </summary>
		public virtual CGAffineTransform Transform { get; set; } = CGAffineTransform.MakeIdentity ();

		public virtual bool TranslatesAutoresizingMaskIntoConstraints { get; set; } = true;

		public virtual UIEdgeInsets LayoutMargins { get; set; } = new UIEdgeInsets (8, 8, 8, 8);

		public virtual NSDirectionalEdgeInsets DirectionalLayoutMargins { get; set; }

		public virtual bool PreservesSuperviewLayoutMargins { get; set; }

		public virtual bool InsetsLayoutMarginsFromSafeArea { get; set; } = true;

		/// <summary>
		/// Only a window reports insets, and they are fixed values. In UIKit, subviews also get
		/// nonzero safe-area insets where they overlap the window's unsafe edges.
		/// </summary>
		public virtual UIEdgeInsets SafeAreaInsets => Window is null ? UIEdgeInsets.Zero : (this == Window ? new UIEdgeInsets (47, 0, 34, 0) : UIEdgeInsets.Zero);

		public virtual UISemanticContentAttribute SemanticContentAttribute { get; set; }

		public virtual UIUserInterfaceStyle OverrideUserInterfaceStyle { get; set; }

		/// <summary>
		/// Every view returns the shared current trait collection, so OverrideUserInterfaceStyle
		/// has no effect here, unlike UIKit, which applies the override to the view and its
		/// descendants.
		/// </summary>
		public virtual UITraitCollection TraitCollection => UITraitCollection.CurrentTraitCollection;

		public virtual void TraitCollectionDidChange (UITraitCollection previousTraitCollection) { }

		// Accessibility: the text screen shows a view's label or identifier where it has no text.
		public virtual string AccessibilityIdentifier { get; set; }
		public virtual string AccessibilityLabel { get; set; }
		public virtual string AccessibilityHint { get; set; }
		public virtual string AccessibilityValue { get; set; }
		public virtual bool IsAccessibilityElement { get; set; }
		public virtual bool AccessibilityElementsHidden { get; set; }
		public virtual UIAccessibilityTraits AccessibilityTraits { get; set; }
		public virtual bool ShouldGroupAccessibilityChildren { get; set; }
		public virtual NSObject [] AccessibilityElements { get; set; }

		public virtual CGSize IntrinsicContentSize => new CGSize (-1, -1);

		public static readonly NFloat NoIntrinsicMetric = -1;

		public static readonly CGSize UILayoutFittingCompressedSize = new CGSize (0, 0);

		public static readonly CGSize UILayoutFittingExpandedSize = new CGSize (10000, 10000);

		public virtual void InvalidateIntrinsicContentSize () => SetNeedsLayout ();

		public virtual CGSize SizeThatFits (CGSize size) => IntrinsicContentSize.Width >= 0 ? IntrinsicContentSize : frame.Size;

		public virtual void SizeToFit ()
		{
			var size = SizeThatFits (frame.Size);
			Frame = new CGRect (frame.Location, size);
		}

		public virtual CGSize SystemLayoutSizeFittingSize (CGSize size) => SizeThatFits (size);

		public virtual CGSize SystemLayoutSizeFittingSize (CGSize targetSize, UILayoutPriority horizontalFittingPriority, UILayoutPriority verticalFittingPriority) => SizeThatFits (targetSize);

		public UIView Superview => superview is not null && superview.TryGetTarget (out var s) ? s : null;

		public virtual UIView [] Subviews => subviews.ToArray ();

		internal List<UIView> SubviewList => subviews;

		public UIWindow Window {
			get {
				for (UIView v = this; v is not null; v = v.Superview)
					if (v is UIWindow w)
						return w;
				return null;
			}
		}

		public virtual void AddSubview (UIView view) => InsertSubview (view, subviews.Count);

		public void Add (UIView view) => AddSubview (view);

		public void AddSubviews (params UIView [] views)
		{
			if (views is null)
				return;
			foreach (var v in views)
				AddSubview (v);
		}

		public virtual void InsertSubview (UIView view, nint atIndex)
		{
			if (view is null || view == this)
				return;
			var oldWindow = view.Window;
			bool sameParent = view.Superview == this;
			if (!sameParent) {
				view.WillMoveToSuperview (this);
				var newWindow = Window;
				if (newWindow != oldWindow)
					view.WillMoveToWindow (newWindow);
			}
			view.Superview?.subviews.Remove (view);
			subviews.Insert ((int) Math.Clamp ((long) atIndex, 0, subviews.Count), view);
			view.superview = new WeakReference<UIView> (this);
			if (!sameParent) {
				view.MovedToSuperview ();
				if (Window != oldWindow)
					view.NotifyMovedToWindow ();
			}
			SetNeedsLayout ();
			DeviceScreen.Invalidate ();
		}

		public virtual void InsertSubviewAbove (UIView view, UIView siblingSubview)
		{
			int i = subviews.IndexOf (siblingSubview);
			InsertSubview (view, i < 0 ? subviews.Count : i + 1);
		}

		public virtual void InsertSubviewBelow (UIView view, UIView siblingSubview)
		{
			int i = subviews.IndexOf (siblingSubview);
			InsertSubview (view, i < 0 ? 0 : i);
		}

		public virtual void RemoveFromSuperview ()
		{
			var parent = Superview;
			if (parent is null)
				return;
			var oldWindow = Window;
			WillMoveToSuperview (null);
			if (oldWindow is not null)
				WillMoveToWindow (null);
			parent.WillRemoveSubview (this);
			parent.subviews.Remove (this);
			superview = null;
			// Constraints between this view and views outside it go with it.
			for (var p = parent; p is not null; p = p.Superview)
				p.constraints.RemoveAll (c => c.Involves (this));
			MovedToSuperview ();
			if (oldWindow is not null)
				NotifyMovedToWindow ();
			parent.SetNeedsLayout ();
			DeviceScreen.Invalidate ();
		}

		public virtual void BringSubviewToFront (UIView view)
		{
			if (subviews.Remove (view))
				subviews.Add (view);
		}

		public virtual void SendSubviewToBack (UIView view)
		{
			if (subviews.Remove (view))
				subviews.Insert (0, view);
		}

		public virtual void ExchangeSubview (nint atIndex, nint withSubviewAtIndex)
		{
			var a = subviews [(int) atIndex];
			subviews [(int) atIndex] = subviews [(int) withSubviewAtIndex];
			subviews [(int) withSubviewAtIndex] = a;
		}

		public virtual bool IsDescendantOfView (UIView view)
		{
			for (var v = this; v is not null; v = v.Superview)
				if (v == view)
					return true;
			return false;
		}

		public virtual UIView ViewWithTag (nint tag)
		{
			if (Tag == tag)
				return this;
			foreach (var v in subviews) {
				var found = v.ViewWithTag (tag);
				if (found is not null)
					return found;
			}
			return null;
		}

		public virtual void WillMoveToSuperview (UIView newsuper) { }
		public virtual void MovedToSuperview () { }
		public virtual void WillMoveToWindow (UIWindow window) { }
		public virtual void MovedToWindow () { }
		public virtual void SubviewAdded (UIView uiview) { }
		public virtual void WillRemoveSubview (UIView uiview) { }

		void NotifyMovedToWindow ()
		{
			MovedToWindow ();
			foreach (var v in subviews.ToArray ())
				v.NotifyMovedToWindow ();
		}

		// Layout: LayoutSubviews runs for views marked as needing it when the screen is shown
		// or LayoutIfNeeded is called.
		public virtual void SetNeedsLayout ()
		{
			needsLayout = true;
			DeviceScreen.Invalidate ();
		}

		public virtual void LayoutIfNeeded ()
		{
			if (needsLayout) {
				needsLayout = false;
				if (updateConstraintsNeeded) {
					updateConstraintsNeeded = false;
					UpdateConstraints ();
				}
				var vc = ViewController;
				vc?.ViewWillLayoutSubviews ();
				LayoutSubviews ();
				vc?.ViewDidLayoutSubviews ();
			}
			foreach (var v in subviews.ToArray ())
				v.LayoutIfNeeded ();
		}

		public virtual void LayoutSubviews ()
		{
			// Autoresizing: a subview that follows its parent's size gets it.
			foreach (var v in subviews)
				if ((v.AutoresizingMask & UIViewAutoresizing.FlexibleDimensions) == UIViewAutoresizing.FlexibleDimensions)
					v.Frame = Bounds;
		}

		public virtual void LayoutMarginsDidChange () { }

		public virtual void SafeAreaInsetsDidChange () { }

		bool updateConstraintsNeeded = true;

		public virtual void UpdateConstraints () { }

		public virtual void SetNeedsUpdateConstraints ()
		{
			updateConstraintsNeeded = true;
			SetNeedsLayout ();
		}

		public virtual void UpdateConstraintsIfNeeded ()
		{
			if (updateConstraintsNeeded) {
				updateConstraintsNeeded = false;
				UpdateConstraints ();
			}
		}

		public static bool RequiresConstraintBasedLayout => false;

		public virtual void SetNeedsDisplay ()
		{
			NeedsDisplay = true;
			DeviceScreen.Invalidate ();
		}

		public virtual void SetNeedsDisplayInRect (CGRect rect) => SetNeedsDisplay ();

		public virtual void Draw (CGRect rect) { }

		internal void DisplayIfNeeded ()
		{
			if (!NeedsDisplay)
				return;
			NeedsDisplay = false;
			var ctx = new CGContext ();
			UIGraphics.PushContext (ctx);
			try {
				Draw (Bounds);
			} finally {
				UIGraphics.PopContext ();
			}
		}

		// Constraints are kept and activated; the text device does not solve them into frames.
		public virtual NSLayoutConstraint [] Constraints => constraints.ToArray ();

		public virtual void AddConstraint (NSLayoutConstraint constraint)
		{
			if (constraint is null || constraints.Contains (constraint))
				return;
			constraints.Add (constraint);
			constraint.SetActive (this);
			SetNeedsLayout ();
		}

		public virtual void AddConstraints (NSLayoutConstraint [] constraints)
		{
			if (constraints is null)
				return;
			foreach (var c in constraints)
				AddConstraint (c);
		}

		public virtual void RemoveConstraint (NSLayoutConstraint constraint)
		{
			if (constraint is not null && constraints.Remove (constraint))
				constraint.SetInactive ();
		}

		public virtual void RemoveConstraints (NSLayoutConstraint [] constraints)
		{
			if (constraints is null)
				return;
			foreach (var c in constraints)
				RemoveConstraint (c);
		}

		internal void DetachConstraint (NSLayoutConstraint constraint) => constraints.Remove (constraint);

		public virtual NSLayoutXAxisAnchor LeadingAnchor => leading ??= new NSLayoutXAxisAnchor (this, NSLayoutAttribute.Leading);
		public virtual NSLayoutXAxisAnchor TrailingAnchor => trailing ??= new NSLayoutXAxisAnchor (this, NSLayoutAttribute.Trailing);
		public virtual NSLayoutXAxisAnchor LeftAnchor => left ??= new NSLayoutXAxisAnchor (this, NSLayoutAttribute.Left);
		public virtual NSLayoutXAxisAnchor RightAnchor => right ??= new NSLayoutXAxisAnchor (this, NSLayoutAttribute.Right);
		public virtual NSLayoutXAxisAnchor CenterXAnchor => centerX ??= new NSLayoutXAxisAnchor (this, NSLayoutAttribute.CenterX);
		public virtual NSLayoutYAxisAnchor TopAnchor => top ??= new NSLayoutYAxisAnchor (this, NSLayoutAttribute.Top);
		public virtual NSLayoutYAxisAnchor BottomAnchor => bottom ??= new NSLayoutYAxisAnchor (this, NSLayoutAttribute.Bottom);
		public virtual NSLayoutYAxisAnchor CenterYAnchor => centerY ??= new NSLayoutYAxisAnchor (this, NSLayoutAttribute.CenterY);
		public virtual NSLayoutYAxisAnchor FirstBaselineAnchor => firstBaseline ??= new NSLayoutYAxisAnchor (this, NSLayoutAttribute.FirstBaseline);
		public virtual NSLayoutYAxisAnchor LastBaselineAnchor => lastBaseline ??= new NSLayoutYAxisAnchor (this, NSLayoutAttribute.LastBaseline);
		public virtual NSLayoutDimension WidthAnchor => width ??= new NSLayoutDimension (this, NSLayoutAttribute.Width);
		public virtual NSLayoutDimension HeightAnchor => height ??= new NSLayoutDimension (this, NSLayoutAttribute.Height);

		public virtual UILayoutGuide SafeAreaLayoutGuide => safeArea ??= new UILayoutGuide { OwningView = this, Identifier = "UIViewSafeAreaLayoutGuide" };

		public virtual UILayoutGuide LayoutMarginsGuide => margins ??= new UILayoutGuide { OwningView = this, Identifier = "UIViewLayoutMarginsGuide" };

		public virtual UILayoutGuide ReadableContentGuide => LayoutMarginsGuide;

		public virtual UILayoutGuide [] LayoutGuides => layoutGuides.ToArray ();

		public virtual void AddLayoutGuide (UILayoutGuide guide)
		{
			guide.OwningView = this;
			layoutGuides.Add (guide);
		}

		public virtual void RemoveLayoutGuide (UILayoutGuide guide) => layoutGuides.Remove (guide);

		public virtual UILayoutPriority ContentCompressionResistancePriority (UILayoutConstraintAxis axis) => UILayoutPriority.DefaultHigh;
		/// <summary>
		/// Both setters ignore their arguments, and the getters always return the same fixed
		/// priorities, whereas UIKit stores the priority per axis and reports it back.
		/// </summary>
		public virtual void SetContentCompressionResistancePriority (float priority, UILayoutConstraintAxis axis) { }
		public virtual float ContentHuggingPriority (UILayoutConstraintAxis axis) => 250;
		public virtual void SetContentHuggingPriority (float priority, UILayoutConstraintAxis axis) { }

		// Gesture recognizers: a tap from the device fires those of the tapped view.
		public virtual UIGestureRecognizer [] GestureRecognizers {
			get => gestureRecognizers.Count == 0 ? null : gestureRecognizers.ToArray ();
			set {
				foreach (var g in gestureRecognizers.ToArray ())
					RemoveGestureRecognizer (g);
				if (value is not null)
					foreach (var g in value)
						AddGestureRecognizer (g);
			}
		}

		public virtual void AddGestureRecognizer (UIGestureRecognizer gestureRecognizer)
		{
			if (gestureRecognizer is null || gestureRecognizers.Contains (gestureRecognizer))
				return;
			gestureRecognizer.View?.RemoveGestureRecognizer (gestureRecognizer);
			gestureRecognizers.Add (gestureRecognizer);
			gestureRecognizer.AttachTo (this);
		}

		public virtual void RemoveGestureRecognizer (UIGestureRecognizer gestureRecognizer)
		{
			if (gestureRecognizer is not null && gestureRecognizers.Remove (gestureRecognizer))
				gestureRecognizer.AttachTo (null);
		}

		public virtual bool GestureRecognizerShouldBegin (UIGestureRecognizer gestureRecognizer) => true;

		public virtual bool EndEditing (bool force)
		{
			var responder = UIResponder.FirstResponder as UIView;
			if (responder is not null && responder.IsDescendantOfView (this))
				return responder.ResignFirstResponder () || force;
			return true;
		}

		public virtual CGRect ConvertRectToView (CGRect rect, UIView toView) => new CGRect (ConvertPointToView (rect.Location, toView), rect.Size);

		public virtual CGRect ConvertRectFromView (CGRect rect, UIView fromView) => new CGRect (ConvertPointFromView (rect.Location, fromView), rect.Size);

		public virtual CGPoint ConvertPointToView (CGPoint point, UIView toView)
		{
			var abs = ToWindow (point);
			return toView is null ? abs : toView.FromWindow (abs);
		}

		public virtual CGPoint ConvertPointFromView (CGPoint point, UIView fromView) => fromView is null ? FromWindow (point) : fromView.ConvertPointToView (point, this);

		CGPoint ToWindow (CGPoint p)
		{
			for (var v = this; v is not null && v is not UIWindow; v = v.Superview)
				p = new CGPoint (p.X + v.frame.X - (v is UIScrollView s ? s.ContentOffset.X : 0), p.Y + v.frame.Y - (v is UIScrollView s2 ? s2.ContentOffset.Y : 0));
			return p;
		}

		CGPoint FromWindow (CGPoint p)
		{
			var zero = ToWindow (CGPoint.Empty);
			return new CGPoint (p.X - zero.X, p.Y - zero.Y);
		}

		public virtual bool PointInside (CGPoint point, UIEvent uievent) => Bounds.Contains (point);

		public virtual UIView HitTest (CGPoint point, UIEvent uievent)
		{
			if (Hidden || !UserInteractionEnabled || Alpha < 0.01f || !PointInside (point, uievent))
				return null;
			for (int i = subviews.Count - 1; i >= 0; i--) {
				var v = subviews [i];
				var hit = v.HitTest (new CGPoint (point.X - v.frame.X, point.Y - v.frame.Y), uievent);
				if (hit is not null)
					return hit;
			}
			return this;
		}

		/// <summary>
		/// The snapshot is an empty view with the same frame, unlike UIKit, which returns a view
		/// showing the rendered content.
		/// </summary>
		public virtual UIView SnapshotView (bool afterScreenUpdates) => new UIView (frame);

		/// <summary>
		/// Nothing is drawn into the current context, yet the method reports success.
		/// </summary>
		public virtual bool DrawViewHierarchy (CGRect rect, bool afterScreenUpdates) => true;

		// Animations finish at once: the block runs, then the completion with finished = true.
		public static void Animate (double duration, Action animation) => Animate (duration, 0, 0, animation, null);

		public static void Animate (double duration, Action animation, Action completion) => Animate (duration, 0, 0, animation, completion);

		public static void Animate (double duration, double delay, UIViewAnimationOptions options, Action animation, Action completion)
		{
			AnimateNotify (duration, delay, options, animation, completion is null ? null : new UICompletionHandler (_ => completion ()));
		}

		public static void AnimateNotify (double duration, Action animation, UICompletionHandler completion) => AnimateNotify (duration, 0, 0, animation, completion);

		public static void AnimateNotify (double duration, double delay, UIViewAnimationOptions options, Action animation, UICompletionHandler completion)
		{
			void run ()
			{
				animation?.Invoke ();
				if (completion is not null)
					MainLoop.Post (() => completion (true));
			}
			if (delay > 0)
				MainLoop.PostDelayed (TimeSpan.FromSeconds (delay), run);
			else
				run ();
		}

		public static void AnimateNotify (double duration, double delay, NFloat springWithDampingRatio, NFloat initialSpringVelocity, UIViewAnimationOptions options, Action animation, UICompletionHandler completion)
			=> AnimateNotify (duration, delay, options, animation, completion);

		public static Task<bool> AnimateNotifyAsync (double duration, Action animation) => AnimateNotifyAsync (duration, 0, 0, animation);

		public static Task<bool> AnimateNotifyAsync (double duration, double delay, UIViewAnimationOptions options, Action animation)
		{
			var tcs = new TaskCompletionSource<bool> ();
			AnimateNotify (duration, delay, options, animation, finished => tcs.TrySetResult (finished));
			return tcs.Task;
		}

		public static Task<bool> AnimateNotifyAsync (double duration, double delay, NFloat springWithDampingRatio, NFloat initialSpringVelocity, UIViewAnimationOptions options, Action animation)
			=> AnimateNotifyAsync (duration, delay, options, animation);

		public static Task AnimateAsync (double duration, Action animation) => AnimateNotifyAsync (duration, animation);

		public static void Transition (UIView withView, double duration, UIViewAnimationOptions options, Action animation, Action completion)
			=> Animate (duration, 0, options, animation, completion);

		/// <summary>
		/// The views are always swapped in the hierarchy, whatever the options. In UIKit, the
		/// ShowHideTransitionViews option hides and shows the views instead of removing and adding
		/// them.
		/// </summary>
		public static void Transition (UIView fromView, UIView toView, double duration, UIViewAnimationOptions options, Action completion)
		{
			var parent = fromView?.Superview;
			if (parent is not null && toView is not null) {
				parent.InsertSubviewAbove (toView, fromView);
				fromView.RemoveFromSuperview ();
			}
			if (completion is not null)
				MainLoop.Post (completion);
		}

		public static Task<bool> TransitionNotifyAsync (UIView withView, double duration, UIViewAnimationOptions options, Action animation)
			=> AnimateNotifyAsync (duration, 0, options, animation);

		public static void PerformWithoutAnimation (Action actionsWithoutAnimation) => actionsWithoutAnimation?.Invoke ();

		public static void AnimateKeyframes (double duration, double delay, UIViewKeyframeAnimationOptions options, Action animations, UICompletionHandler completion)
			=> AnimateNotify (duration, delay, 0, animations, completion);

		public static void AddKeyframeWithRelativeStartTime (double frameStartTime, double frameDuration, Action animations) => animations?.Invoke ();

		/// <summary>
		/// The stub always reports false and SetAnimationsEnabled ignores its argument, while UIKit
		/// starts enabled and stores the setting.
		/// </summary>
		public static bool AreAnimationsEnabled => false;

		public static void SetAnimationsEnabled (bool enabled) { }

		public static void BeginAnimations (string animation) { }

		public static void CommitAnimations () { }

		public static void SetAnimationDuration (double duration) { }

		public static void SetAnimationCurve (UIViewAnimationCurve curve) { }

		public IEnumerator GetEnumerator () => subviews.ToArray ().GetEnumerator ();

		/// <summary>
		/// Values set on this proxy are never read by any view, unlike UIKit, where appearance
		/// settings are applied to views as they are added.
		/// </summary>
		public static UIViewAppearance Appearance { get; } = new UIViewAppearance ();

		public class UIViewAppearance : NSObject
		{
			public virtual UIColor BackgroundColor { get; set; }
			public virtual UIColor TintColor { get; set; }
		}

		protected override void Dispose (bool disposing)
		{
			base.Dispose (disposing);
		}
	}

	[Flags]
	public enum UIViewKeyframeAnimationOptions : ulong { LayoutSubviews = 1, AllowUserInteraction = 2, BeginFromCurrentState = 4, CalculationModeLinear = 0 }
}
