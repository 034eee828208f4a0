// Stand-in for UIKit's text input views: UITextField, UITextView, UISearchBar,
// UISearchController and their delegates. Typing from the device goes through the same
// delegate questions and events as the keyboard's.
using System;
using System.Runtime.InteropServices;
using CoreGraphics;
using Foundation;
using ObjCRuntime;

namespace UIKit
{
	public delegate bool UITextFieldCondition (UITextField textField);
	public delegate bool UITextFieldChange (UITextField textField, NSRange range, string replacementString);

	public interface IUITextInputTraits : INativeObject { }

	public interface IUITextInput : INativeObject { }

	public class UITextPosition : NSObject
	{
		internal UITextPosition (int offset) { Offset = offset; }
		internal int Offset { get; }
	}

	public class UITextRange : NSObject
	{
		internal UITextRange (UITextPosition start, UITextPosition end) { Start = start; End = end; }
		public UITextPosition Start { get; }
		public UITextPosition End { get; }
		public bool IsEmpty => Start.Offset == End.Offset;
	}

	public interface IUITextFieldDelegate : INativeObject
	{
		[Export ("textFieldShouldBeginEditing:")]
		bool ShouldBeginEditing (UITextField textField) => true;
		[Export ("textFieldDidBeginEditing:")]
		void EditingStarted (UITextField textField) { }
		[Export ("textFieldShouldEndEditing:")]
		bool ShouldEndEditing (UITextField textField) => true;
		[Export ("textFieldDidEndEditing:")]
		void EditingEnded (UITextField textField) { }
		[Export ("textField:shouldChangeCharactersInRange:replacementString:")]
		bool ShouldChangeCharacters (UITextField textField, NSRange range, string replacementString) => true;
		[Export ("textFieldShouldClear:")]
		bool ShouldClear (UITextField textField) => true;
		[Export ("textFieldShouldReturn:")]
		bool ShouldReturn (UITextField textField) => true;
		[Export ("textFieldDidChangeSelection:")]
		void DidChangeSelection (UITextField textField) { }
	}

	[Register ("UITextFieldDelegate", true)]
	public class UITextFieldDelegate : NSObject, IUITextFieldDelegate
	{
		public virtual bool ShouldBeginEditing (UITextField textField) => true;
		public virtual void EditingStarted (UITextField textField) { }
		public virtual bool ShouldEndEditing (UITextField textField) => true;
		public virtual void EditingEnded (UITextField textField) { }
		public virtual bool ShouldChangeCharacters (UITextField textField, NSRange range, string replacementString) => true;
		public virtual bool ShouldClear (UITextField textField) => true;
		public virtual bool ShouldReturn (UITextField textField) => true;
	}

	[Register ("UITextField", true)]
	public class UITextField : UIControl, IUITextInput, IUITextInputTraits
	{
		string text = "";
		NSAttributedString attributedText;
		UITextRange selected;

		public UITextField () { }
		public UITextField (CGRect frame) : base (frame) { }
		public UITextField (NSCoder coder) : base (coder) { }
		protected UITextField (NSObjectFlag t) : base (t) { }
		protected internal UITextField (NativeHandle handle) : base (handle) { }

		public virtual string Text {
			get => text;
			set {
				text = value ?? "";
				attributedText = null;
				selected = null;
				DeviceScreen.Invalidate ();
			}
		}

		public virtual NSAttributedString AttributedText {
			get => attributedText ?? new NSAttributedString (text);
			set { attributedText = value; text = value?.Value ?? ""; DeviceScreen.Invalidate (); }
		}

