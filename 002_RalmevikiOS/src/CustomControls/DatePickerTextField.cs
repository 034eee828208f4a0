/*
 * Replaces this text field's keyboard with a two-wheel month and year picker that has a Done
 * toolbar, and yields the first day of the chosen month. The nested source and delegate are built
 * together from the OnlyFutureDates flag. On each wheel change the delegate calls
 * ComponentSelected, which updates _selectedDate without raising anything. Done re-reads both
 * wheels, commits the date through SettingToSelectedValue, raises SelectedDatePropertyChanged and
 * dismisses the picker. With OnlyFutureDates the year wheel offers the current year and the next
 * ten, and earlier months of the current year snap forward; without it only the current year is
 * offered.
 */
using System;
using CoreGraphics;
using Foundation;
using UIKit;
using Ralmevik.Core.Tools.Constants;
using MvvmCross.Plugin.Color.Platforms.Ios;

namespace Ralmevik.iOS.CustomControls
{
    [Register ("DatePickerTextField")]
    public partial class DatePickerTextField : UITextField
    {
        #region Member Variables

        private UIToolbar _datePickerToolBar;
        private UIPickerView _datePicker;
        private UIBarButtonItem _datePickerDoneButton;
        private NSObject _keyboardShowObserver;

        private int _selectedMonth;
        private int _selectedYear;
        
        #endregion        
        #region Properties

        /// <summary>
        /// Raised only from the Done button, never while the wheels turn. Because it is a public
        /// field, assigning it replaces any earlier listener.
        /// </summary>
        public Action SelectedDatePropertyChanged;

        private DateTime _selectedDate;
        /// <summary>
        /// Setting this from outside runs SettingToSelectedValue every time. The picker paths
        /// instead write _selectedDate directly and only call SettingToSelectedValue on Done.
        /// </summary>
        public DateTime SelectedDate
        {
            get => _selectedDate;
            set
            {
                _selectedDate = value;
                SettingToSelectedValue();
            }
        }        

        private bool _onlyFutureDates;
        /// <summary>
        /// The source and delegate copy this flag when they are built, so each change rebuilds the
        /// toolbar, picker, source and delegate from scratch.
        /// </summary>
        public bool OnlyFutureDates
        {
            set
            {
                _onlyFutureDates = value;                
                SetDateEntryInputView();
            }
        }                

        #endregion        
        #region Methods        

        public DatePickerTextField() : base()
        {
        }

        public DatePickerTextField(IntPtr handle) : base(handle)
        {
        }

        /// <summary>
        /// Builds the input view once after loading from a nib; a later OnlyFutureDates assignment
        /// rebuilds it.
        /// </summary>
        public override void AwakeFromNib()
        {
            SetDateEntryInputView();
        }

        public void AddBorderStyle()
        {
            Layer.BorderColor = Colors.PeacockBlue.ToNativeColor().CGColor;
            Layer.BorderWidth = .5f;
            Layer.CornerRadius = 0;

            BorderStyle = UITextBorderStyle.None;
            Background = null;
        }

        public void OnKeyboardNotification(NSNotification notification)
        {
            if (IsFirstResponder)
            {

            }
        }
        
        public void SetDateEntryInputView()
        {
            // The bar takes the screen's width at build time and a fixed height of 44 points.
            _datePickerToolBar = new UIToolbar(new CGRect(0.0f, 0.0f, (nfloat)UIScreen.MainScreen.Bounds.Width, 44.0f)) {
                BarStyle = UIBarStyle.BlackOpaque
            };

            var flexibleSpaceButton = new UIBarButtonItem(UIBarButtonSystemItem.FlexibleSpace);

            _datePickerDoneButton = new UIBarButtonItem("Done", UIBarButtonItemStyle.Done, DoneSelectingDate);

            _datePickerToolBar.SetItems(new[] { flexibleSpaceButton, _datePickerDoneButton }, false);

            _datePicker = new UIPickerView {
                ShowSelectionIndicator = true
            };

            // The source and delegate must agree on row counts, because the delegate's GetTitle
            // indexes _years by row.
            PickerSource picker = new PickerSource(_onlyFutureDates);
            _datePicker.DataSource = picker;

            PickerDelegate pickerDelegate = new PickerDelegate(ComponentSelected, _onlyFutureDates);
            _datePicker.Delegate = pickerDelegate;

            InputView = _datePicker;
            InputAccessoryView = _datePickerToolBar;

            SettingToSelectedValue();
        }

