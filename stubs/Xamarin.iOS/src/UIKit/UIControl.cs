// Stand-in for UIKit.UIControl and the simple controls (UILabel, UIButton, UIImageView,
// UISwitch, UISegmentedControl, UISlider, UIStepper, UIPageControl, UIProgressView,
// UIActivityIndicatorView). Controls raise their events when sent the matching control event.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using CoreGraphics;
using Foundation;
using ObjCRuntime;

namespace UIKit
{
	[Register ("UIControl", true)]
	public class UIControl : UIView
	{
		readonly List<(UIControlEvent events, EventHandler handler)> handlers = new List<(UIControlEvent, EventHandler)> ();
		readonly List<(UIControlEvent events, NSObject target, Selector action)> targets = new List<(UIControlEvent, NSObject, Selector)> ();
		bool enabled = true;

		public UIControl () { }
		public UIControl (CGRect frame) : base (frame) { }
		public UIControl (NSCoder coder) : base (coder) { }
		protected UIControl (NSObjectFlag t) : base (t) { }
		protected internal UIControl (NativeHandle handle) : base (handle) { }

		public virtual bool Enabled { get => enabled; set { enabled = value; DeviceScreen.Invalidate (); } }
		public virtual bool Selected { get; set; }
		public virtual bool Highlighted { get; set; }
		public virtual UIControlState State => (Enabled ? 0 : UIControlState.Disabled) | (Selected ? UIControlState.Selected : 0) | (Highlighted ? UIControlState.Highlighted : 0);
		public virtual UIControlContentVerticalAlignment VerticalAlignment { get; set; }
		public virtual UIControlContentHorizontalAlignment HorizontalAlignment { get; set; }
		/// <summary>
		/// Always false in this stub, even during a touch, unlike UIKit, which reports whether the
		/// control is tracking a touch.
		/// </summary>
		public virtual bool Tracking => false;
		public virtual bool TouchInside => false;

		public UIControlEvent AllControlEvents {
			get {
				UIControlEvent e = 0;
				foreach (var h in handlers)
					e |= h.events;
				foreach (var t in targets)
					e |= t.events;
				return e;
			}
		}

		public void AddTarget (EventHandler notification, UIControlEvent events)
		{
			if (notification is not null)
				handlers.Add ((events, notification));
		}

		public void RemoveTarget (EventHandler notification, UIControlEvent events)
		{
			int i = handlers.FindIndex (h => h.handler == notification && (h.events & events) != 0);
			if (i >= 0)
				handlers.RemoveAt (i);
		}

		public virtual void AddTarget (NSObject target, Selector sel, UIControlEvent events) => targets.Add ((events, target, sel));

		public virtual void RemoveTarget (NSObject target, Selector sel, UIControlEvent events) =>
			targets.RemoveAll (t => t.target == target && (sel is null || t.action?.Name == sel.Name) && (t.events & events) != 0);

		public void AddAction (UIAction action, UIControlEvent controlEvents)
		{
			if (action is not null)
				handlers.Add ((controlEvents, (s, e) => action.Handler?.Invoke (action)));
		}

		// Sends each event in the set to the handlers and targets registered for it.
		public virtual void SendActionForControlEvents (UIControlEvent events)
		{
			foreach (UIControlEvent single in Enum.GetValues (typeof (UIControlEvent))) {
				if (single == 0 || !IsSingleBit ((ulong) single) || (events & single) == 0)
					continue;
				foreach (var h in handlers.ToArray ())
					if ((h.events & single) != 0)
						h.handler (this, EventArgs.Empty);
				foreach (var t in targets.ToArray ())
					if ((t.events & single) != 0)
						(t.target ?? (NSObject) NextResponder)?.PerformSelector (t.action, this);
			}
			DeviceScreen.Invalidate ();
		}

		static bool IsSingleBit (ulong v) => (v & (v - 1)) == 0;

		public virtual void SendAction (Selector action, NSObject target, UIEvent forEvent) => target?.PerformSelector (action, this);