		public virtual string Placeholder { get; set; }
		public virtual NSAttributedString AttributedPlaceholder { get; set; }
		public virtual UIFont Font { get; set; } = UIFont.SystemFontOfSize (17);
		public virtual UIColor TextColor { get; set; } = UIColor.Black;
		public virtual UITextAlignment TextAlignment { get; set; }
		public virtual UITextBorderStyle BorderStyle { get; set; }
		public virtual bool SecureTextEntry { get; set; }
		public virtual UIKeyboardType KeyboardType { get; set; }
		public virtual UIKeyboardAppearance KeyboardAppearance { get; set; }
		public virtual UIReturnKeyType ReturnKeyType { get; set; }
		public virtual UITextAutocapitalizationType AutocapitalizationType { get; set; }
		public virtual UITextAutocorrectionType AutocorrectionType { get; set; }
		public virtual UITextSpellCheckingType SpellCheckingType { get; set; }
		public virtual NSString TextContentType { get; set; }
		public virtual bool EnablesReturnKeyAutomatically { get; set; }
		public virtual bool ClearsOnBeginEditing { get; set; }
		public virtual bool AdjustsFontSizeToFitWidth { get; set; }
		public virtual NFloat MinimumFontSize { get; set; }
		public virtual UITextFieldViewMode ClearButtonMode { get; set; }
		public virtual UITextFieldViewMode LeftViewMode { get; set; }
		public virtual UITextFieldViewMode RightViewMode { get; set; }
		public virtual UIView LeftView { get; set; }
		public virtual UIView RightView { get; set; }
		public virtual UIImage Background { get; set; }
		public virtual bool Editing => IsFirstResponder;
		public virtual bool HasText => !string.IsNullOrEmpty (text);
		public virtual NSDictionary TypingAttributes { get; set; }
		public virtual NSDictionary DefaultTextAttributes { get; set; }
		public virtual UITextInputAssistantItem InputAssistantItem { get; } = new UITextInputAssistantItem ();

		public new virtual UIView InputView { get; set; }
		public new virtual UIView InputAccessoryView { get; set; }

		public NSObject WeakDelegate { get; set; }

		public IUITextFieldDelegate Delegate {
			get => WeakDelegate as IUITextFieldDelegate;
			set => WeakDelegate = value as NSObject;
		}

		public UITextFieldCondition ShouldBeginEditing { get; set; }
		public UITextFieldCondition ShouldEndEditing { get; set; }
		public UITextFieldCondition ShouldClear { get; set; }
		public UITextFieldCondition ShouldReturn { get; set; }
		public UITextFieldChange ShouldChangeCharacters { get; set; }

		public event EventHandler Started;
		public event EventHandler Ended;

		public override bool CanBecomeFirstResponder => Enabled && UserInteractionEnabled;

		public override bool BecomeFirstResponder ()
		{
			if (IsFirstResponder)
				return true;
			if (!(ShouldBeginEditing?.Invoke (this) ?? Protocol.Ask (WeakDelegate, "textFieldShouldBeginEditing:", true, this)))
				return false;
			return base.BecomeFirstResponder ();
		}

		public override bool ResignFirstResponder ()
		{
			if (!IsFirstResponder)
				return true;
			if (!(ShouldEndEditing?.Invoke (this) ?? Protocol.Ask (WeakDelegate, "textFieldShouldEndEditing:", true, this)))
				return false;
			return base.ResignFirstResponder ();
		}

		internal override void DidBecomeFirstResponder ()
		{
			if (ClearsOnBeginEditing)
				text = "";
			Protocol.Send (WeakDelegate, "textFieldDidBeginEditing:", this);
			Started?.Invoke (this, EventArgs.Empty);
			SendActionForControlEvents (UIControlEvent.EditingDidBegin);
		}

		internal override void DidResignFirstResponder ()
		{
			Protocol.Send (WeakDelegate, "textFieldDidEndEditing:", this);
			Ended?.Invoke (this, EventArgs.Empty);
			SendActionForControlEvents (UIControlEvent.EditingDidEnd);
		}

		internal override void Tap ()
		{
			if (!Enabled)
				return;
			SendActionForControlEvents (UIControlEvent.TouchDown);
			BecomeFirstResponder ();
			SendActionForControlEvents (UIControlEvent.TouchUpInside);
		}