        private void DoneSelectingDate(object sender, EventArgs e)
        {
            // Reads the wheels rather than trusting ComponentSelected. A month or year that
            // ValidateDate snapped back with a programmatic Select raises no Selected call, so
            // reading the wheels here ensures the corrected value is what gets committed.
            _selectedMonth = (int)_datePicker.SelectedRowInComponent(0);
            _selectedYear = DateTime.Now.Year + (int)_datePicker.SelectedRowInComponent(1);
            
            // Rows are zero-based, and % 12 with + 1 maps month rows 0 to 11 onto months 1 to 12.
            // For example, month row 3 with year row 2 gives the first of April, two years from
            // the current one.
            _selectedDate = new DateTime(_selectedYear, (_selectedMonth % 12) + 1, 1);

            SettingToSelectedValue();

            SelectedDatePropertyChanged?.Invoke();

            ResignFirstResponder();
        }

        /// <summary>
        /// Receives (month row, year row) from the delegate on every wheel change. It keeps the
        /// field's date in step but does not refresh through SettingToSelectedValue and does not
        /// raise SelectedDatePropertyChanged.
        /// </summary>
        private void ComponentSelected(Tuple<int,int> tuple)
        {
            _selectedMonth = tuple.Item1;
            _selectedYear = DateTime.Now.Year + tuple.Item2;
            
            _selectedDate = new DateTime(_selectedYear, (_selectedMonth % 12) + 1, 1);
        }

        #endregion        
        #region Classes

        class PickerSource : UIPickerViewDataSource {
            private bool _onlyFutureDates;            

            public PickerSource(bool onlyFutureDates) {
                _onlyFutureDates = onlyFutureDates;
            }

            // A month wheel and a year wheel; the year wheel holds the delegate's eleven years, or
            // only the current one.
            public override nint GetComponentCount(UIPickerView pickerView) => 2;

            public override nint GetRowsInComponent(UIPickerView pickerView, nint component) =>
                component == 0 ? 12 : (_onlyFutureDates ? 11 : 1);
        }

        class PickerDelegate : UIPickerViewDelegate 
        {
            private readonly Action<Tuple<int,int>> _selectedAction;

            private readonly int[] _monthValues = new[]
            {
                1, 2, 3,
                4, 5, 6, 
                7, 8, 9, 
                10, 11, 12
            };
            private readonly string[] _months = new string[]
            {
                "January", "February", "March",
                "April", "May", "June",
                "July", "August", "September",
                "October", "November", "December"
            };
            private readonly int[] _years;
            private bool _onlyFutureDates;
            private int _selectedMonth;
            private int _selectedYear;

            public PickerDelegate(Action<Tuple<int,int>> selectedAction, bool onlyFutureDates)
            {
                _selectedAction = selectedAction;
                _onlyFutureDates = onlyFutureDates;
                if (_onlyFutureDates)
                {
                    var currentYear = DateTime.Now.Year;
                    // Holds eleven consecutive years starting with the current one, so index i is
                    // the current year plus i. DoneSelectingDate and ComponentSelected rely on
                    // this when they turn a row back into a year.
                    _years = new int[] { currentYear, currentYear + 1, currentYear + 2, currentYear + 3, currentYear + 4, currentYear + 5, currentYear + 6, currentYear + 7, currentYear + 8, currentYear + 9, currentYear + 10 };
                }
                else
                {
                    _years = new [] {DateTime.Now.Year};
                }
            }            

            public override string GetTitle(UIPickerView pickerView, nint row, nint component) =>
                component == 0 ? _months[row] : _years[row].ToString();

            public override void Selected(UIPickerView pickerView, nint row, nint component)
            {              
                // Only components 0 and 1 exist, so the (0,0) default is never kept. The wheel
                // that did not move supplies its current row for the other half of the pair.
                var tuple = new Tuple<int, int>(0,0);
                if (component == 0)
                {
                    tuple = new Tuple<int, int>((int)row, (int)pickerView.SelectedRowInComponent(1));
                }
                else if (component == 1)
                {
                    tuple = new Tuple<int, int>((int)pickerView.SelectedRowInComponent(0), (int)row);
                }

                _selectedMonth = tuple.Item1;
                _selectedYear = _years[0] + tuple.Item2;

                // The owner is told before validation, so it can receive a month that ValidateDate
                // then snaps forward.
                _selectedAction(tuple);

                ValidateDate(pickerView);
            }

            private void ValidateDate(UIPickerView pickerView)
            {
                if (_onlyFutureDates)
                {
                    var now = DateTime.Now;

                    if (_selectedYear < now.Year)
                    {
                        _selectedYear = now.Year;
                        pickerView.Select(_selectedYear - _years[0], 1, true);
                    }
                    // (now.Month - 1) % 12 is the current month's zero-based row. In June that is
                    // 5, so picking March (row 2) in the current year moves the month wheel to row
                    // 5.
                    if (_selectedYear == now.Year && _selectedMonth < ((now.Month - 1) % 12))
                    {
                        _selectedMonth = (now.Month - 1) % 12;
                        pickerView.Select(_selectedMonth, 0, true);
                    }
                }
            }
        }


        #endregion
    }
}
