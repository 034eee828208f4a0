// Stand-in for UIKit's enumerations (control states and events, layout, styles, animation options).
using System;

namespace UIKit
{
	/// <summary>
	/// Declares UIKit's enumerations with the raw values and underlying types that code casts to
	/// and from; the [Flags] sets combine with bitwise OR, and some names are aliases for another
	/// member's value.
	/// </summary>
	[Flags]
	public enum UIControlState : ulong
	{
		Normal = 0,
		Highlighted = 1 << 0,
		Disabled = 1 << 1,
		Selected = 1 << 2,
		Focused = 1 << 3,
		Application = 0x00FF0000,
		Reserved = 0xFF000000,
	}

	[Flags]
	public enum UIControlEvent : ulong
	{
		TouchDown = 1 << 0,
		TouchDownRepeat = 1 << 1,
		TouchDragInside = 1 << 2,
		TouchDragOutside = 1 << 3,
		TouchDragEnter = 1 << 4,
		TouchDragExit = 1 << 5,
		TouchUpInside = 1 << 6,
		TouchUpOutside = 1 << 7,
		TouchCancel = 1 << 8,
		ValueChanged = 1 << 12,
		PrimaryActionTriggered = 1 << 13,
		EditingDidBegin = 1 << 16,
		EditingChanged = 1 << 17,
		EditingDidEnd = 1 << 18,
		EditingDidEndOnExit = 1 << 19,
		AllTouchEvents = 0x00000FFF,
		AllEditingEvents = 0x000F0000,
		ApplicationReserved = 0x0F000000,
		SystemReserved = 0xF0000000,
		AllEvents = 0xFFFFFFFF,
	}

	public enum UIControlContentVerticalAlignment : long { Center, Top, Bottom, Fill }
	public enum UIControlContentHorizontalAlignment : long { Center, Left, Right, Fill, Leading, Trailing }

	public enum UIButtonType : long { Custom, RoundedRect, DetailDisclosure, InfoLight, InfoDark, ContactAdd, Plain, Close, System = RoundedRect }

	public enum UITextAlignment : long { Left, Center, Right, Justified, Natural }

	public enum UILineBreakMode : long { WordWrap, CharacterWrap, Clip, HeadTruncation, TailTruncation, MiddleTruncation }

	public enum UIViewContentMode : long
	{
		ScaleToFill, ScaleAspectFit, ScaleAspectFill, Redraw, Center, Top, Bottom, Left, Right, TopLeft, TopRight, BottomLeft, BottomRight,
	}

	[Flags]
	public enum UIViewAutoresizing : ulong
	{
		None = 0,
		FlexibleLeftMargin = 1 << 0,
		FlexibleWidth = 1 << 1,
		FlexibleRightMargin = 1 << 2,
		FlexibleTopMargin = 1 << 3,
		FlexibleHeight = 1 << 4,
		FlexibleBottomMargin = 1 << 5,
		FlexibleMargins = FlexibleBottomMargin | FlexibleTopMargin | FlexibleLeftMargin | FlexibleRightMargin,
		FlexibleDimensions = FlexibleHeight | FlexibleWidth,
		All = 63,
	}

	[Flags]
	public enum UIViewAnimationOptions : ulong
	{
		LayoutSubviews = 1 << 0,
		AllowUserInteraction = 1 << 1,
		BeginFromCurrentState = 1 << 2,
		Repeat = 1 << 3,
		Autoreverse = 1 << 4,
		OverrideInheritedDuration = 1 << 5,
		OverrideInheritedCurve = 1 << 6,
		AllowAnimatedContent = 1 << 7,
		ShowHideTransitionViews = 1 << 8,
		OverrideInheritedOptions = 1 << 9,
		CurveEaseInOut = 0 << 16,
		CurveEaseIn = 1 << 16,
		CurveEaseOut = 2 << 16,
		CurveLinear = 3 << 16,
		TransitionNone = 0 << 20,
		TransitionFlipFromLeft = 1 << 20,
		TransitionFlipFromRight = 2 << 20,
		TransitionCurlUp = 3 << 20,
		TransitionCurlDown = 4 << 20,
		TransitionCrossDissolve = 5 << 20,
		TransitionFlipFromTop = 6 << 20,
		TransitionFlipFromBottom = 7 << 20,
	}

	public enum UIViewAnimationCurve : long { EaseInOut, EaseIn, EaseOut, Linear }

	public enum UIViewTintAdjustmentMode : long { Automatic, Normal, Dimmed }

	public enum UISemanticContentAttribute : long { Unspecified, Playback, Spatial, ForceLeftToRight, ForceRightToLeft }

