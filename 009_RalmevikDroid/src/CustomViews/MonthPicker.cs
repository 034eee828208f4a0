/*
 * Holds three separate types: a text view that picks a month and year, the dialog fragment it
 * opens, and a badge drawable. MonthPicker starts with TimePicked set to the current moment. Each
 * tap builds a new MonthYearPickerDialog bounded by a window of years, wires its OK and Cancel
 * handlers, and shows it on the current AppCompat activity. OK turns the chosen year and month
 * into the first day of that month, which raises TimePickedChanged. BadgeDrawable paints a
 * coloured circle with a count near the top-right of its bounds once setCount gives it a non-zero
 * count.
 */
using Android.Content;
using Android.Util;
using Android.Content.Res;
using Android.Widget;
using System;
using Android.App;
using Java.Util;
using Java.Text;
using MvvmCross.Platforms.Android.Core;
using Android.OS;
using Ralmevik.Core;
using Android.Views;
using AndroidX.AppCompat.App;
using Fragment = AndroidX.Fragment.App;
using Plugin.CurrentActivity;
using Android.Content.Res;
using System.Drawing;
using Android.Graphics;
using Android.Graphics.Drawables;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Droid.Tools;
using Humanizer;

namespace Ralmevik.Droid.CustomViews
{
    public class MonthPicker : TextView
    {
        public string DialogTitle { get; set; }
        private DateTime _timePicked;
        public event EventHandler TimePickedChanged;
        /// <summary>
        /// Read once from the onlyFutureDates XML attribute, default false; it chooses which window
        /// of years the dialog offers.
        /// </summary>
        readonly bool onlyFutureDates;

        public DateTime TimePicked
        {
            get => _timePicked;
            set
            {
                _timePicked = value;
                // Raised on each assignment, including the one at the end of SetUp during
                // construction.
                if (TimePickedChanged != null)
                    TimePickedChanged(this, EventArgs.Empty);
            }
        }

        public MonthPicker(Context context) : this(context, null) { }

        public MonthPicker(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            var a = context.ObtainStyledAttributes(attrs, Resource.Styleable.MonthPicker, 0, 0);
            onlyFutureDates = a.GetBoolean(Resource.Styleable.MonthPicker_onlyFutureDates, false);
            SetUp();
        }

        void SetUp()
        {
            Click += (sender, args) =>
            {
                var currentDate = DateTime.Now;
                DateTime minDate = DateTime.Now;
                DateTime maxDate = DateTime.Now;

                // Future mode runs from now to one day short of ten years ahead; otherwise it runs
                // from five years and a day ago to the end of today. Only the Year of each bound
                // reaches the dialog, so in a year Y the future window offers Y to Y+10 (Y+9 on 1
                // January), and the past window offers Y-5 to Y (Y-6 to Y on 1 January). Months
                // stay 1 to 12 whatever the bounds.
                if (onlyFutureDates)
                {
                    maxDate = currentDate.AddYears(10).AddDays(-1);
                }
                else
                {
                    minDate = currentDate.AddYears(-5).AddDays(-1);
                    maxDate = new DateTime(currentDate.Year, currentDate.Month, currentDate.Day, 23, 59, 59);
                }

                var dialog = new MonthYearPickerDialog();
                dialog.InitializeDialog(DialogTitle, minDate, maxDate);

                dialog.OkClicked = (s, arg) =>
                {
                    // The day is always 1 and the time midnight.
                    TimePicked = new DateTime(dialog.GetYear(), dialog.GetMonth(), 1);
                    dialog.Dismiss();
                    // The dialog is created on each tap and disposed after either button.
                    dialog.Dispose();
                };

                dialog.CancelClicked = (s, arg) =>
                {
                    dialog.Dismiss();
                    dialog.Dispose();
                };

                var pickerFragment = CrossCurrentActivity.Current.Activity as AppCompatActivity;
                // If the current activity is not an AppCompat one, the tap shows nothing.
                if (pickerFragment != null)
                {
                    dialog.Show(pickerFragment.SupportFragmentManager, null);
                }
            };

            TimePicked = DateTime.Now;
        }
    }

    public class MonthYearPickerDialog : Fragment.DialogFragment
    {
        /// <summary>
        /// Plain delegate fields rather than events; they must be assigned before the dialog is
        /// created, because OnCreateDialog passes their current values to the buttons.
        /// </summary>
        public EventHandler<DialogClickEventArgs> OkClicked;
        public EventHandler<DialogClickEventArgs> CancelClicked;
        NumberPicker _yearPicker;
        NumberPicker _monthPicker;
        DateTime _minDate = DateTime.Now;
        DateTime _maxDate = DateTime.Now.AddYears(10);
        string _title = "";

        public int GetYear()
        {
            return _yearPicker.Value;
        }

        public int GetMonth()
        {
            return _monthPicker.Value;
        }