		// Typing from the device: each character is offered to the delegate as the keyboard
		// offers it, and the field changes where it is accepted.
		internal void Type (string input)
		{
			if (!IsFirstResponder && !BecomeFirstResponder ())
				return;
			foreach (var ch in input) {
				// The offered range always starts at the end of the text with length zero, so each
				// character is appended and SelectedTextRange is ignored, unlike UIKit, where the
				// keyboard offers and replaces the current selection or caret position.
				var range = new NSRange (text.Length, 0);
				var s = ch.ToString ();
				if (!(ShouldChangeCharacters?.Invoke (this, range, s) ?? Protocol.Ask (WeakDelegate, "textField:shouldChangeCharactersInRange:replacementString:", true, this, range, s)))
					continue;
				text += s;
				attributedText = null;
				// Only the EditingChanged control event is sent, and
				// UITextFieldTextDidChangeNotification is never posted, unlike UIKit, which posts
				// that notification for each edit as well.
				SendActionForControlEvents (UIControlEvent.EditingChanged);
			}
			DeviceScreen.Invalidate ();
		}

		internal void Clear ()
		{
			if (!(ShouldClear?.Invoke (this) ?? Protocol.Ask (WeakDelegate, "textFieldShouldClear:", true, this)))
				return;
			var range = new NSRange (0, text.Length);
			if (!(ShouldChangeCharacters?.Invoke (this, range, "") ?? Protocol.Ask (WeakDelegate, "textField:shouldChangeCharactersInRange:replacementString:", true, this, range, "")))
				return;
			text = "";
			SendActionForControlEvents (UIControlEvent.EditingChanged);
		}

		internal void Return ()
		{
			var asked = ShouldReturn is not null || Runtime.ExportedMethod (WeakDelegate?.GetType () ?? typeof (object), "textFieldShouldReturn:") is not null;
			var resign = ShouldReturn?.Invoke (this) ?? Protocol.Ask (WeakDelegate, "textFieldShouldReturn:", true, this);
			SendActionForControlEvents (UIControlEvent.EditingDidEndOnExit | UIControlEvent.PrimaryActionTriggered);
			if (resign && !asked)
				ResignFirstResponder ();
		}

		public virtual UITextPosition BeginningOfDocument => new UITextPosition (0);
		public virtual UITextPosition EndOfDocument => new UITextPosition (text.Length);

		public virtual UITextRange SelectedTextRange {
			get => selected ?? new UITextRange (EndOfDocument, EndOfDocument);
			set => selected = value;
		}

		public virtual UITextPosition GetPosition (UITextPosition fromPosition, nint offset) =>
			fromPosition is null ? null : new UITextPosition ((int) Math.Clamp (fromPosition.Offset + (long) offset, 0, text.Length));

		public virtual UITextRange GetTextRange (UITextPosition fromPosition, UITextPosition toPosition) =>
			fromPosition is null || toPosition is null ? null : new UITextRange (fromPosition, toPosition);

		public virtual nint GetOffsetFromPosition (UITextPosition fromPosition, UITextPosition toPosition) => toPosition.Offset - fromPosition.Offset;

		public virtual string TextInRange (UITextRange range) => text.Substring (range.Start.Offset, range.End.Offset - range.Start.Offset);

		public virtual void ReplaceText (UITextRange range, string text)
		{
			this.text = this.text.Substring (0, range.Start.Offset) + text + this.text.Substring (range.End.Offset);
		}

		public virtual void InsertText (string text) => Type (text);

		public virtual void DeleteBackward ()
		{
			if (text.Length > 0)
				text = text.Substring (0, text.Length - 1);
			SendActionForControlEvents (UIControlEvent.EditingChanged);
		}