		public virtual bool BeginTracking (UITouch uitouch, UIEvent uievent) => true;
		public virtual bool ContinueTracking (UITouch uitouch, UIEvent uievent) => true;
		public virtual void EndTracking (UITouch uitouch, UIEvent uievent) { }
		public virtual void CancelTracking (UIEvent uievent) { }

		// What a tap does on a control: the touch-down and touch-up-inside events, and what the
		// kind of control does on a tap (a switch flips, a text field starts editing...).
		internal virtual void Tap ()
		{
			if (!Enabled)
				return;
			SendActionForControlEvents (UIControlEvent.TouchDown);
			SendActionForControlEvents (UIControlEvent.TouchUpInside | UIControlEvent.PrimaryActionTriggered);
		}

		EventHandler Handler (UIControlEvent e, EventHandler value, bool add)
		{
			if (add)
				AddTarget (value, e);
			else
				RemoveTarget (value, e);
			return value;
		}

		public event EventHandler TouchDown { add => Handler (UIControlEvent.TouchDown, value, true); remove => Handler (UIControlEvent.TouchDown, value, false); }
		public event EventHandler TouchDownRepeat { add => Handler (UIControlEvent.TouchDownRepeat, value, true); remove => Handler (UIControlEvent.TouchDownRepeat, value, false); }
		public event EventHandler TouchDragInside { add => Handler (UIControlEvent.TouchDragInside, value, true); remove => Handler (UIControlEvent.TouchDragInside, value, false); }
		public event EventHandler TouchDragOutside { add => Handler (UIControlEvent.TouchDragOutside, value, true); remove => Handler (UIControlEvent.TouchDragOutside, value, false); }
		public event EventHandler TouchDragEnter { add => Handler (UIControlEvent.TouchDragEnter, value, true); remove => Handler (UIControlEvent.TouchDragEnter, value, false); }
		public event EventHandler TouchDragExit { add => Handler (UIControlEvent.TouchDragExit, value, true); remove => Handler (UIControlEvent.TouchDragExit, value, false); }
		public event EventHandler TouchUpInside { add => Handler (UIControlEvent.TouchUpInside, value, true); remove => Handler (UIControlEvent.TouchUpInside, value, false); }
		public event EventHandler TouchUpOutside { add => Handler (UIControlEvent.TouchUpOutside, value, true); remove => Handler (UIControlEvent.TouchUpOutside, value, false); }
		public event EventHandler TouchCancel { add => Handler (UIControlEvent.TouchCancel, value, true); remove => Handler (UIControlEvent.TouchCancel, value, false); }
		public event EventHandler ValueChanged { add => Handler (UIControlEvent.ValueChanged, value, true); remove => Handler (UIControlEvent.ValueChanged, value, false); }
		public event EventHandler PrimaryActionTriggered { add => Handler (UIControlEvent.PrimaryActionTriggered, value, true); remove => Handler (UIControlEvent.PrimaryActionTriggered, value, false); }
		public event EventHandler EditingDidBegin { add => Handler (UIControlEvent.EditingDidBegin, value, true); remove => Handler (UIControlEvent.EditingDidBegin, value, false); }
		public event EventHandler EditingChanged { add => Handler (UIControlEvent.EditingChanged, value, true); remove => Handler (UIControlEvent.EditingChanged, value, false); }
		public event EventHandler EditingDidEnd { add => Handler (UIControlEvent.EditingDidEnd, value, true); remove => Handler (UIControlEvent.EditingDidEnd, value, false); }
		public event EventHandler EditingDidEndOnExit { add => Handler (UIControlEvent.EditingDidEndOnExit, value, true); remove => Handler (UIControlEvent.EditingDidEndOnExit, value, false); }
		public event EventHandler AllTouchEvents { add => Handler (UIControlEvent.AllTouchEvents, value, true); remove => Handler (UIControlEvent.AllTouchEvents, value, false); }
		public event EventHandler AllEditingEvents { add => Handler (UIControlEvent.AllEditingEvents, value, true); remove => Handler (UIControlEvent.AllEditingEvents, value, false); }
		public event EventHandler AllEvents { add => Handler (UIControlEvent.AllEvents, value, true); remove => Handler (UIControlEvent.AllEvents, value, false); }
	}