        /// <summary>
        /// Must run before the dialog is shown, because OnCreateDialog reads these fields;
        /// otherwise the defaults apply: now to ten years ahead, with an empty title.
        /// </summary>
        public void InitializeDialog(string title, DateTime min, DateTime max)
        {
            _minDate = min;
            _maxDate = max;
            _title = title;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var builder = new AndroidX.AppCompat.App.AlertDialog.Builder(Activity);
            builder.SetTitle(_title);

            View view = Activity.LayoutInflater.Inflate(Resource.Layout.month_year_picker_dialog, null);

            _monthPicker = view.FindViewById<NumberPicker>(Resource.Id.picker_month);
            _yearPicker = view.FindViewById<NumberPicker>(Resource.Id.picker_year);

            _monthPicker.MinValue = 1;
            _monthPicker.MaxValue = 12;
            // Both pickers start at the current month and year, not at TimePicked.
            _monthPicker.Value = DateTime.Now.Month;

            _yearPicker.MinValue = _minDate.Year;
            _yearPicker.MaxValue = _maxDate.Year;
            _yearPicker.Value = DateTime.Now.Year;

            builder.SetView(view)
                   .SetPositiveButton(Strings.OK, OkClicked)
                   .SetNegativeButton(Strings.Cancel, CancelClicked);

            return builder.Create();
        }
    }

    public class BadgeDrawable : Drawable
    {
        Paint _badgePaint;
        Paint _badgePaint1;
        Paint _textPaint;
        Rect _textRect = new Rect();
        bool mWillDraw;
        Context _context;

        string mCount = "";

        public override int Opacity => (int)Android.Graphics.Format.Rgba8888;

        public BadgeDrawable(Context context)
        {
            _context = context;

            _badgePaint = new Paint();
            _badgePaint.Color = new Android.Graphics.Color(240, 93, 122);
            _badgePaint.AntiAlias = true;
            _badgePaint.SetStyle(Paint.Style.Fill);

            _badgePaint1 = new Paint();
            _badgePaint1.Color = new Android.Graphics.Color(AndroidX.Core.Content.ContextCompat.GetColor(context, Resource.Color.cardview_shadow_start_color)); ;
            _badgePaint1.AntiAlias = true;
            _badgePaint1.SetStyle(Paint.Style.Fill);

            _textPaint = new Paint();
            _textPaint.Color = Android.Graphics.Color.White;
            _textPaint.SetTypeface(Android.Graphics.Typeface.Create(Android.Graphics.Typeface.Default, Android.Graphics.TypefaceStyle.Bold));
            _textPaint.TextSize = 9.ConvertToPx(_context, Android.Util.ComplexUnitType.Sp);
            _textPaint.AntiAlias = true;
            _textPaint.TextAlign = Paint.Align.Center;
        }

        public override void Draw(Android.Graphics.Canvas canvas)
        {
            if (!mWillDraw)
            {
                return;
            }

            Rect bounds = Bounds;
            int width = bounds.Right - bounds.Left;
            float height = bounds.Bottom - bounds.Top;

            // Position the badge in the top-right quadrant of the icon.
            float radius = (float)Math.Max(width, height) / 2f / 2;

            //Position the center of the badge in the corner of the icon.
            float centerX = width - radius + 1.ConvertToPx(_context, Android.Util.ComplexUnitType.Dip);
            float centerY = radius + 10.ConvertToPx(_context, Android.Util.ComplexUnitType.Dip);
            // Example: 48 x 48 bounds give radius 12, a centre at x = 36 plus 1 dp and y = 12 plus
            // 10 dp, and a circle 2 dp larger than the radius for counts of one or two characters.
            if (mCount.Length <= 2)
            {
                // Draw badge circle.
                canvas.DrawCircle(centerX, centerY,
                        (int)(radius + 2.ConvertToPx(_context, Android.Util.ComplexUnitType.Dip)), _badgePaint);
            }
            else
            {
                canvas.DrawCircle(centerX, centerY,
                        (int)(radius + 3.ConvertToPx(_context, Android.Util.ComplexUnitType.Dip)), _badgePaint);
            }

            // Text is drawn from its baseline, so adding half the measured text height to centerY
            // centres it vertically in the circle.
            _textPaint.GetTextBounds(mCount, 0, mCount.Length, _textRect);
            float textHeight = _textRect.Bottom - _textRect.Top;

            // Draw badge count text inside the circle.
            float textY = centerY + (textHeight / 2f);
            // Counts longer than three characters are replaced by the fixed 999+ text.
            if (mCount.Length > 3)
            {
                canvas.DrawText("999+", centerX, textY, _textPaint);
            }
            else
            {
                canvas.DrawText(mCount, centerX, textY, _textPaint);
            }
        }

        public void setCount(string count)
        {
            mCount = count;

            // Only draw a badge if there are notifications.
            mWillDraw = count != "0";
            // Requests a redraw so the new count or hidden state appears. Before the first call,
            // mCount is empty and mWillDraw is false, so nothing is drawn.
            InvalidateSelf();
        }

        public override void SetAlpha(int alpha)
        { }

        public override void SetColorFilter(Android.Graphics.ColorFilter colorFilter)
        { }
    }
}