		/// <summary>
		/// These return the bounds unchanged, and the left view, right view and clear button
		/// rectangles are always empty. UIKit instead lays them out from the border style and the
		/// side views.
		/// </summary>
		public virtual CGRect TextRect (CGRect forBounds) => forBounds;
		public virtual CGRect EditingRect (CGRect forBounds) => forBounds;
		public virtual CGRect PlaceholderRect (CGRect forBounds) => forBounds;
		public virtual CGRect LeftViewRect (CGRect forBounds) => CGRect.Empty;
		public virtual CGRect RightViewRect (CGRect forBounds) => CGRect.Empty;
		public virtual CGRect ClearButtonRect (CGRect forBounds) => CGRect.Empty;
		/// <summary>
		/// The draw methods have empty bodies, so nothing is drawn, unlike UIKit, which draws the
		/// text and the placeholder here.
		/// </summary>
		public virtual void DrawText (CGRect rect) { }
		public virtual void DrawPlaceholder (CGRect rect) { }

		public static NSString TextFieldTextDidChangeNotification => new NSString ("UITextFieldTextDidChangeNotification");
	}

	public class UITextInputAssistantItem : NSObject
	{
		public UIBarButtonItemGroup [] LeadingBarButtonGroups { get; set; }
		public UIBarButtonItemGroup [] TrailingBarButtonGroups { get; set; }
	}

	public class UIBarButtonItemGroup : NSObject { }

	public class UISearchTextField : UITextField
	{
		public UISearchTextField () { }
		public UISearchTextField (CGRect frame) : base (frame) { }
		protected internal UISearchTextField (NativeHandle handle) : base (handle) { }
	}

	public interface IUITextViewDelegate : INativeObject
	{
		[Export ("textViewShouldBeginEditing:")]
		bool ShouldBeginEditing (UITextView textView) => true;
		[Export ("textViewShouldEndEditing:")]
		bool ShouldEndEditing (UITextView textView) => true;
		[Export ("textViewDidBeginEditing:")]
		void EditingStarted (UITextView textView) { }
		[Export ("textViewDidEndEditing:")]
		void EditingEnded (UITextView textView) { }
		[Export ("textView:shouldChangeTextInRange:replacementText:")]
		bool ShouldChangeText (UITextView textView, NSRange range, string text) => true;
		[Export ("textViewDidChange:")]
		void Changed (UITextView textView) { }
		[Export ("textView:shouldInteractWithURL:inRange:interaction:")]
		bool ShouldInteractWithUrl (UITextView textView, NSUrl url, NSRange characterRange, UITextItemInteraction interaction) => true;
	}

	public enum UITextItemInteraction : long { InvokeDefaultAction, PresentActions, Preview }

	public delegate bool UITextViewCondition (UITextView textView);
	public delegate bool UITextViewChange (UITextView textView, NSRange range, string text);

	[Register ("UITextView", true)]
	public class UITextView : UIScrollView, IUITextInput, IUITextInputTraits
	{
		string text = "";
		NSAttributedString attributedText;

		public UITextView () { }
		public UITextView (CGRect frame) : base (frame) { }
		public UITextView (NSCoder coder) : base (coder) { }
		protected UITextView (NSObjectFlag t) : base (t) { }
		protected internal UITextView (NativeHandle handle) : base (handle) { }

		public virtual string Text {
			get => text;
			set { text = value ?? ""; attributedText = null; DeviceScreen.Invalidate (); }
		}

		public virtual NSAttributedString AttributedText {
			get => attributedText ?? new NSAttributedString (text);
			set { attributedText = value; text = value?.Value ?? ""; DeviceScreen.Invalidate (); }
		}