	public class UIAction : NSObject
	{
		public static UIAction Create (string title, UIImage image, string identifier, Action<UIAction> handler) => new UIAction { Title = title, Image = image, Handler = handler };
		public static UIAction Create (Action<UIAction> handler) => new UIAction { Handler = handler };

		public string Title { get; set; }
		public UIImage Image { get; set; }
		internal Action<UIAction> Handler { get; set; }
	}

	[Register ("UILabel", true)]
	public class UILabel : UIView
	{
		string text;
		NSAttributedString attributedText;

		public UILabel () { }
		public UILabel (CGRect frame) : base (frame) { }
		public UILabel (NSCoder coder) : base (coder) { }
		protected UILabel (NSObjectFlag t) : base (t) { }
		protected internal UILabel (NativeHandle handle) : base (handle) { }

		public virtual string Text {
			get => text;
			set {
				text = value;
				attributedText = value is null ? null : new NSAttributedString (value);
				InvalidateIntrinsicContentSize ();
				DeviceScreen.Invalidate ();
			}
		}

		public virtual NSAttributedString AttributedText {
			get => attributedText;
			set {
				attributedText = value;
				text = value?.Value;
				DeviceScreen.Invalidate ();
			}
		}

		public virtual UIFont Font { get; set; } = UIFont.SystemFontOfSize (17);
		public virtual UIColor TextColor { get; set; } = UIColor.Black;
		public virtual UIColor HighlightedTextColor { get; set; }
		public virtual UIColor ShadowColor { get; set; }
		public virtual CGSize ShadowOffset { get; set; }
		public virtual UITextAlignment TextAlignment { get; set; }
		public virtual UILineBreakMode LineBreakMode { get; set; } = UILineBreakMode.TailTruncation;
		public virtual nint Lines { get; set; } = 1;
		public virtual bool AdjustsFontSizeToFitWidth { get; set; }
		public virtual NFloat MinimumScaleFactor { get; set; }
		public virtual NFloat PreferredMaxLayoutWidth { get; set; }
		public virtual bool Enabled { get; set; } = true;
		public virtual bool Highlighted { get; set; }
		public virtual bool AdjustsFontForContentSizeCategory { get; set; }

		public override bool UserInteractionEnabled { get; set; }

		/// <summary>
		/// Width is an estimate of half the point size per character, unlike UIKit, which measures
		/// the text with the font and line-break settings.
		/// </summary>
		public override CGSize IntrinsicContentSize => new CGSize ((text?.Length ?? 0) * (double) Font.PointSize * 0.5, (double) Font.LineHeight * Math.Max (1, (int) Lines == 0 ? (text?.Split ('\n').Length ?? 1) : (int) Lines));

		public virtual CGRect TextRectForBounds (CGRect bounds, nint numberOfLines) => new CGRect (bounds.Location, IntrinsicContentSize);

		/// <summary>
		/// Empty in this stub, so nothing is drawn, unlike UIKit, which draws the label's text into
		/// the given rectangle.
		/// </summary>
		public virtual void DrawText (CGRect rect) { }
	}

	[Register ("UIButton", true)]
	public class UIButton : UIControl
	{
		readonly Dictionary<UIControlState, string> titles = new Dictionary<UIControlState, string> ();
		readonly Dictionary<UIControlState, NSAttributedString> attributedTitles = new Dictionary<UIControlState, NSAttributedString> ();
		readonly Dictionary<UIControlState, UIColor> titleColors = new Dictionary<UIControlState, UIColor> ();
		readonly Dictionary<UIControlState, UIImage> images = new Dictionary<UIControlState, UIImage> ();
		readonly Dictionary<UIControlState, UIImage> backgroundImages = new Dictionary<UIControlState, UIImage> ();
		UILabel titleLabel;
		UIImageView imageView;

