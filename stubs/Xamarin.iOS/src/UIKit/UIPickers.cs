// Stand-in for UIKit.UIPickerView (with its data source, delegate and model) and UIDatePicker.
using System;
using System.Runtime.InteropServices;
using CoreGraphics;
using Foundation;
using ObjCRuntime;

namespace UIKit
{
	/// <summary>
	/// Picker protocols, base classes and views: UIPickerView asks its data source for counts and
	/// its delegate for titles, and keeps the chosen row for each component itself; UIDatePicker
	/// holds a date that typed input sets, clamped to its bounds.
	/// </summary>
	public interface IUIPickerViewDataSource : INativeObject
	{
		[Export ("numberOfComponentsInPickerView:")]
		nint GetComponentCount (UIPickerView pickerView);
		[Export ("pickerView:numberOfRowsInComponent:")]
		nint GetRowsInComponent (UIPickerView pickerView, nint component);
	}

	public interface IUIPickerViewDelegate : INativeObject
	{
		[Export ("pickerView:titleForRow:forComponent:")]
		string GetTitle (UIPickerView pickerView, nint row, nint component) => null;
		[Export ("pickerView:attributedTitleForRow:forComponent:")]
		NSAttributedString GetAttributedTitle (UIPickerView pickerView, nint row, nint component) => null;
		[Export ("pickerView:viewForRow:forComponent:reusingView:")]
		UIView GetView (UIPickerView pickerView, nint row, nint component, UIView view) => null;
		[Export ("pickerView:didSelectRow:inComponent:")]
		void Selected (UIPickerView pickerView, nint row, nint component) { }
		[Export ("pickerView:rowHeightForComponent:")]
		NFloat GetRowHeight (UIPickerView pickerView, nint component) => 44;
		[Export ("pickerView:widthForComponent:")]
		NFloat GetComponentWidth (UIPickerView pickerView, nint component) => pickerView.Frame.Width;
	}

	[Register ("UIPickerViewDataSource", true)]
	public abstract class UIPickerViewDataSource : NSObject, IUIPickerViewDataSource
	{
		protected UIPickerViewDataSource () { }
		protected UIPickerViewDataSource (NSObjectFlag t) : base (t) { }
		protected internal UIPickerViewDataSource (NativeHandle handle) : base (handle) { }

		public virtual nint GetComponentCount (UIPickerView pickerView) => 0;
		public virtual nint GetRowsInComponent (UIPickerView pickerView, nint component) => 0;
	}

	[Register ("UIPickerViewDelegate", true)]
	public class UIPickerViewDelegate : NSObject, IUIPickerViewDelegate
	{
		public UIPickerViewDelegate () { }
		protected UIPickerViewDelegate (NSObjectFlag t) : base (t) { }
		protected internal UIPickerViewDelegate (NativeHandle handle) : base (handle) { }

		public virtual string GetTitle (UIPickerView pickerView, nint row, nint component) => null;
		public virtual NSAttributedString GetAttributedTitle (UIPickerView pickerView, nint row, nint component) => null;
		public virtual UIView GetView (UIPickerView pickerView, nint row, nint component, UIView view) => null;
		public virtual void Selected (UIPickerView pickerView, nint row, nint component) { }
		public virtual NFloat GetRowHeight (UIPickerView pickerView, nint component) => 44;
		public virtual NFloat GetComponentWidth (UIPickerView pickerView, nint component) => pickerView.Frame.Width;
	}

	[Register ("UIPickerViewModel", true)]
	public class UIPickerViewModel : NSObject, IUIPickerViewDataSource, IUIPickerViewDelegate
	{
		public UIPickerViewModel () { }
		protected UIPickerViewModel (NSObjectFlag t) : base (t) { }
		protected internal UIPickerViewModel (NativeHandle handle) : base (handle) { }

		public virtual nint GetComponentCount (UIPickerView pickerView) => 1;
		public virtual nint GetRowsInComponent (UIPickerView pickerView, nint component) => 0;
		public virtual string GetTitle (UIPickerView pickerView, nint row, nint component) => null;
		public virtual NSAttributedString GetAttributedTitle (UIPickerView pickerView, nint row, nint component) => null;
		public virtual UIView GetView (UIPickerView pickerView, nint row, nint component, UIView view) => null;
		public virtual void Selected (UIPickerView pickerView, nint row, nint component) { }
		public virtual NFloat GetRowHeight (UIPickerView pickerView, nint component) => 44;
		public virtual NFloat GetComponentWidth (UIPickerView pickerView, nint component) => pickerView.Frame.Width;
	}