	public enum UIModalPresentationStyle : long
	{
		FullScreen = 0, PageSheet, FormSheet, CurrentContext, Custom, OverFullScreen, OverCurrentContext, Popover, BlurOverFullScreen, None = -1, Automatic = -2,
	}

	public enum UIModalTransitionStyle : long { CoverVertical, FlipHorizontal, CrossDissolve, PartialCurl }

	[Flags]
	public enum UIRectEdge : ulong { None = 0, Top = 1, Left = 2, Bottom = 4, Right = 8, All = Top | Left | Bottom | Right }

	[Flags]
	public enum UIRectCorner : ulong { TopLeft = 1, TopRight = 2, BottomLeft = 4, BottomRight = 8, AllCorners = ~0UL }

	/// <summary>
	/// The raw values here run 0 to 4 in order. In UIKit, BlackTranslucent and BlackOpaque both
	/// equal LightContent (1) and DarkContent is 3, so code that casts these styles to or from
	/// numbers gets different results here.
	/// </summary>
	public enum UIStatusBarStyle : long { Default, LightContent, BlackTranslucent, BlackOpaque, DarkContent }

	public enum UIBarStyle : long { Default, Black, BlackOpaque = 1, BlackTranslucent = 2 }

	public enum UIBarMetrics : long { Default, Compact, DefaultPrompt = 101, CompactPrompt }

	public enum UIBarPosition : long { Any, Bottom, Top, TopAttached }

	public enum UIBarButtonItemStyle : long { Plain, Bordered, Done }

	public enum UIBarButtonSystemItem : long
	{
		Done, Cancel, Edit, Save, Add, FlexibleSpace, FixedSpace, Compose, Reply, Action, Organize, Bookmarks, Search, Refresh, Stop, Camera, Trash, Play, Pause, Rewind, FastForward, Undo, Redo, PageCurl, Close,
	}

	public enum UITableViewStyle : long { Plain, Grouped, InsetGrouped }

	public enum UITableViewCellStyle : long { Default, Value1, Value2, Subtitle }

	public enum UITableViewCellSelectionStyle : long { None, Blue, Gray, Default }

	public enum UITableViewCellSeparatorStyle : long { None, SingleLine, SingleLineEtched, DoubleLineEtched = SingleLineEtched }

	public enum UITableViewCellAccessory : long { None, DisclosureIndicator, DetailDisclosureButton, Checkmark, DetailButton }

	public enum UITableViewCellEditingStyle : long { None, Delete, Insert }

	public enum UITableViewRowAnimation : long { Fade, Right, Left, Top, Bottom, None, Middle, Automatic = 100 }

	public enum UITableViewScrollPosition : long { None, Top, Middle, Bottom }

	public enum UICollectionViewScrollDirection : long { Vertical, Horizontal }

	[Flags]
	public enum UICollectionViewScrollPosition : ulong
	{
		None = 0, Top = 1 << 0, CenteredVertically = 1 << 1, Bottom = 1 << 2, Left = 1 << 3, CenteredHorizontally = 1 << 4, Right = 1 << 5,
	}

	public enum UICollectionElementKindSection { Header, Footer }

	public enum UIScrollViewContentInsetAdjustmentBehavior : long { Automatic, ScrollableAxes, Never, Always }

	public enum UIScrollViewKeyboardDismissMode : long { None, OnDrag, Interactive }

	public enum UIScrollViewIndicatorStyle : long { Default, Black, White }

	public enum UILayoutConstraintAxis : long { Horizontal, Vertical }

	public enum UIStackViewDistribution : long { Fill, FillEqually, FillProportionally, EqualSpacing, EqualCentering }

	public enum UIStackViewAlignment : long { Fill, Leading, Top = Leading, FirstBaseline, Center, Trailing, Bottom = Trailing, LastBaseline }

	public enum UILayoutPriority : int { Required = 1000, DefaultHigh = 750, DragThatCanResizeScene = 510, SceneSizeStayPut = 500, DragThatCannotResizeScene = 490, DefaultLow = 250, FittingSizeLevel = 50 }

	public enum UIKeyboardType : long
	{
		Default, ASCIICapable, NumbersAndPunctuation, Url, NumberPad, PhonePad, NamePhonePad, EmailAddress, DecimalPad, Twitter, WebSearch, AsciiCapableNumberPad,
	}

	public enum UIKeyboardAppearance : long { Default, Dark, Light, Alert = Dark }

	public enum UIReturnKeyType : long { Default, Go, Google, Join, Next, Route, Search, Send, Yahoo, Done, EmergencyCall, Continue }