		public virtual UIFont Font { get; set; } = UIFont.SystemFontOfSize (12);
		public virtual UIColor TextColor { get; set; } = UIColor.Black;
		public virtual UITextAlignment TextAlignment { get; set; }
		public virtual bool Editable { get; set; } = true;
		public virtual bool Selectable { get; set; } = true;
		public virtual bool ScrollEnabledText { get; set; }
		public virtual UIEdgeInsets TextContainerInset { get; set; }
		public virtual UIDataDetectorType DataDetectorTypes { get; set; }
		public virtual NSDictionary WeakLinkTextAttributes { get; set; }
		public virtual UIStringAttributes LinkTextAttributes { get; set; }
		public virtual UIKeyboardType KeyboardType { get; set; }
		public virtual UIReturnKeyType ReturnKeyType { get; set; }
		public virtual bool HasText => !string.IsNullOrEmpty (text);
		public virtual NSRange SelectedRange { get; set; }
		public NSTextContainer TextContainer { get; } = new NSTextContainer ();

		public NSObject WeakDelegate { get; set; }

		public new IUITextViewDelegate Delegate {
			get => WeakDelegate as IUITextViewDelegate;
			set => WeakDelegate = value as NSObject;
		}

		public UITextViewCondition ShouldBeginEditing { get; set; }
		public UITextViewCondition ShouldEndEditing { get; set; }
		public UITextViewChange ShouldChangeText { get; set; }

		public event EventHandler Started;
		public event EventHandler Ended;
		public event EventHandler Changed;

		/// <summary>
		/// UITextView does not override BecomeFirstResponder, so calling it directly never asks
		/// ShouldBeginEditing or textViewShouldBeginEditing:, unlike UIKit. Only Type asks first.
		/// </summary>
		public override bool CanBecomeFirstResponder => Editable;

		internal override void DidBecomeFirstResponder ()
		{
			Protocol.Send (WeakDelegate, "textViewDidBeginEditing:", this);
			Started?.Invoke (this, EventArgs.Empty);
		}

		internal override void DidResignFirstResponder ()
		{
			Protocol.Send (WeakDelegate, "textViewDidEndEditing:", this);
			Ended?.Invoke (this, EventArgs.Empty);
		}

		internal void Type (string input)
		{
			if (!Editable)
				return;
			if (!IsFirstResponder) {
				if (!(ShouldBeginEditing?.Invoke (this) ?? Protocol.Ask (WeakDelegate, "textViewShouldBeginEditing:", true, this)))
					return;
				BecomeFirstResponder ();
			}
			// The whole input is offered as one change at the end of the text, and SelectedRange
			// is ignored. UITextViewTextDidChangeNotification is never posted, whereas UIKit posts
			// it for each edit.
			var range = new NSRange (text.Length, 0);
			if (!(ShouldChangeText?.Invoke (this, range, input) ?? Protocol.Ask (WeakDelegate, "textView:shouldChangeTextInRange:replacementText:", true, this, range, input)))
				return;
			text += input;
			attributedText = null;
			Protocol.Send (WeakDelegate, "textViewDidChange:", this);
			Changed?.Invoke (this, EventArgs.Empty);
			DeviceScreen.Invalidate ();
		}

		public virtual void ScrollRangeToVisible (NSRange range) { }

		public static NSString TextDidChangeNotification => new NSString ("UITextViewTextDidChangeNotification");
	}

	public class NSTextContainer : NSObject
	{
		public NSTextContainer () { }
		public NSTextContainer (CGSize size) { Size = size; }
		public CGSize Size { get; set; }
		public NFloat LineFragmentPadding { get; set; } = 5;
		public nuint MaximumNumberOfLines { get; set; }
		public UILineBreakMode LineBreakMode { get; set; }
	}

	[Flags]
	public enum UIDataDetectorType : ulong { None = 0, PhoneNumber = 1, Link = 2, Address = 4, CalendarEvent = 8, All = ulong.MaxValue }

	public class UISearchBarTextChangedEventArgs : EventArgs
	{
		public UISearchBarTextChangedEventArgs (string searchText) { SearchText = searchText; }
		public string SearchText { get; set; }
	}