	[Register ("UIPickerView", true)]
	public class UIPickerView : UIView
	{
		readonly System.Collections.Generic.Dictionary<nint, nint> selection = new System.Collections.Generic.Dictionary<nint, nint> ();
		UIPickerViewModel model;

		public UIPickerView () { }
		public UIPickerView (CGRect frame) : base (frame) { }
		public UIPickerView (NSCoder coder) : base (coder) { }
		protected UIPickerView (NSObjectFlag t) : base (t) { }
		protected internal UIPickerView (NativeHandle handle) : base (handle) { }

		public NSObject WeakDataSource { get; set; }
		public NSObject WeakDelegate { get; set; }
		public IUIPickerViewDataSource DataSource { get => WeakDataSource as IUIPickerViewDataSource; set => WeakDataSource = value as NSObject; }
		public IUIPickerViewDelegate Delegate { get => WeakDelegate as IUIPickerViewDelegate; set => WeakDelegate = value as NSObject; }

		public UIPickerViewModel Model {
			get => model;
			set {
				model = value;
				WeakDataSource = value;
				WeakDelegate = value;
				ReloadAllComponents ();
			}
		}

		public virtual bool ShowSelectionIndicator { get; set; }

		public virtual nint NumberOfComponents => DataSource?.GetComponentCount (this) ?? 0;

		public virtual nint RowsInComponent (nint component) => DataSource?.GetRowsInComponent (this, component) ?? 0;

		public virtual nint SelectedRowInComponent (nint component) =>
			selection.TryGetValue (component, out var row) ? row : RowsInComponent (component) > 0 ? 0 : -1;

		public virtual void Select (nint row, nint component, bool animated)
		{
			selection [component] = row;
			DeviceScreen.Invalidate ();
		}

		public virtual void ReloadAllComponents () => DeviceScreen.Invalidate ();

		public virtual void ReloadComponent (nint component) => DeviceScreen.Invalidate ();

		/// <summary>
		/// Always null here, unlike UIKit, which gives the view the picker shows for that row when
		/// the delegate supplies views and the row is on screen.
		/// </summary>
		public virtual UIView ViewFor (nint row, nint component) => null;

		internal string RowTitle (nint row, nint component) =>
			Delegate?.GetTitle (this, row, component) ?? Delegate?.GetAttributedTitle (this, row, component)?.Value ?? (Delegate?.GetView (this, row, component, null) is UIView v ? DeviceScreen.Describe (v) : null) ?? row.ToString ();

		// Choosing a row from the device, as the wheel stopping on it.
		internal void Pick (nint row, nint component)
		{
			Select (row, component, true);
			Delegate?.Selected (this, row, component);
		}
	}

	[Register ("UIDatePicker", true)]
	public class UIDatePicker : UIControl
	{
		public UIDatePicker () { }
		public UIDatePicker (CGRect frame) : base (frame) { }
		public UIDatePicker (NSCoder coder) : base (coder) { }
		protected internal UIDatePicker (NativeHandle handle) : base (handle) { }

		public virtual NSDate Date { get; set; } = NSDate.Now;
		public virtual NSDate MinimumDate { get; set; }
		public virtual NSDate MaximumDate { get; set; }
		public virtual UIDatePickerMode Mode { get; set; } = UIDatePickerMode.DateAndTime;
		public virtual UIDatePickerStyle PreferredDatePickerStyle { get; set; }
		/// <summary>
		/// This only echoes PreferredDatePickerStyle here, so it can read Automatic; UIKit reports
		/// the concrete style it resolved.
		/// </summary>
		public virtual UIDatePickerStyle DatePickerStyle => PreferredDatePickerStyle;
		public virtual NSLocale Locale { get; set; }
		public virtual NSTimeZone TimeZone { get; set; }
		public virtual nint MinuteInterval { get; set; } = 1;
		public virtual double CountDownDuration { get; set; }

		public virtual void SetDate (NSDate date, bool animated)
		{
			Date = date;
			DeviceScreen.Invalidate ();
		}

		// A date typed on the device: the picker takes it and reports the change.
		internal bool TypeDate (string text)
		{
			if (!DateTime.TryParse (text, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeLocal, out var date))
				return false;
			NSDate d = date;
			if (MinimumDate is not null && (DateTime) d < (DateTime) MinimumDate)
				d = MinimumDate;
			if (MaximumDate is not null && (DateTime) d > (DateTime) MaximumDate)
				d = MaximumDate;
			SetDate (d, true);
			SendActionForControlEvents (UIControlEvent.ValueChanged);
			return true;
		}
	}
}
