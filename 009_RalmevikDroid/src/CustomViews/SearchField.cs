/*
 * A search box built from an inflated text field, a clear button and a cancel button, which
 * exposes the typed text through SearchText and a change callback. Typing updates SearchText and
 * shows the clear button. The clear button empties the field, and the cancel button empties it,
 * drops focus and hides the keyboard. Focus decides whether the cancel button is visible. Both
 * buttons empty the field rather than SearchText itself, so it is the text handler that resets
 * SearchText and hides the clear button.
 */
using System;

using Android.Content;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Ralmevik.Core.Tools.Constants;
using MvvmCross.Logging;
using MvvmCross.Plugin.Color.Platforms.Android;

namespace Ralmevik.Droid.CustomViews
{
    public class SearchField : LinearLayout
    {
        private string _searchText;
        private Context _context;

        public string SearchText
        {
            get => _searchText;
            // Raises SearchTextPropertyChanged on every assignment, including one that repeats the
            // current value.
            set
            {
                _searchText = value;
                SearchTextPropertyChanged?.Invoke();
            }
        }

        private EditText _searchField;
        private Button _cancelButton;
        private ImageButton _clearButton { get; set; }
        /// <summary>
        /// Hint read from the android:hint XML attribute. It stays null when the view is built from
        /// code with only a context.
        /// </summary>
        private readonly string placeHolder;

        public Action SearchTextPropertyChanged;

        public SearchField(Context context) : base(context)
        {
            _context = context;
            Init();
        }

        public SearchField(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _context = context;
            var attr = context.ObtainStyledAttributes(attrs, Resource.Styleable.SearchField, 0, 0);
            placeHolder = attr.GetString(Resource.Styleable.SearchField_android_hint);
            Init();
        }

        private void Init()
        {
            // Inflates the layout with this view as its parent, so the inflated views become
            // children of this layout.
            View view = LayoutInflater.FromContext(Context).Inflate(Resource.Layout.custom_search_field, this);
            _searchField = view.FindViewById<EditText>(Resource.Id.searchtext);
            _cancelButton = view.FindViewById<Button>(Resource.Id.canceltext);
            _clearButton = view.FindViewById<ImageButton>(Resource.Id.clearbutton);
            _searchField.Hint = placeHolder;
            
            // Detaching the handlers first keeps each one attached only once if Init runs again.
            _cancelButton.Click -= CancelButton_Click;
            _clearButton.Click -= ClearButton_Click;
            _searchField.TextChanged -= SearchField_TextChanged;
            _searchField.FocusChange -= SearchField_FocusChange;
            
            _cancelButton.Click += CancelButton_Click;
            _clearButton.Click += ClearButton_Click;
            _searchField.TextChanged += SearchField_TextChanged;
            _searchField.FocusChange += SearchField_FocusChange;
        }

        private void SearchField_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            // Clearing the text hides the clear button and empties SearchText.
            if (string.IsNullOrEmpty(e.Text.ToString()))
            {
                _clearButton.Visibility = ViewStates.Gone;
                SearchText = string.Empty;
                return;
            }

            _clearButton.Visibility = ViewStates.Visible;
            SearchText = e.Text.ToString();
        }

        private void ClearButton_Click(object sender, EventArgs e)
        {
            // Setting the text raises TextChanged, which hides the clear button and resets
            // SearchText.
            _searchField.Text = string.Empty;
            // Focus and the keyboard are requested only when the field was not focused; otherwise
            // only the text is cleared.
            if (!_searchField.HasFocus)
            {
                _searchField.RequestFocus();
                ShowKeyboard();
            }
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            _searchField.Text = string.Empty;
            // Losing focus raises FocusChange, which hides the cancel button.
            _searchField.ClearFocus();
            HideKeyboard();
        }

        private void SearchField_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (e.HasFocus)
            {
                _cancelButton.Visibility = ViewStates.Visible;
                return;
            }

            _cancelButton.Visibility = ViewStates.Gone;
        }

        public void HideKeyboard()
        {
            var inputManager = (InputMethodManager)_context.GetSystemService(Context.InputMethodService);
            // Uses this view's window token, so the keyboard is hidden for the window that holds
            // the field.
            inputManager.HideSoftInputFromWindow(WindowToken, HideSoftInputFlags.None);
        }

        public void ShowKeyboard()
        {
            var inputMethodManager = (InputMethodManager)_context.GetSystemService(Context.InputMethodService);
            inputMethodManager.ShowSoftInput(_searchField, ShowFlags.Implicit);
        }
    }
}