	public interface IUISearchBarDelegate : INativeObject
	{
		[Export ("searchBar:textDidChange:")]
		void TextChanged (UISearchBar searchBar, string searchText) { }
		[Export ("searchBarSearchButtonClicked:")]
		void SearchButtonClicked (UISearchBar searchBar) { }
		[Export ("searchBarCancelButtonClicked:")]
		void CancelButtonClicked (UISearchBar searchBar) { }
		[Export ("searchBarTextDidBeginEditing:")]
		void OnEditingStarted (UISearchBar searchBar) { }
		[Export ("searchBarTextDidEndEditing:")]
		void OnEditingStopped (UISearchBar searchBar) { }
		[Export ("searchBarShouldBeginEditing:")]
		bool ShouldBeginEditing (UISearchBar searchBar) => true;
		[Export ("searchBar:shouldChangeTextInRange:replacementText:")]
		bool ShouldChangeTextInRange (UISearchBar searchBar, NSRange range, string text) => true;
	}

	public interface IUIBarPositioning : INativeObject { }

	public interface IUIBarPositioningDelegate : INativeObject
	{
		[Export ("positionForBar:")]
		UIBarPosition GetPositionForBar (IUIBarPositioning barPositioning) => UIBarPosition.Any;
	}

	[Register ("UISearchBar", true)]
	public class UISearchBar : UIView, IUIBarPositioning, IUITextInputTraits
	{
		readonly UISearchTextField searchField = new UISearchTextField ();

		public UISearchBar () { Init (); }
		public UISearchBar (CGRect frame) : base (frame) { Init (); }
		public UISearchBar (NSCoder coder) : base (coder) { Init (); }
		protected UISearchBar (NSObjectFlag t) : base (t) { Init (); }
		protected internal UISearchBar (NativeHandle handle) : base (handle) { Init (); }

		void Init ()
		{
			AddSubview (searchField);
			searchField.EditingDidBegin += (s, e) => {
				Protocol.Send (WeakDelegate, "searchBarTextDidBeginEditing:", this);
				OnEditingStarted?.Invoke (this, EventArgs.Empty);
			};
			searchField.EditingDidEnd += (s, e) => {
				Protocol.Send (WeakDelegate, "searchBarTextDidEndEditing:", this);
				OnEditingStopped?.Invoke (this, EventArgs.Empty);
			};
			searchField.EditingChanged += (s, e) => {
				Protocol.Send (WeakDelegate, "searchBar:textDidChange:", this, searchField.Text);
				TextChanged?.Invoke (this, new UISearchBarTextChangedEventArgs (searchField.Text));
			};
			searchField.ShouldReturn = tf => {
				Protocol.Send (WeakDelegate, "searchBarSearchButtonClicked:", this);
				SearchButtonClicked?.Invoke (this, EventArgs.Empty);
				return true;
			};
		}

		public virtual string Text { get => searchField.Text; set => searchField.Text = value; }
		public virtual string Placeholder { get => searchField.Placeholder; set => searchField.Placeholder = value; }
		public virtual string Prompt { get; set; }
		public virtual UISearchTextField SearchTextField => searchField;
		public virtual bool ShowsCancelButton { get; set; }
		public virtual bool ShowsBookmarkButton { get; set; }
		public virtual bool ShowsScopeBar { get; set; }
		public virtual UIColor BarTintColor { get; set; }
		public virtual UIBarStyle BarStyle { get; set; }
		public virtual UISearchBarStyle SearchBarStyle { get; set; }
		public virtual bool Translucent { get; set; }
		public virtual UIImage BackgroundImage { get; set; }
		public virtual UIKeyboardType KeyboardType { get => searchField.KeyboardType; set => searchField.KeyboardType = value; }
		public virtual UIKeyboardAppearance KeyboardAppearance { get => searchField.KeyboardAppearance; set => searchField.KeyboardAppearance = value; }
		public virtual UIReturnKeyType ReturnKeyType { get => searchField.ReturnKeyType; set => searchField.ReturnKeyType = value; }
		public virtual UITextAutocapitalizationType AutocapitalizationType { get; set; }
		public virtual UITextAutocorrectionType AutocorrectionType { get; set; }
		public virtual string [] ScopeButtonTitles { get; set; }
		public virtual nint SelectedScopeButtonIndex { get; set; }