		public UIButton () { }
		public UIButton (CGRect frame) : base (frame) { }
		public UIButton (NSCoder coder) : base (coder) { }
		public UIButton (UIButtonType type) { ButtonType = type; }
		protected UIButton (NSObjectFlag t) : base (t) { }
		protected internal UIButton (NativeHandle handle) : base (handle) { }

		public static UIButton FromType (UIButtonType type) => new UIButton (type);

		/// <summary>
		/// The primaryAction argument is ignored here, unlike UIKit, which attaches that action to
		/// the new button and takes its title and image.
		/// </summary>
		public static UIButton GetSystemButton (UIAction primaryAction) => new UIButton (UIButtonType.System);

		public virtual UIButtonType ButtonType { get; private set; }

		/// <summary>
		/// Stored only; this stub never applies the configuration's title, image or colours to the
		/// button, unlike UIKit.
		/// </summary>
		public UIButtonConfiguration Configuration { get; set; }

		public virtual UILabel TitleLabel => titleLabel ??= new UILabel ();

		public virtual UIImageView ImageView => imageView ??= new UIImageView ();

		public virtual UIEdgeInsets ContentEdgeInsets { get; set; }
		public virtual UIEdgeInsets TitleEdgeInsets { get; set; }
		public virtual UIEdgeInsets ImageEdgeInsets { get; set; }
		public virtual bool AdjustsImageWhenHighlighted { get; set; } = true;
		public virtual bool AdjustsImageWhenDisabled { get; set; } = true;
		public virtual bool ShowsTouchWhenHighlighted { get; set; }
		public virtual UIFont Font { get => TitleLabel.Font; set => TitleLabel.Font = value; }
		public virtual UILineBreakMode LineBreakMode { get => TitleLabel.LineBreakMode; set => TitleLabel.LineBreakMode = value; }

		static T ForState<T> (Dictionary<UIControlState, T> d, UIControlState state) where T : class =>
			d.TryGetValue (state, out var v) ? v : d.TryGetValue (UIControlState.Normal, out var n) ? n : null;

		public virtual void SetTitle (string title, UIControlState forState)
		{
			titles [forState] = title;
			attributedTitles.Remove (forState);
			RefreshTitle ();
		}

		public virtual string Title (UIControlState state) => ForState (titles, state);

		public virtual void SetAttributedTitle (NSAttributedString title, UIControlState state)
		{
			attributedTitles [state] = title;
			RefreshTitle ();
		}

		public virtual NSAttributedString GetAttributedTitle (UIControlState state) => ForState (attributedTitles, state);

		public virtual void SetTitleColor (UIColor color, UIControlState forState)
		{
			titleColors [forState] = color;
			RefreshTitle ();
		}

		public virtual UIColor TitleColor (UIControlState state) => ForState (titleColors, state);

		/// <summary>
		/// Empty in this stub, so the shadow colour is not stored, unlike UIKit, which keeps a
		/// per-state title shadow colour.
		/// </summary>
		public virtual void SetTitleShadowColor (UIColor color, UIControlState forState) { }

		public virtual void SetImage (UIImage image, UIControlState forState)
		{
			images [forState] = image;
			ImageView.Image = ForState (images, State);
			DeviceScreen.Invalidate ();
		}

		public virtual UIImage ImageForState (UIControlState state) => ForState (images, state);

		public virtual UIImage CurrentImage => ForState (images, State);

		public virtual void SetBackgroundImage (UIImage image, UIControlState forState) => backgroundImages [forState] = image;

		public virtual UIImage BackgroundImageForState (UIControlState state) => ForState (backgroundImages, state);

		public virtual void SetPreferredSymbolConfiguration (UIImageSymbolConfiguration configuration, UIControlState state) { }

		public virtual string CurrentTitle => ForState (attributedTitles, State)?.Value ?? ForState (titles, State);

