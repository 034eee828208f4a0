// Stand-in for UIKit's touches and gesture recognizers (UITouch, UIEvent, UIGestureRecognizer
// and its tap, long-press, swipe and pan kinds). A tap from the device fires them.
using System;
using System.Collections.Generic;
using CoreGraphics;
using Foundation;
using ObjCRuntime;

namespace UIKit
{
	/// <summary>
	/// Touches and recognizers do no real tracking. Fire, given a point, checks Enabled and both
	/// ShouldBegin hooks. It then sets each state from StatesOfATap in turn and calls every target
	/// once per state before resetting to Possible, so a pan's targets run three times (Began,
	/// Changed, Ended).
	/// </summary>
	public enum UITouchPhase : long { Began, Moved, Stationary, Ended, Cancelled }

	[Register ("UITouch", true)]
	public class UITouch : NSObject
	{
		readonly CGPoint location;

		internal UITouch (UIView view, CGPoint location, UITouchPhase phase)
		{
			View = view;
			this.location = location;
			Phase = phase;
			Window = view?.Window;
		}

		public UIView View { get; }
		public UIWindow Window { get; }
		public UITouchPhase Phase { get; }
		/// <summary>
		/// Always 1, where UIKit counts taps made in quick succession.
		/// </summary>
		public nint TapCount => 1;
		public double Timestamp => Environment.TickCount64 / 1000.0;

		public CGPoint LocationInView (UIView view) => View is null ? location : View.ConvertPointToView (location, view);

		/// <summary>
		/// Returns the current location, unlike UIKit, which gives the touch's prior position, so
		/// no movement is ever seen.
		/// </summary>
		public CGPoint PreviousLocationInView (UIView view) => LocationInView (view);
	}

	public enum UIEventType : long { Touches, Motion, RemoteControl, Presses }

	[Register ("UIEvent", true)]
	public class UIEvent : NSObject
	{
		readonly NSSet touches;

		internal UIEvent (NSSet touches)
		{
			this.touches = touches ?? new NSSet ();
		}

		public UIEventType Type => UIEventType.Touches;

		public double Timestamp => Environment.TickCount64 / 1000.0;

		public NSSet AllTouches => touches;

		public NSSet TouchesForView (UIView view) => new NSSet (Array.FindAll (touches.ToArray<UITouch> (), t => t.View == view));

		/// <summary>
		/// Ignores the window and returns every touch, where UIKit filters by window.
		/// </summary>
		public NSSet TouchesForWindow (UIWindow window) => touches;
	}

	[Register ("UIGestureRecognizer", true)]
	public class UIGestureRecognizer : NSObject
	{
		readonly List<Action> actions = new List<Action> ();
		readonly List<Action<UIGestureRecognizer>> recognizerActions = new List<Action<UIGestureRecognizer>> ();
		WeakReference<UIView> view;
		CGPoint location;

		public UIGestureRecognizer () { }

		public UIGestureRecognizer (Action action) => AddTarget (action);

		public UIGestureRecognizer (NSObject target, Selector action) => AddTarget (target, action);

		protected internal UIGestureRecognizer (NativeHandle handle) : base (handle) { }

		public UIView View => view is not null && view.TryGetTarget (out var v) ? v : null;

		internal void AttachTo (UIView v) => view = v is null ? null : new WeakReference<UIView> (v);

		public UIGestureRecognizerState State { get; set; }

		public bool Enabled { get; set; } = true;

		public bool CancelsTouchesInView { get; set; } = true;

		public bool DelaysTouchesBegan { get; set; }

		public bool DelaysTouchesEnded { get; set; } = true;

		public bool RequiresExclusiveTouchType { get; set; }

		public string Name { get; set; }

		public NSObject WeakDelegate { get; set; }

		public IUIGestureRecognizerDelegate Delegate {
			get => WeakDelegate as IUIGestureRecognizerDelegate;
			set => WeakDelegate = value as NSObject;
		}

		public Func<UIGestureRecognizer, bool> ShouldBegin { get; set; }

		public Func<UIGestureRecognizer, UITouch, bool> ShouldReceiveTouch { get; set; }

		public Func<UIGestureRecognizer, UIGestureRecognizer, bool> ShouldRecognizeSimultaneously { get; set; }

		/// <summary>
		/// Fixed at 1, whatever the number of touches.
		/// </summary>
		public nint NumberOfTouches => 1;

		public virtual CGPoint LocationInView (UIView view) => View is null || view is null ? location : View.ConvertPointToView (location, view);

		public virtual CGPoint LocationOfTouch (nint touchIndex, UIView inView) => LocationInView (inView);

		public void AddTarget (Action action)
		{
			if (action is not null)
				actions.Add (action);
		}

		public void AddTarget (Action<NSObject> action)
		{
			if (action is not null)
				recognizerActions.Add (r => action (r));
		}

		internal void AddRecognizerTarget (Action<UIGestureRecognizer> action)
		{
			if (action is not null)
				recognizerActions.Add (action);
		}

		public void AddTarget (NSObject target, Selector action)
		{
			if (target is not null && action is not null)
				actions.Add (() => target.PerformSelector (action, this));
		}

		/// <summary>
		/// Does nothing, unlike UIKit, so a target added here keeps being called.
		/// </summary>
		public void RemoveTarget (NSObject target, Selector action)
		{
		}

		/// <summary>
		/// Records nothing; recognizers here never wait for another one to fail.
		/// </summary>
		public void RequireGestureRecognizerToFail (UIGestureRecognizer otherGestureRecognizer) { }

