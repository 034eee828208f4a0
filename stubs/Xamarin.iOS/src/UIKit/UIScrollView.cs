// Stand-in for UIKit.UIScrollView, UIStackView and UIRefreshControl.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using CoreGraphics;
using Foundation;
using ObjCRuntime;

namespace UIKit
{
	/// <summary>
	/// Scroll, stack and refresh views: offset changes go through ContentOffset, which tells the
	/// delegate and the Scrolled event. A device scroll runs the whole drag sequence. The stack
	/// view keeps its own ordered list beside its subviews.
	/// </summary>
	public interface IUIScrollViewDelegate : INativeObject
	{
		[Export ("scrollViewDidScroll:")]
		void Scrolled (UIScrollView scrollView) { }
		[Export ("scrollViewWillBeginDragging:")]
		void DraggingStarted (UIScrollView scrollView) { }
		[Export ("scrollViewDidEndDragging:willDecelerate:")]
		void DraggingEnded (UIScrollView scrollView, bool willDecelerate) { }
		[Export ("scrollViewDidEndDecelerating:")]
		void DecelerationEnded (UIScrollView scrollView) { }
		[Export ("scrollViewDidEndScrollingAnimation:")]
		void ScrollAnimationEnded (UIScrollView scrollView) { }
	}

	[Register ("UIScrollViewDelegate", true)]
	public class UIScrollViewDelegate : NSObject, IUIScrollViewDelegate
	{
		public virtual void Scrolled (UIScrollView scrollView) { }
		public virtual void DraggingStarted (UIScrollView scrollView) { }
		public virtual void DraggingEnded (UIScrollView scrollView, bool willDecelerate) { }
		public virtual void DecelerationEnded (UIScrollView scrollView) { }
		public virtual void ScrollAnimationEnded (UIScrollView scrollView) { }
	}

	[Register ("UIScrollView", true)]
	public class UIScrollView : UIView
	{
		CGPoint contentOffset;
		UIRefreshControl refreshControl;

		public UIScrollView () { }
		public UIScrollView (CGRect frame) : base (frame) { }
		public UIScrollView (NSCoder coder) : base (coder) { }
		protected UIScrollView (NSObjectFlag t) : base (t) { }
		protected internal UIScrollView (NativeHandle handle) : base (handle) { }

		public virtual CGSize ContentSize { get; set; }
		public virtual UIEdgeInsets ContentInset { get; set; }
		/// <summary>
		/// Returns ContentInset alone; UIKit also adds safe-area insets according to
		/// ContentInsetAdjustmentBehavior.
		/// </summary>
		public virtual UIEdgeInsets AdjustedContentInset => ContentInset;
		public virtual UIEdgeInsets ScrollIndicatorInsets { get; set; }
		public virtual UIEdgeInsets VerticalScrollIndicatorInsets { get; set; }
		public virtual UIScrollViewContentInsetAdjustmentBehavior ContentInsetAdjustmentBehavior { get; set; }
		public virtual UIScrollViewKeyboardDismissMode KeyboardDismissMode { get; set; }
		public virtual UIScrollViewIndicatorStyle IndicatorStyle { get; set; }
		public virtual bool ScrollEnabled { get; set; } = true;
		public virtual bool PagingEnabled { get; set; }
		public virtual bool Bounces { get; set; } = true;
		public virtual bool AlwaysBounceVertical { get; set; }
		public virtual bool AlwaysBounceHorizontal { get; set; }
		public virtual bool ShowsVerticalScrollIndicator { get; set; } = true;
		public virtual bool ShowsHorizontalScrollIndicator { get; set; } = true;
		public virtual bool DirectionalLockEnabled { get; set; }
		public virtual bool DelaysContentTouches { get; set; } = true;
		public virtual bool CanCancelContentTouches { get; set; } = true;
		public virtual bool ScrollsToTop { get; set; } = true;
		public virtual NFloat ZoomScale { get; set; } = 1;
		public virtual NFloat MinimumZoomScale { get; set; } = 1;
		public virtual NFloat MaximumZoomScale { get; set; } = 1;
		/// <summary>
		/// Defaults to 0 here, unlike UIKit, whose default is the normal rate.
		/// </summary>
		public virtual nfloat DecelerationRate { get; set; }
		/// <summary>
		/// Dragging, Decelerating and Tracking are fixed false here, while UIKit reports the live
		/// touch state.
		/// </summary>
		public virtual bool Dragging => false;
		public virtual bool Decelerating => false;
		public virtual bool Tracking => false;
		public UIGestureRecognizer PanGestureRecognizer { get; } = new UIPanGestureRecognizer ();

		public virtual CGPoint ContentOffset {
			get => contentOffset;
			set {
				contentOffset = value;
				Protocol.Send (WeakDelegate, "scrollViewDidScroll:", this);
				Scrolled?.Invoke (this, EventArgs.Empty);
			}
		}

		public virtual UIRefreshControl RefreshControl {
			get => refreshControl;
			set {
				refreshControl?.RemoveFromSuperview ();
				refreshControl = value;
				if (value is not null)
					InsertSubview (value, 0);
			}
		}