		public virtual NSAttributedString CurrentAttributedTitle => ForState (attributedTitles, State);

		public virtual UIColor CurrentTitleColor => ForState (titleColors, State) ?? TintColor;

		public override bool Selected { get => base.Selected; set { base.Selected = value; RefreshTitle (); } }

		public override bool Enabled { get => base.Enabled; set { base.Enabled = value; RefreshTitle (); } }

		void RefreshTitle ()
		{
			var attributed = ForState (attributedTitles, State);
			if (attributed is not null)
				TitleLabel.AttributedText = attributed;
			else
				TitleLabel.Text = ForState (titles, State);
			TitleLabel.TextColor = CurrentTitleColor;
			ImageView.Image = ForState (images, State);
			DeviceScreen.Invalidate ();
		}

		/// <summary>
		/// Fixed estimate of 9 points per title character plus 16, and a height of 34, unlike
		/// UIKit, which measures the title and image.
		/// </summary>
		public override CGSize IntrinsicContentSize => new CGSize ((CurrentTitle?.Length ?? 0) * 9 + 16, 34);

		public virtual CGRect TitleRectForContentRect (CGRect rect) => rect;

		public virtual CGRect ImageRectForContentRect (CGRect rect) => rect;

		public static UIButtonAppearance Appearance { get; } = new UIButtonAppearance ();

		public class UIButtonAppearance : UIViewAppearance
		{
			public virtual void SetTitleColor (UIColor color, UIControlState forState) { }
		}
	}

	public class UIButtonConfiguration : NSObject
	{
		public static UIButtonConfiguration PlainButtonConfiguration => new UIButtonConfiguration ();
		public static UIButtonConfiguration FilledButtonConfiguration => new UIButtonConfiguration ();
		public string Title { get; set; }
		public UIImage Image { get; set; }
		public NFloat ImagePadding { get; set; }
		public NSDirectionalEdgeInsets ContentInsets { get; set; }
		public UIColor BaseForegroundColor { get; set; }
		public UIColor BaseBackgroundColor { get; set; }
	}

	[Register ("UIImageView", true)]
	public class UIImageView : UIView
	{
		UIImage image;

		public UIImageView () { }
		public UIImageView (CGRect frame) : base (frame) { }
		public UIImageView (NSCoder coder) : base (coder) { }
		public UIImageView (UIImage image) { this.image = image; }
		public UIImageView (UIImage image, UIImage highlightedImage) { this.image = image; HighlightedImage = highlightedImage; }
		protected UIImageView (NSObjectFlag t) : base (t) { }
		protected internal UIImageView (NativeHandle handle) : base (handle) { }

		public virtual UIImage Image { get => image; set { image = value; DeviceScreen.Invalidate (); } }
		public virtual UIImage HighlightedImage { get; set; }
		public virtual bool Highlighted { get; set; }
		public virtual UIImage [] AnimationImages { get; set; }
		public virtual double AnimationDuration { get; set; }
		public virtual nint AnimationRepeatCount { get; set; }
		public virtual bool IsAnimating { get; private set; }
		/// <summary>
		/// Only sets the flag; unlike UIKit, no frames from AnimationImages are cycled into Image.
		/// </summary>
		public virtual void StartAnimating () => IsAnimating = true;
		public virtual void StopAnimating () => IsAnimating = false;
		public override bool UserInteractionEnabled { get; set; }
		public override CGSize IntrinsicContentSize => image?.Size ?? new CGSize (-1, -1);
	}

	[Register ("UISwitch", true)]
	public class UISwitch : UIControl
	{
		public UISwitch () { }
		public UISwitch (CGRect frame) : base (frame) { }
		public UISwitch (NSCoder coder) : base (coder) { }
		protected UISwitch (NSObjectFlag t) : base (t) { }
		protected internal UISwitch (NativeHandle handle) : base (handle) { }