		/// <summary>
		/// The animated argument is ignored, so the button state changes at once, whereas UIKit can
		/// animate it.
		/// </summary>
		public virtual void SetShowsCancelButton (bool showsCancelButton, bool animated) => ShowsCancelButton = showsCancelButton;
		public virtual void SetImageforSearchBarIcon (UIImage iconImage, UISearchBarIcon icon, UIControlState state) { }
		public virtual void SetSearchFieldBackgroundImage (UIImage backgroundImage, UIControlState state) { }
		public virtual void SetBackgroundImage (UIImage backgroundImage, UIBarPosition barPosition, UIBarMetrics barMetrics) { }

		public override bool BecomeFirstResponder () => searchField.BecomeFirstResponder ();
		public override bool ResignFirstResponder () => searchField.ResignFirstResponder ();
		public override bool IsFirstResponder => searchField.IsFirstResponder;

		public NSObject WeakDelegate { get; set; }

		public IUISearchBarDelegate Delegate {
			get => WeakDelegate as IUISearchBarDelegate;
			set => WeakDelegate = value as NSObject;
		}

		public event EventHandler<UISearchBarTextChangedEventArgs> TextChanged;
		public event EventHandler SearchButtonClicked;
		public event EventHandler CancelButtonClicked;
		public event EventHandler BookmarkButtonClicked;
		public event EventHandler OnEditingStarted;
		public event EventHandler OnEditingStopped;

		// The cancel button, tapped from the device.
		internal void Cancel ()
		{
			Protocol.Send (WeakDelegate, "searchBarCancelButtonClicked:", this);
			CancelButtonClicked?.Invoke (this, EventArgs.Empty);
		}
	}

	public interface IUISearchControllerDelegate : INativeObject
	{
		[Export ("willPresentSearchController:")]
		void WillPresentSearchController (UISearchController searchController) { }
		[Export ("didDismissSearchController:")]
		void DidDismissSearchController (UISearchController searchController) { }
	}

	public interface IUISearchResultsUpdating : INativeObject
	{
		[Export ("updateSearchResultsForSearchController:")]
		void UpdateSearchResultsForSearchController (UISearchController searchController);
	}

	[Register ("UISearchController", true)]
	public class UISearchController : UIViewController
	{
		/// <summary>
		/// This constructor never links SearchResultsUpdater to the search bar, so the updater is
		/// never called. UIKit calls the updater whichever initializer is used.
		/// </summary>
		public UISearchController () { }

		public UISearchController (UIViewController searchResultsController)
		{
			SearchResultsController = searchResultsController;
			// The updater is called only when the text changes, unlike UIKit, which also calls it
			// when the search bar becomes first responder.
			SearchBar.TextChanged += (s, e) => Protocol.Send (SearchResultsUpdater as NSObject, "updateSearchResultsForSearchController:", this);
		}

		public UIViewController SearchResultsController { get; }
		public UISearchBar SearchBar { get; } = new UISearchBar ();
		/// <summary>
		/// Setting Active only stores the value. It presents and dismisses nothing and never calls
		/// the delegate's present or dismiss methods, unlike UIKit.
		/// </summary>
		public bool Active { get; set; }
		public bool ObscuresBackgroundDuringPresentation { get; set; } = true;
		public bool DimsBackgroundDuringPresentation { get; set; } = true;
		public bool HidesNavigationBarDuringPresentation { get; set; } = true;
		public IUISearchResultsUpdating SearchResultsUpdater { get; set; }
		public NSObject WeakDelegate { get; set; }

		public IUISearchControllerDelegate Delegate {
			get => WeakDelegate as IUISearchControllerDelegate;
			set => WeakDelegate = value as NSObject;
		}
	}
}