		public virtual void SetContentOffset (CGPoint contentOffset, bool animated)
		{
			ContentOffset = contentOffset;
			if (animated)
				MainLoop.Post (() => {
					Protocol.Send (WeakDelegate, "scrollViewDidEndScrollingAnimation:", this);
					ScrollAnimationEnded?.Invoke (this, EventArgs.Empty);
				});
		}

		/// <summary>
		/// Moves the offset to the rect's origin here; UIKit scrolls only as far as needed, and not
		/// at all when the rect is already visible.
		/// </summary>
		public virtual void ScrollRectToVisible (CGRect rect, bool animated) => SetContentOffset (rect.Location, animated);

		public virtual void SetZoomScale (NFloat scale, bool animated) => ZoomScale = scale;

		public virtual void FlashScrollIndicators () { }

		public NSObject WeakDelegate { get; set; }

		public IUIScrollViewDelegate Delegate {
			get => WeakDelegate as IUIScrollViewDelegate;
			set => WeakDelegate = value as NSObject;
		}

		public event EventHandler Scrolled;
		public event EventHandler DecelerationEnded;
		public event EventHandler DraggingStarted;
		public event EventHandler<DraggingEventArgs> DraggingEnded;
		public event EventHandler ScrollAnimationEnded;

		// A scroll from the device ends as a drag does.
		internal void ScrollBy (NFloat dy)
		{
			Protocol.Send (WeakDelegate, "scrollViewWillBeginDragging:", this);
			DraggingStarted?.Invoke (this, EventArgs.Empty);
			ContentOffset = new CGPoint (contentOffset.X, NFloat.Max (0, contentOffset.Y + dy));
			Protocol.Send (WeakDelegate, "scrollViewDidEndDragging:willDecelerate:", this, false);
			DraggingEnded?.Invoke (this, new DraggingEventArgs (false));
			Protocol.Send (WeakDelegate, "scrollViewDidEndDecelerating:", this);
			DecelerationEnded?.Invoke (this, EventArgs.Empty);
		}
	}

	public class DraggingEventArgs : EventArgs
	{
		public DraggingEventArgs (bool decelerate) { Decelerate = decelerate; }
		public bool Decelerate { get; set; }
	}

	[Register ("UIRefreshControl", true)]
	public class UIRefreshControl : UIControl
	{
		public UIRefreshControl () { }
		protected internal UIRefreshControl (NativeHandle handle) : base (handle) { }

		public virtual bool Refreshing { get; private set; }
		public bool IsRefreshing => Refreshing;
		public virtual NSAttributedString AttributedTitle { get; set; }

		public virtual void BeginRefreshing () { Refreshing = true; DeviceScreen.Invalidate (); }
		public virtual void EndRefreshing () { Refreshing = false; DeviceScreen.Invalidate (); }

		// Pulling down from the device.
		internal void Pull ()
		{
			BeginRefreshing ();
			SendActionForControlEvents (UIControlEvent.ValueChanged);
		}
	}

	[Register ("UIStackView", true)]
	public class UIStackView : UIView
	{
		readonly List<UIView> arranged = new List<UIView> ();

		public UIStackView () { }
		public UIStackView (CGRect frame) : base (frame) { }
		public UIStackView (NSCoder coder) : base (coder) { }
		public UIStackView (UIView [] views) { foreach (var v in views) AddArrangedSubview (v); }
		protected UIStackView (NSObjectFlag t) : base (t) { }
		protected internal UIStackView (NativeHandle handle) : base (handle) { }

		public virtual UILayoutConstraintAxis Axis { get; set; }
		public virtual UIStackViewDistribution Distribution { get; set; }
		public virtual UIStackViewAlignment Alignment { get; set; }
		public virtual NFloat Spacing { get; set; }
		public virtual bool BaselineRelativeArrangement { get; set; }
		public virtual bool LayoutMarginsRelativeArrangement { get; set; }

		public virtual UIView [] ArrangedSubviews => arranged.ToArray ();

		public virtual void AddArrangedSubview (UIView view)
		{
			if (view is null)
				return;
			arranged.Remove (view);
			arranged.Add (view);
			AddSubview (view);
		}

		public virtual void InsertArrangedSubview (UIView view, nuint stackIndex)
		{
			if (view is null)
				return;
			arranged.Remove (view);
			// An index past the end is clamped to the end here, where UIKit throws.
			arranged.Insert ((int) Math.Min ((ulong) stackIndex, (ulong) arranged.Count), view);
			AddSubview (view);
		}

		public virtual void RemoveArrangedSubview (UIView view) => arranged.Remove (view);

		/// <summary>
		/// Ignored here; UIKit keeps this spacing after the given view.
		/// </summary>
		public virtual void SetCustomSpacing (NFloat spacing, UIView arrangedSubview) { }

		public override void RemoveFromSuperview () => base.RemoveFromSuperview ();

		internal void Forget (UIView view) => arranged.Remove (view);

		public override void WillRemoveSubview (UIView uiview) => arranged.Remove (uiview);
	}
}