		// What a tap from the device does: the recognizer passes through its states and calls
		// its targets, unless disabled or its delegate declines.
		internal bool Fire (CGPoint point)
		{
			if (!Enabled)
				return false;
			location = point;
			if (ShouldBegin is not null && !ShouldBegin (this))
				return false;
			if (Delegate is IUIGestureRecognizerDelegate d && WeakDelegate.RespondsToSelector (new Selector ("gestureRecognizerShouldBegin:")) && !d.ShouldBegin (this))
				return false;
			foreach (var state in StatesOfATap) {
				State = state;
				foreach (var a in actions.ToArray ())
					a ();
				foreach (var a in recognizerActions.ToArray ())
					a (this);
			}
			State = UIGestureRecognizerState.Possible;
			return true;
		}

		internal virtual UIGestureRecognizerState [] StatesOfATap => new [] { UIGestureRecognizerState.Ended };
	}

	public interface IUIGestureRecognizerDelegate : INativeObject
	{
		[Export ("gestureRecognizerShouldBegin:")]
		bool ShouldBegin (UIGestureRecognizer recognizer) => true;

		[Export ("gestureRecognizer:shouldReceiveTouch:")]
		bool ShouldReceiveTouch (UIGestureRecognizer recognizer, UITouch touch) => true;

		[Export ("gestureRecognizer:shouldRecognizeSimultaneouslyWithGestureRecognizer:")]
		bool ShouldRecognizeSimultaneously (UIGestureRecognizer gestureRecognizer, UIGestureRecognizer otherGestureRecognizer) => false;
	}

	[Register ("UIGestureRecognizerDelegate", true)]
	public class UIGestureRecognizerDelegate : NSObject, IUIGestureRecognizerDelegate
	{
		public virtual bool ShouldBegin (UIGestureRecognizer recognizer) => true;
		public virtual bool ShouldReceiveTouch (UIGestureRecognizer recognizer, UITouch touch) => true;
		public virtual bool ShouldRecognizeSimultaneously (UIGestureRecognizer gestureRecognizer, UIGestureRecognizer otherGestureRecognizer) => false;
	}

	[Register ("UITapGestureRecognizer", true)]
	public class UITapGestureRecognizer : UIGestureRecognizer
	{
		public UITapGestureRecognizer () { }
		public UITapGestureRecognizer (Action action) : base (action) { }
		public UITapGestureRecognizer (Action<UITapGestureRecognizer> action) => AddRecognizerTarget (r => action ((UITapGestureRecognizer) r));
		public UITapGestureRecognizer (NSObject target, Selector action) : base (target, action) { }

		public nuint NumberOfTapsRequired { get; set; } = 1;
		public nuint NumberOfTouchesRequired { get; set; } = 1;
	}

	[Register ("UILongPressGestureRecognizer", true)]
	public class UILongPressGestureRecognizer : UIGestureRecognizer
	{
		public UILongPressGestureRecognizer () { }
		public UILongPressGestureRecognizer (Action action) : base (action) { }
		public UILongPressGestureRecognizer (Action<UILongPressGestureRecognizer> action) => AddRecognizerTarget (r => action ((UILongPressGestureRecognizer) r));
		public UILongPressGestureRecognizer (NSObject target, Selector action) : base (target, action) { }

		public double MinimumPressDuration { get; set; } = 0.5;

		internal override UIGestureRecognizerState [] StatesOfATap => new [] { UIGestureRecognizerState.Began, UIGestureRecognizerState.Ended };
	}

	[Register ("UISwipeGestureRecognizer", true)]
	public class UISwipeGestureRecognizer : UIGestureRecognizer
	{
		public UISwipeGestureRecognizer () { }
		public UISwipeGestureRecognizer (Action action) : base (action) { }
		public UISwipeGestureRecognizer (Action<UISwipeGestureRecognizer> action) => AddRecognizerTarget (r => action ((UISwipeGestureRecognizer) r));
		public UISwipeGestureRecognizer (NSObject target, Selector action) : base (target, action) { }

		public UISwipeGestureRecognizerDirection Direction { get; set; } = UISwipeGestureRecognizerDirection.Right;
	}

	[Register ("UIPanGestureRecognizer", true)]
	public class UIPanGestureRecognizer : UIGestureRecognizer
	{
		public UIPanGestureRecognizer () { }
		public UIPanGestureRecognizer (Action action) : base (action) { }
		public UIPanGestureRecognizer (Action<UIPanGestureRecognizer> action) => AddRecognizerTarget (r => action ((UIPanGestureRecognizer) r));
		public UIPanGestureRecognizer (NSObject target, Selector action) : base (target, action) { }

		/// <summary>
		/// Translation and velocity are always zero and SetTranslation is ignored, where UIKit
		/// tracks the finger's movement.
		/// </summary>
		public CGPoint TranslationInView (UIView view) => CGPoint.Empty;
		public void SetTranslation (CGPoint translation, UIView view) { }
		public CGPoint VelocityInView (UIView view) => CGPoint.Empty;

		internal override UIGestureRecognizerState [] StatesOfATap => new [] { UIGestureRecognizerState.Began, UIGestureRecognizerState.Changed, UIGestureRecognizerState.Ended };
	}

	[Register ("UIPinchGestureRecognizer", true)]
	public class UIPinchGestureRecognizer : UIGestureRecognizer
	{
		public UIPinchGestureRecognizer () { }
		public UIPinchGestureRecognizer (Action action) : base (action) { }
		public System.Runtime.InteropServices.NFloat Scale { get; set; } = 1;
	}
}