		public virtual bool On { get; set; }
		public virtual UIColor OnTintColor { get; set; }
		public virtual UIColor ThumbTintColor { get; set; }
		public virtual UIImage OnImage { get; set; }
		public virtual UIImage OffImage { get; set; }
		/// <summary>
		/// Always Sliding here, regardless of platform, unlike UIKit, which can report other
		/// styles.
		/// </summary>
		public virtual UISwitchStyle Style => UISwitchStyle.Sliding;

		public virtual void SetState (bool newState, bool animated)
		{
			On = newState;
			DeviceScreen.Invalidate ();
		}

		internal override void Tap ()
		{
			if (!Enabled)
				return;
			SendActionForControlEvents (UIControlEvent.TouchDown);
			SetState (!On, true);
			SendActionForControlEvents (UIControlEvent.ValueChanged | UIControlEvent.TouchUpInside | UIControlEvent.PrimaryActionTriggered);
		}
	}

	[Register ("UISegmentedControl", true)]
	public class UISegmentedControl : UIControl
	{
		readonly List<string> segments = new List<string> ();
		nint selected = -1;

		public UISegmentedControl () { }
		public UISegmentedControl (CGRect frame) : base (frame) { }
		public UISegmentedControl (NSCoder coder) : base (coder) { }
		public UISegmentedControl (params string [] strings) { segments.AddRange (strings); }
		public UISegmentedControl (params object [] args) { segments.AddRange (args.Select (a => a?.ToString ())); }
		protected internal UISegmentedControl (NativeHandle handle) : base (handle) { }

		public virtual nint NumberOfSegments => segments.Count;
		public virtual nint SelectedSegment { get => selected; set { selected = value; DeviceScreen.Invalidate (); } }
		public virtual UIColor SelectedSegmentTintColor { get; set; }
		public virtual bool Momentary { get; set; }

		public virtual void InsertSegment (string title, nint pos, bool animated) => segments.Insert ((int) Math.Clamp ((long) pos, 0, segments.Count), title);
		public virtual void RemoveSegmentAtIndex (nint segment, bool animated) => segments.RemoveAt ((int) segment);
		public virtual void RemoveAllSegments () { segments.Clear (); selected = -1; }
		public virtual void SetTitle (string title, nint segment) => segments [(int) segment] = title;
		public virtual string TitleAt (nint segment) => segments [(int) segment];
		/// <summary>
		/// Empty in this stub, so segments cannot be disabled, unlike UIKit.
		/// </summary>
		public virtual void SetEnabled (bool enabled, nint segment) { }
		public virtual void SetTitleTextAttributes (UIStringAttributes attributes, UIControlState state) { }
		public virtual void SetTitleTextAttributes (NSDictionary attributes, UIControlState state) { }

		internal IReadOnlyList<string> Segments => segments;

		// Selecting a segment from the device: tap <segment title> on the control.
		internal void SelectSegment (int index)
		{
			if (index == selected)
				return;
			SelectedSegment = index;
			SendActionForControlEvents (UIControlEvent.ValueChanged);
		}
	}

	[Register ("UISlider", true)]
	public class UISlider : UIControl
	{
		public UISlider () { }
		public UISlider (CGRect frame) : base (frame) { }
		protected internal UISlider (NativeHandle handle) : base (handle) { }

		/// <summary>
		/// The setter stores any value unchanged, unlike UIKit, which pins Value between MinValue
		/// and MaxValue; only SetValue clamps here.
		/// </summary>
		public virtual float Value { get; set; }
		public virtual float MinValue { get; set; }
		public virtual float MaxValue { get; set; } = 1;
		public virtual bool Continuous { get; set; } = true;
		public virtual UIColor MinimumTrackTintColor { get; set; }
		public virtual UIColor MaximumTrackTintColor { get; set; }
		public virtual UIColor ThumbTintColor { get; set; }
		public virtual void SetValue (float value, bool animated) => Value = Math.Clamp (value, MinValue, MaxValue);
	}

	[Register ("UIStepper", true)]
	public class UIStepper : UIControl
	{
		public UIStepper () { }
		public UIStepper (CGRect frame) : base (frame) { }
		protected internal UIStepper (NativeHandle handle) : base (handle) { }