	public enum UITextAutocapitalizationType : long { None, Words, Sentences, AllCharacters }

	public enum UITextAutocorrectionType : long { Default, No, Yes }

	public enum UITextSpellCheckingType : long { Default, No, Yes }

	public enum UITextBorderStyle : long { None, Line, Bezel, RoundedRect }

	public enum UITextFieldViewMode : long { Never, WhileEditing, UnlessEditing, Always }

	public enum UITextLayoutDirection : long { Right = 2, Left, Up, Down }

	public enum UIActivityIndicatorViewStyle : long { WhiteLarge, White, Gray, Medium = 100, Large = 101 }

	public enum UIAlertActionStyle : long { Default, Cancel, Destructive }

	public enum UIAlertControllerStyle : long { ActionSheet, Alert }

	public enum UIAlertViewStyle : long { Default, SecureTextInput, PlainTextInput, LoginAndPasswordInput }

	public enum UISearchBarStyle : long { Default, Prominent, Minimal }

	public enum UISearchBarIcon : long { Search, Clear, Bookmark, ResultsList }

	public enum UIImageRenderingMode : long { Automatic, AlwaysOriginal, AlwaysTemplate }

	public enum UIImageOrientation : long { Up, Down, Left, Right, UpMirrored, DownMirrored, LeftMirrored, RightMirrored }

	public enum UIUserInterfaceSizeClass : long { Unspecified, Compact, Regular }

	public enum UIUserInterfaceStyle : long { Unspecified, Light, Dark }

	public enum UIUserInterfaceIdiom : long { Unspecified = -1, Phone, Pad, TV, CarPlay, Mac = 5 }

	public enum UIGestureRecognizerState : long { Possible, Began, Changed, Ended, Cancelled, Failed, Recognized = Ended }

	[Flags]
	public enum UISwipeGestureRecognizerDirection : ulong { Right = 1 << 0, Left = 1 << 1, Up = 1 << 2, Down = 1 << 3 }

	public enum UIApplicationState : long { Active, Inactive, Background }

	[Flags]
	public enum UIInterfaceOrientationMask : ulong { Portrait = 2, LandscapeLeft = 16, LandscapeRight = 8, PortraitUpsideDown = 4, Landscape = 24, All = 30, AllButUpsideDown = 26 }

	public enum UIInterfaceOrientation : long { Unknown, Portrait, PortraitUpsideDown, LandscapeRight, LandscapeLeft }

	public enum UIDatePickerMode : long { Time, Date, DateAndTime, CountDownTimer }

	public enum UIDatePickerStyle : long { Automatic, Wheels, Compact, Inline }

	public enum UIFontWeight { UltraLight, Thin, Light, Regular, Medium, Semibold, Bold, Heavy, Black }

	public enum UIBlurEffectStyle : long { ExtraLight, Light, Dark, ExtraDark, Regular, Prominent }

	public enum UIAccessibilityTraits : ulong { None = 0, Button = 1, Link = 2, Image = 4, Selected = 8, StaticText = 64, Header = 65536 }

	public enum UIPageControlBackgroundStyle : long { Automatic, Prominent, Minimal }

	public enum UIProgressViewStyle : long { Default, Bar }

	public enum UISwitchStyle : long { Automatic, Checkbox, Sliding }

	public enum UIDocumentPickerMode : ulong { Import, Open, ExportToService, MoveToService }
}

namespace UIKit
{
	public enum NSLayoutAttribute : long
	{
		NoAttribute, Left, Right, Top, Bottom, Leading, Trailing, Width, Height, CenterX, CenterY, LastBaseline, Baseline = LastBaseline, FirstBaseline,
		LeftMargin, RightMargin, TopMargin, BottomMargin, LeadingMargin, TrailingMargin, CenterXWithinMargins, CenterYWithinMargins,
	}

	public enum NSLayoutRelation : long { LessThanOrEqual = -1, Equal = 0, GreaterThanOrEqual = 1 }

	[Flags]
	public enum NSLayoutFormatOptions : ulong { None = 0, AlignAllLeft = 2, AlignAllRight = 4, AlignAllTop = 8, AlignAllBottom = 16 }

	[Flags]
	public enum NSUnderlineStyle : long { None = 0, Single = 1, Thick = 2, Double = 9, PatternSolid = 0, PatternDot = 0x100, PatternDash = 0x200, ByWord = 0x8000 }

	public enum NSTextAlignment : long { Left, Center, Right, Justified, Natural }

	public enum NSLineBreakMode : long { ByWordWrapping, CharWrapping, Clipping, TruncatingHead, TruncatingTail, TruncatingMiddle }
}
