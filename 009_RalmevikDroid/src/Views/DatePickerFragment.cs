/*
 * Wraps the platform date picker dialog in a fragment that limits the choice to a min and max date
 * and reports the picked date through a callback. Create sets the callback, the bounds, the
 * starting date and whether the day column is hidden. The parameterless constructor leaves the
 * handler as a no-op and both bounds at DateTime's default value.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;
using Ralmevik.Droid.Converters;

namespace Ralmevik.Droid.Views
{
    public class DatePickerFragment : DialogFragment, DatePickerDialog.IOnDateSetListener
    {
        public DateTime _maxDate;
        public DateTime CurrentDate { get; set; } = DateTime.Now;

        DateTime _minDate;
        bool _hideDays;

        Action<DateTime> _dateSelectedHandler = delegate { };

        public DatePickerFragment()
        {
        }

        public DatePickerFragment(DateTime maxDate, DateTime minDate, bool hideDays)
        {
            _maxDate = maxDate;
            _minDate = minDate;
            _hideDays = hideDays;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // A re-created dialog has no selection handler or bounds, so it is closed.
            if (savedInstanceState != null)
            {
                ShowsDialog = false;
                DismissAllowingStateLoss();
            }
        }

        public static DatePickerFragment Create(Action<DateTime> onDateSelected, DateTime maxDate, DateTime minDate, DateTime? defaultDate, bool hideDays = false)
        {
            var fragment = new DatePickerFragment(maxDate, minDate, hideDays);
            // With no default date the picker opens on today.
            fragment.CurrentDate = defaultDate ?? DateTime.Now;
            fragment._dateSelectedHandler = onDateSelected;

            return fragment;
        }

        /// <summary>
        /// The platform picker counts months from zero, so CurrentDate.Month is passed minus one:
        /// March, Month 3, becomes 2.
        /// </summary>
        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // Use the current date as the default date in the picker
            var picker = new DatePickerDialog(new ContextThemeWrapper(Activity, Android.Resource.Style.ThemeDeviceDefaultDialog), this, CurrentDate.Year, CurrentDate.Month - 1, CurrentDate.Day);

            // Each bound passes through DateConverter to a platform date, and its Time value
            // becomes the picker's limit.
            picker.DatePicker.MaxDate = DateConverter.ConvertDateTimeToLocalDate(_maxDate).Time;
            picker.DatePicker.MinDate = DateConverter.ConvertDateTimeToLocalDate(_minDate).Time;

            if (_hideDays)
            {
                // The day column is found by the framework's own "day" id. If the picker's style
                // has no such view, the days stay visible.
                var daySpinner = picker.DatePicker.FindViewById(Resources.GetIdentifier("day", "id", "android"));
                if (daySpinner != null)
                {
                    daySpinner.Visibility = ViewStates.Gone;
                }
            }
            return picker;
        }

        public void OnDateSet(Android.Widget.DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // Do something with the date chosen by the user
            var selectedDate = new DateTime(year, monthOfYear + 1, dayOfMonth);
            // The zero-based month is shifted back, so monthOfYear 11 becomes December. The
            // handler receives a DateTime at midnight of the chosen day.
            _dateSelectedHandler(selectedDate);
        }
    }
}