		/// <summary>
		/// Stored without clamping in this stub, unlike UIKit, which keeps Value within
		/// MinimumValue and MaximumValue.
		/// </summary>
		public virtual double Value { get; set; }
		public virtual double MinimumValue { get; set; }
		public virtual double MaximumValue { get; set; } = 100;
		public virtual double StepValue { get; set; } = 1;
	}

	[Register ("UIPageControl", true)]
	public class UIPageControl : UIControl
	{
		public UIPageControl () { }
		public UIPageControl (CGRect frame) : base (frame) { }
		public UIPageControl (NSCoder coder) : base (coder) { }
		protected internal UIPageControl (NativeHandle handle) : base (handle) { }

		nint pages, currentPage;

		public virtual nint Pages { get => pages; set { pages = value; DeviceScreen.Invalidate (); } }
		public virtual nint CurrentPage { get => currentPage; set { currentPage = value; DeviceScreen.Invalidate (); } }
		public virtual bool HidesForSinglePage { get; set; }
		public virtual UIColor PageIndicatorTintColor { get; set; }
		public virtual UIColor CurrentPageIndicatorTintColor { get; set; }
		public virtual UIPageControlBackgroundStyle BackgroundStyle { get; set; }
	}

	[Register ("UIProgressView", true)]
	public class UIProgressView : UIView
	{
		public UIProgressView () { }
		public UIProgressView (CGRect frame) : base (frame) { }
		public UIProgressView (NSCoder coder) : base (coder) { }
		public UIProgressView (UIProgressViewStyle style) { Style = style; }
		protected internal UIProgressView (NativeHandle handle) : base (handle) { }

		/// <summary>
		/// Stored as given here, unlike UIKit, which pins progress to the range 0 to 1.
		/// </summary>
		public virtual float Progress { get; set; }
		public virtual UIProgressViewStyle Style { get; set; }
		public virtual UIColor ProgressTintColor { get; set; }
		public virtual UIColor TrackTintColor { get; set; }
		public virtual void SetProgress (float progress, bool animated) => Progress = progress;
	}

	[Register ("UIActivityIndicatorView", true)]
	public class UIActivityIndicatorView : UIView
	{
		bool animating;

		public UIActivityIndicatorView () { }
		public UIActivityIndicatorView (CGRect frame) : base (frame) { }
		public UIActivityIndicatorView (NSCoder coder) : base (coder) { }
		public UIActivityIndicatorView (UIActivityIndicatorViewStyle style) { ActivityIndicatorViewStyle = style; }
		protected internal UIActivityIndicatorView (NativeHandle handle) : base (handle) { }

		public virtual UIActivityIndicatorViewStyle ActivityIndicatorViewStyle { get; set; }
		public virtual UIColor Color { get; set; }
		public virtual bool HidesWhenStopped { get; set; } = true;
		public virtual bool IsAnimating => animating;

		public override bool Hidden { get => base.Hidden || (HidesWhenStopped && !animating); set => base.Hidden = value; }

		public virtual void StartAnimating () { animating = true; DeviceScreen.Invalidate (); }
		public virtual void StopAnimating () { animating = false; DeviceScreen.Invalidate (); }
	}

	[Register ("UIVisualEffectView", true)]
	public class UIVisualEffectView : UIView
	{
		readonly UIView contentView = new UIView ();

		public UIVisualEffectView (UIVisualEffect effect)
		{
			Effect = effect;
			AddSubview (contentView);
		}

		public UIVisualEffect Effect { get; set; }
		public UIView ContentView => contentView;
	}

	public class UIVisualEffect : NSObject { }

	public class UIBlurEffect : UIVisualEffect
	{
		/// <summary>
		/// The style argument is ignored in this stub, unlike UIKit, which returns a blur effect of
		/// that style.
		/// </summary>
		public static UIBlurEffect FromStyle (UIBlurEffectStyle style) => new UIBlurEffect ();
	}
}
