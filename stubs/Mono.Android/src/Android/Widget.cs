// Stand-in for Android.Widget: text views keep their text and hint and raise the text-changed
// events (and text watchers) on every change; compound buttons keep their checked state and
// toggle on a tap; list views show their adapter's item views; the layouts are plain containers.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Java.Lang;

namespace Android.Widget
{
    public enum Orientation
    {
        Horizontal = 0,
        Vertical = 1,
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        internal override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public GravityFlags Gravity { get; set; }
        }
    }

    public class LinearLayout : ViewGroup
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;

        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected LinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Orientation Orientation { get; set; } = Orientation.Horizontal;

        public GravityFlags Gravity { get; set; }

        internal override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, float weight) : base(width, height) { Weight = weight; }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public float Weight { get; set; }
            public GravityFlags Gravity { get; set; }
        }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected RelativeLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        internal override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            /// <summary>
            /// Both AddRule overloads ignore their arguments and record nothing in this stub,
            /// unlike Android, where the rule is stored and RelativeLayout positions the child by
            /// it.
            /// </summary>
            public void AddRule(LayoutRules verb) { }
            public void AddRule(LayoutRules verb, int subject) { }
        }
    }

    public enum LayoutRules
    {
        AlignParentBottom = 12,
        CenterInParent = 13,
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        /// <summary>
        /// ScrollTo does nothing in this stub, unlike Android, where it moves the scroll position
        /// to the given offsets.
        /// </summary>
        public void ScrollTo(int x, int y) { }
    }

    public class TextView : View
    {
        string _text = string.Empty;
        ICharSequence _formatted;
        readonly List<ITextWatcher> _watchers = new List<ITextWatcher>();
        bool _changing;

        public TextView(Context context) : base(context) { }
        public TextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<TextChangedEventArgs> BeforeTextChanged;
        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;
        public event EventHandler<EditorActionEventArgs> EditorAction;

        IOnEditorActionListener _editorActionListener;

        public string Text
        {
            get => _text;
            set => SetTextCore(value ?? string.Empty, null);
        }

        public ICharSequence TextFormatted
        {
            get => _formatted ?? new Java.Lang.String(_text);
            set => SetTextCore(value?.ToString() ?? string.Empty, value);
        }

        public void SetText(string text, BufferType type) => Text = text;

        public void SetText(ICharSequence text, BufferType type) => TextFormatted = text;

        public void SetText(int resid) => Text = Context?.GetString(resid);

        void SetTextCore(string value, ICharSequence formatted)
        {
            var old = _text;
            _formatted = formatted;
            // Setting the same text again returns here without raising any event or calling any
            // watcher in this stub, unlike Android, whose setText notifies the watchers even when
            // the text is unchanged.
            if (old == value)
                return;
            foreach (var w in _watchers.ToArray())
                w.BeforeTextChanged(new Java.Lang.String(old), 0, old.Length, value.Length);
            BeforeTextChanged?.Invoke(this, new TextChangedEventArgs(old, 0, old.Length, value.Length));
            _text = value;
            Device.Invalidate();
            foreach (var w in _watchers.ToArray())
                w.OnTextChanged(new Java.Lang.String(value), 0, old.Length, value.Length);
            TextChanged?.Invoke(this, new TextChangedEventArgs(value, 0, old.Length, value.Length));
            // A text change made from inside an AfterTextChanged handler still raises the before
            // and on-changed events, but not AfterTextChanged again. Android has no such guard and
            // calls afterTextChanged again for a nested change.
            if (_changing)
                return;
            _changing = true;
            try
            {
                var editable = new Editable(this);
                foreach (var w in _watchers.ToArray())
                    w.AfterTextChanged(editable);
                AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(editable));
            }
            finally
            {
                _changing = false;
            }
        }

        public string Hint { get; set; }

        public ICharSequence HintFormatted
        {
            get => Hint == null ? null : new Java.Lang.String(Hint);
            set => Hint = value?.ToString();
        }

        public GravityFlags Gravity { get; set; }

        public float TextSize { get; set; } = 14;

        public Typeface Typeface { get; private set; } = Typeface.Default;

        public InputTypes InputType { get; set; } = InputTypes.ClassText;

        public ImeAction ImeOptions { get; set; }

        public IMovementMethod MovementMethod { get; set; }

        public ITransformationMethod TransformationMethod { get; set; }

        public int MaxLines { get; set; } = int.MaxValue;

        public Color CurrentTextColor { get; private set; } = Color.Black;

        public void SetTextColor(Color color) => CurrentTextColor = color;

        /// <summary>
        /// The unit is ignored and the number is stored as given in this stub, unlike Android,
        /// which converts the size by the unit (for example sp to pixels) before storing it.
        /// </summary>
        public void SetTextSize(ComplexUnitType unit, float size) => TextSize = size;

        public void SetTypeface(Typeface tf) => Typeface = tf;

        public void SetTypeface(Typeface tf, TypefaceStyle style) => Typeface = Typeface.Create(tf, style);

        public void SetMaxLines(int maxLines) => MaxLines = maxLines;

        /// <summary>
        /// Only the end drawable is kept and the other three are dropped in this stub, unlike
        /// Android, which keeps and draws all four. The left/right overload below does the same
        /// with the right drawable.
        /// </summary>
        public void SetCompoundDrawablesRelativeWithIntrinsicBounds(Drawable start, Drawable top, Drawable end, Drawable bottom) => CompoundDrawableEnd = end;

        public void SetCompoundDrawablesWithIntrinsicBounds(Drawable left, Drawable top, Drawable right, Drawable bottom) => CompoundDrawableEnd = right;

        internal Drawable CompoundDrawableEnd { get; private set; }

        public void AddTextChangedListener(ITextWatcher watcher) => _watchers.Add(watcher);

        public void RemoveTextChangedListener(ITextWatcher watcher) => _watchers.Remove(watcher);

        public void SetOnEditorActionListener(IOnEditorActionListener listener) => _editorActionListener = listener;

        /// <summary>The keyboard's action key, as the device's "enter" command presses it.</summary>
        public void OnEditorAction(ImeAction actionCode)
        {
            var handled = _editorActionListener?.OnEditorAction(this, actionCode, null) ?? false;
            if (!handled && EditorAction != null)
                EditorAction(this, new EditorActionEventArgs(false, actionCode, null));
        }

        internal bool HasEditorAction => _editorActionListener != null || EditorAction != null;

        internal string DisplayText
        {
            get
            {
                var text = Text;
                if (TransformationMethod is PasswordTransformationMethod)
                    text = new string('•', text.Length);
                return text;
            }
        }

        internal override string Describe() => string.IsNullOrEmpty(Text) ? null : Quote(DisplayText);

        internal static string Quote(string text) => "\"" + text.Replace("\r", "").Replace("\n", "⏎") + "\"";

        public interface IOnEditorActionListener : IJavaObject
        {
            bool OnEditorAction(TextView v, [GeneratedEnum] ImeAction actionId, KeyEvent e);
        }

        public enum BufferType
        {
            Normal = 0,
            Spannable = 1,
            Editable = 2,
        }

        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, ImeAction actionId, KeyEvent e)
            {
                Handled = handled;
                ActionId = actionId;
                Event = e;
            }

            public bool Handled { get; set; }
            public ImeAction ActionId { get; }
            public KeyEvent Event { get; }
        }

        /// <summary>The live text of a text view: changing it changes the view's text.</summary>
        sealed class Editable : Java.Lang.Object, IEditable
        {
            readonly TextView _owner;

            internal Editable(TextView owner) { _owner = owner; }

            public int Length() => _owner._text.Length;

            public char CharAt(int index) => _owner._text[index];

            public IEditable Append(ICharSequence text)
            {
                _owner.Text = _owner._text + text;
                return this;
            }

            public IEditable Append(string text)
            {
                _owner.Text = _owner._text + text;
                return this;
            }

            public IEditable Replace(int st, int en, ICharSequence text) => Replace(st, en, text?.ToString());

            public IEditable Replace(int st, int en, string text)
            {
                var current = _owner._text;
                _owner.Text = current.Substring(0, st) + text + current.Substring(en);
                return this;
            }

            public void Clear() => _owner.Text = string.Empty;

            /// <summary>
            /// SetSpan does nothing in this stub, unlike Android, where the span is attached to the
            /// text range.
            /// </summary>
            public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags) { }

            public override string ToString() => _owner._text;
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { Init(); }
        public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { Init(); }
        public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Init(); }
        protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { Init(); }

        void Init() => FocusableInTouchMode = true;

        public int SelectionEnd { get; private set; }

        /// <summary>
        /// Only the end of the selection is recorded, and the index is not checked, in this stub.
        /// Android sets both the start and the end to the index and throws when the index lies
        /// outside the text.
        /// </summary>
        public void SetSelection(int index) => SelectionEnd = index;

        public void SelectAll() => SelectionEnd = Text.Length;

        internal override string Describe()
        {
            var text = string.IsNullOrEmpty(Text) ? "" : Quote(DisplayText);
            var hint = string.IsNullOrEmpty(Hint) ? "" : " hint=" + Quote(Hint);
            return "[" + text + "]" + hint + (HasFocus ? " (focused)" : "");
        }
    }

    public class AutoCompleteTextView : EditText
    {
        public AutoCompleteTextView(Context context) : base(context) { }
        public AutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { Clickable = true; }
        public Button(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; }
        public Button(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Clickable = true; }
        public Button(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { Clickable = true; }
        protected Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { Clickable = true; }

        internal override string Describe() => "[ " + (Text ?? "") + " ]" + (Enabled ? "" : " (disabled)");
    }

    public abstract class CompoundButton : Button
    {
        bool _checked;

        protected CompoundButton(Context context) : base(context) { }
        protected CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected CompoundButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected CompoundButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        IOnCheckedChangeListener _listener;

        public virtual bool Checked
        {
            get => _checked;
            set
            {
                if (_checked == value)
                    return;
                _checked = value;
                Device.Invalidate();
                _listener?.OnCheckedChanged(this, value);
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
                (Parent as RadioGroup)?.ChildChecked(this);
            }
        }

        public void SetOnCheckedChangeListener(IOnCheckedChangeListener listener) => _listener = listener;

        public virtual void Toggle() => Checked = !Checked;

        public override bool PerformClick()
        {
            if (!Enabled)
                return false;
            Toggle();
            base.PerformClick();
            return true;
        }

        internal override string Describe() => (Checked ? "[x] " : "[ ] ") + (Text ?? "") + (Enabled ? "" : " (disabled)");

        public interface IOnCheckedChangeListener : IJavaObject
        {
            void OnCheckedChanged(CompoundButton buttonView, bool isChecked);
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
            public bool IsChecked { get; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public CheckBox(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected CheckBox(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class Switch : CompoundButton
    {
        public Switch(Context context) : base(context) { }
        public Switch(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Switch(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected Switch(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        internal override string Describe() => (Checked ? "(on) " : "(off) ") + (Text ?? "") + (Enabled ? "" : " (disabled)");
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }
        public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected RadioButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>A checked radio button stays checked when tapped again.</summary>
        public override void Toggle()
        {
            if (!Checked)
                Checked = true;
        }

        internal override string Describe() => (Checked ? "(o) " : "( ) ") + (Text ?? "");
    }

    public class CheckedTextView : TextView
    {
        public CheckedTextView(Context context) : base(context) { }
        public CheckedTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public bool Checked { get; set; }
    }

    public class RadioGroup : LinearLayout
    {
        bool _updating;

        public RadioGroup(Context context) : base(context) { Orientation = Orientation.Vertical; }
        public RadioGroup(Context context, IAttributeSet attrs) : base(context, attrs) { Orientation = Orientation.Vertical; }
        protected RadioGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int CheckedRadioButtonId { get; private set; } = -1;

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public void Check(int id)
        {
            if (id != -1 && FindViewById(id) is CompoundButton button)
                button.Checked = true;
            else
                SetChecked(id);
        }

        public void ClearCheck() => Check(-1);

        internal void ChildChecked(CompoundButton button)
        {
            if (button.Checked)
                SetChecked(button.Id);
        }

        void SetChecked(int id)
        {
            if (_updating)
                return;
            _updating = true;
            try
            {
                foreach (var child in Children.OfType<CompoundButton>())
                    if (child.Id != id && child.Checked)
                        child.Checked = false;
            }
            finally
            {
                _updating = false;
            }
            if (CheckedRadioButtonId == id)
                return;
            CheckedRadioButtonId = id;
            CheckedChange?.Invoke(this, new CheckedChangeEventArgs(id));
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(int checkedId) { CheckedId = checkedId; }
            public int CheckedId { get; }
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Drawable Drawable { get; private set; }

        public void SetImageResource(int resId) { Drawable = resId == 0 ? null : Drawable.FromResource(resId); Device.Invalidate(); }

        public virtual void SetImageDrawable(Drawable drawable) { Drawable = drawable; Device.Invalidate(); }

        public void SetImageBitmap(Bitmap bm) { Drawable = bm == null ? null : new BitmapDrawable(bm); Device.Invalidate(); }

        /// <summary>
        /// The scale type is ignored in this stub, unlike Android, where it changes how the image
        /// is scaled in the view.
        /// </summary>
        public void SetScaleType(ScaleType scaleType) { }

        internal override string Describe() => Drawable?.ResourceName == null ? null : "<" + Drawable.ResourceName + ">";

        public enum ScaleType
        {
            CenterCrop = 6,
            FitCenter = 3,
        }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { Clickable = true; }
        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; }
        protected ImageButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { Clickable = true; }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context) { }
        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        /// <summary>
        /// Progress is stored without bounds in this stub, unlike Android, which keeps it between 0
        /// and Max.
        /// </summary>
        public int Progress { get; set; }
        public int Max { get; set; } = 100;
        public bool Indeterminate { get; set; }
        internal override string Describe() => Indeterminate ? "(loading...)" : null;
    }

    public class SeekBar : ProgressBar
    {
        public SeekBar(Context context) : base(context) { }
        public SeekBar(Context context, IAttributeSet attrs) : base(context, attrs) { }

        /// <summary>
        /// Nothing in this stub ever raises ProgressChanged, unlike Android, where a change of
        /// progress fires it.
        /// </summary>
        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        public class ProgressChangedEventArgs : EventArgs
        {
            public ProgressChangedEventArgs(SeekBar seekBar, int progress, bool fromUser)
            {
                SeekBar = seekBar;
                Progress = progress;
                FromUser = fromUser;
            }

            public SeekBar SeekBar { get; }
            public int Progress { get; }
            public bool FromUser { get; }
        }
    }

    public class RatingBar : ProgressBar
    {
        public RatingBar(Context context) : base(context) { }
        public RatingBar(Context context, IAttributeSet attrs) : base(context, attrs) { }

        float _rating;

        public float Rating
        {
            get => _rating;
            set
            {
                _rating = value;
                RatingBarChange?.Invoke(this, new RatingBarChangeEventArgs(this, value, false));
            }
        }

        public event EventHandler<RatingBarChangeEventArgs> RatingBarChange;

        internal override string Describe() => "(rating " + Rating.ToString("0.#", System.Globalization.CultureInfo.InvariantCulture) + ")";

        public class RatingBarChangeEventArgs : EventArgs
        {
            public RatingBarChangeEventArgs(RatingBar ratingBar, float rating, bool fromUser)
            {
                RatingBar = ratingBar;
                Rating = rating;
                FromUser = fromUser;
            }

            public RatingBar RatingBar { get; }
            public float Rating { get; }
            public bool FromUser { get; }
        }
    }

    /// <summary>A number picker; typing a number into it sets its value within its range.</summary>
    public class NumberPicker : LinearLayout
    {
        int _value;

        public NumberPicker(Context context) : base(context) { }
        public NumberPicker(Context context, IAttributeSet attrs) : base(context, attrs) { }

        /// <summary>
        /// Changing MinValue or MaxValue leaves the current value as it is in this stub, unlike
        /// Android, which moves the value into the new range.
        /// </summary>
        public int MinValue { get; set; }

        public int MaxValue { get; set; }

        public int Value
        {
            get => _value;
            set
            {
                var clamped = System.Math.Max(MinValue, System.Math.Min(MaxValue, value));
                if (_value == clamped)
                    return;
                var old = _value;
                _value = clamped;
                Device.Invalidate();
                // ValueChanged is raised here for changes made in code as well. Android's setValue
                // does not notify the value-change listener, which fires only for changes the user
                // makes.
                ValueChanged?.Invoke(this, new ValueChangeEventArgs(old, clamped));
            }
        }

        public string[] GetDisplayedValues() => _displayed;

        string[] _displayed;

        public void SetDisplayedValues(string[] displayedValues) => _displayed = displayedValues;

        public bool WrapSelectorWheel { get; set; }

        public event EventHandler<ValueChangeEventArgs> ValueChanged;

        internal override string Describe()
        {
            var shown = _displayed != null && Value - MinValue >= 0 && Value - MinValue < _displayed.Length ? _displayed[Value - MinValue] : Value.ToString();
            return $"< {shown} > ({MinValue}..{MaxValue})";
        }

        public class ValueChangeEventArgs : EventArgs
        {
            public ValueChangeEventArgs(int oldVal, int newVal)
            {
                OldVal = oldVal;
                NewVal = newVal;
            }

            public int OldVal { get; }
            public int NewVal { get; }
        }
    }

    /// <summary>A date picker; typing a date (yyyy-mm-dd) into it sets the date within its limits.</summary>
    public class DatePicker : FrameLayout
    {
        DateTime _date = DateTime.Today;

        public DatePicker(Context context) : base(context) { }
        public DatePicker(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public int Year => _date.Year;

        public int Month => _date.Month - 1;

        public int DayOfMonth => _date.Day;

        /// <summary>Limits as milliseconds since 1970, as Java keeps them.</summary>
        public long MinDate { get; set; } = long.MinValue;

        public long MaxDate { get; set; } = long.MaxValue;

        public void UpdateDate(int year, int month, int dayOfMonth)
        {
            var date = new DateTime(year, month + 1, dayOfMonth);
            var ms = new DateTimeOffset(date).ToUnixTimeMilliseconds();
            if (ms < MinDate)
                date = DateTimeOffset.FromUnixTimeMilliseconds(MinDate).LocalDateTime.Date;
            if (ms > MaxDate)
                date = DateTimeOffset.FromUnixTimeMilliseconds(MaxDate).LocalDateTime.Date;
            _date = date;
            Device.Invalidate();
        }

        internal override string Describe() => $"date {_date:yyyy-MM-dd}";
    }

    public class VideoView : FrameLayout
    {
        public VideoView(Context context) : base(context) { }
        public VideoView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public ISurfaceHolder Holder { get; } = new SurfaceHolder();

        sealed class SurfaceHolder : Java.Lang.Object, ISurfaceHolder
        {
            public void AddCallback(ISurfaceHolderCallback callback) { }
            public void RemoveCallback(ISurfaceHolderCallback callback) { }
        }
    }

    public interface IAdapter : IJavaObject
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }

    public interface IListAdapter : IAdapter { }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
    {
        internal event EventHandler Changed;

        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);

        public void NotifyDataSetChanged() => Changed?.Invoke(this, EventArgs.Empty);
    }

    public class ArrayAdapter<T> : BaseAdapter
    {
        readonly Context _context;
        readonly int _resource;
        readonly List<T> _objects;

        public ArrayAdapter(Context context, int textViewResourceId) : this(context, textViewResourceId, new List<T>()) { }

        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects)
        {
            _context = context;
            _resource = textViewResourceId;
            // The items are copied, so later changes to the caller's list do not reach the adapter
            // in this stub. Android's ArrayAdapter keeps the list it is given and sees those
            // changes.
            _objects = objects.ToList();
        }

        public ArrayAdapter(Context context, int textViewResourceId, T[] objects) : this(context, textViewResourceId, (IList<T>)objects) { }

        public override int Count => _objects.Count;

        public override Java.Lang.Object GetItem(int position) => new Java.Lang.String(_objects[position]?.ToString());

        public override long GetItemId(int position) => position;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView as TextView;
            if (view == null)
            {
                var inflated = _resource == Android.Resource.Layout.SimpleListItem1 ? null : LayoutInflater.From(_context).Inflate(_resource, parent, false);
                view = inflated as TextView ?? new TextView(_context) { Clickable = false };
            }
            view.Text = _objects[position]?.ToString();
            return view;
        }

        public void Add(T item)
        {
            _objects.Add(item);
            NotifyDataSetChanged();
        }

        public void Clear()
        {
            _objects.Clear();
            NotifyDataSetChanged();
        }
    }

    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView(Context context) : base(context) { }
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
    }

    /// <summary>A list that shows every item view of its adapter; a tap on an item raises ItemClick.</summary>
    public class ListView : AdapterView
    {
        IListAdapter _adapter;

        public ListView(Context context) : base(context) { }
        public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        internal override bool IsList => true;

        public int SelectedItemPosition { get; private set; } = -1;

        public IListAdapter Adapter
        {
            get => _adapter;
            set
            {
                if (_adapter is BaseAdapter oldBase)
                    oldBase.Changed -= OnAdapterChanged;
                _adapter = value;
                if (_adapter is BaseAdapter newBase)
                    newBase.Changed += OnAdapterChanged;
                Populate();
            }
        }

        public void SetSelection(int position) => SelectedItemPosition = position;

        void OnAdapterChanged(object sender, EventArgs e) => Populate();

        void Populate()
        {
            RemoveAllViews();
            if (_adapter == null)
                return;
            for (var i = 0; i < _adapter.Count; i++)
            {
                var position = i;
                var item = _adapter.GetView(i, null, this);
                item.Clickable = true;
                AddView(item);
                item.Click += (s, e) => ItemClick?.Invoke(this, new ItemClickEventArgs(this, item, position, _adapter.GetItemId(position)));
            }
        }
    }

    public class Toast : Java.Lang.Object
    {
        readonly string _text;

        Toast(string text) { _text = text; }

        /// <summary>
        /// The context and the duration are ignored in this stub; Android shows the toast for a
        /// shorter or longer time depending on the duration.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);

        public void Show() => Device.ShowToast(_text);
    }

    public enum ToastLength
    {
        Short = 0,
        Long = 1,
    }
}
