/*
 * Phone-number input handling, tab metadata and helpers for the main tab layout share this file.
 * PhoneNumberTextWatcher reacts to each edit of one EditText. BeforeTextChanged records the old
 * length, OnTextChanged decides whether the edit deleted text, and AfterTextChanged rewrites the
 * text to at most ten digits and then repositions the cursor. TabExtensions maps fragment types to
 * Tab values and compares that value with the selected tab position of the hosting MainActivity.
 */
using System.Text.RegularExpressions;
using Android.Text;
using Android.Views;
using Android.Widget;
using FragmentTransaction = AndroidX.Fragment.App.FragmentTransaction;
using Java.Lang;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Droid.Interfaces;
using Ralmevik.Droid.Presenter;
using Ralmevik.Droid.Views;
using Ralmevik.Droid.Views.Shop;

namespace Ralmevik.Droid.Tools
{
    public class PhoneNumberTextWatcher : Java.Lang.Object, ITextWatcher
    {
        private readonly EditText _editText;
        /// <summary>
        /// Set while AfterTextChanged replaces the text, because that replacement fires all three
        /// callbacks again; the guards make those nested calls return at once.
        /// </summary>
        private bool _selfChange;
        private int _lengthBeforeChange;
        private bool _deleting;

        public PhoneNumberTextWatcher(EditText editText)
        {
            _editText = editText;
        }

        #region ITextWatcher implementation

        public void AfterTextChanged(IEditable s)
        {
            if (_selfChange)
            {
                return;
            }

            // The cursor position is read before the replacement, because Replace moves the
            // selection.
            var cursorPosition = Selection.GetSelectionEnd(s);
            var phoneNumberString = _editText.Text;
            var unformatedString = phoneNumberString.Replace(".", "");
            // Edits that leave fewer than 4 characters are left untouched, so short input is
            // neither stripped of non-digits nor truncated.
            if (phoneNumberString.Length < 4)
            {
                return;
            }

            var newNumber = FormatNumber(unformatedString);
            _selfChange = true;
            s.Replace(0, s.Length(), newNumber);
            // When typing, and the cursor is within one character of the end, it is pushed one
            // step right. For example, typing "12345" gives cursor 5 and length 5; 5 - 5 < 2, so
            // the cursor becomes 6, and the clamp below brings it back to 5.
            if (!_deleting && newNumber.Length - cursorPosition < 2)
            {
                cursorPosition++;
            }

            // If the text grew by exactly two characters compared with its length before the edit
            // (for example 5 to 7), the cursor moves one more step.
            if (newNumber.Length - _lengthBeforeChange == 2)
            {
                cursorPosition++;
            }

            // Keeps the cursor within the new text, because SetSelection beyond the length would
            // be out of range.
            if (cursorPosition > newNumber.Length)
            {
                cursorPosition = newNumber.Length;
            }

            Selection.SetSelection((ISpannable)s, cursorPosition);
            _selfChange = false;
        }

        public void BeforeTextChanged(ICharSequence s, int start, int count, int after)
        {
            if (_selfChange)
            {
                return;
            }

            _lengthBeforeChange = s.Length();
        }

        public void OnTextChanged(ICharSequence s, int start, int before, int count)
        {
            if (_selfChange)
            {
                return;
            }

            _deleting = _lengthBeforeChange > s.Length();
        }

        #endregion ITextWatcher implementation

        #region Private methods

        private static string RemoveNonDigits(string s)
        {
            var pattern = @"[^\d]";
            var rgx = new Regex(pattern);
            return rgx.Replace(s, "");
        }

        #endregion Private methods

        #region C# Only Code
        /// <summary>
        /// Keeps only digit characters and cuts the result to its first 10. For example, "(555)
        /// 123-45678" becomes "55512345678" (11 digits) and then "5551234567". Shorter input is
        /// returned as all of its digits.
        /// </summary>
        public static string FormatNumber(string s)
        {
            s = RemoveNonDigits(s);
            return s.Length < 10 ? s : s.Substring(0, 10);
        }

        #endregion
    }

    public static class UIConstants
    {
        /// <summary>
        /// Alpha 100 of 255 gives a translucent white.
        /// </summary>
        public static Android.Graphics.Color ProgressBackgroundColor = Android.Graphics.Color.Argb(100, 255, 255, 255);
    }

    /// <summary>
    /// Plain holder for one tab's title, initial selection, the icons for both states and an
    /// accessibility description.
    /// </summary>
    public class TabInfo
    {
        public string Title { get; set; }
        public bool Selected { get; set; }
        public Android.Graphics.Drawables.Drawable SelectedStateIconDrawable { get; set; }
        public Android.Graphics.Drawables.Drawable UnselectedStateIconDrawable { get; set; }
        public string ContentDescription { get; set; }
        public TabInfo(string title, bool selected, Android.Graphics.Drawables.Drawable selectedStateIconDrawable, Android.Graphics.Drawables.Drawable unselectedStateIconDrawable, string contentDescription)
        {
            Title = title;
            Selected = selected;
            SelectedStateIconDrawable = selectedStateIconDrawable;
            UnselectedStateIconDrawable = unselectedStateIconDrawable;
            ContentDescription = contentDescription;
        }
    }
    /// <summary>
    /// Java.Lang.Object base lets instances be attached to Android views, for example as a view
    /// tag.
    /// </summary>
    public class TabViewHolder : Java.Lang.Object
    {
        public TextView TextView { get; set; }
        public ImageView ImageView { get; set; }
        public int SelectedStateIconDrawable { get; set; }
        public int UnselectedStateIconDrawable { get; set; }
    }

    public static class TabExtensions
    {
        /// <summary>
        /// Casting Activity to MainActivity throws if the fragment lives in any other activity. The
        /// check also assumes that the tab layout's position order matches the numeric values of
        /// Tab.
        /// </summary>
        public static bool IsSelected(this ITabFragment fragment)
        {
            MainActivity activity = (MainActivity)fragment.Activity;
            return (activity.TabLayout.SelectedTabPosition == (int)GetTabFromType(fragment.GetType()));
        }

        /// <summary>
        /// Any type not listed here, including null, falls back to Tab.Home.
        /// </summary>
        public static Tab GetTabFromType(System.Type type)
        {
            if (type == typeof(HomeTabFragment))
            {
                return Tab.Home;
            }
            else if (type == typeof(MyPoolTabFragment))
            {
                return Tab.MyPool;
            }
            else if (type == typeof(ShopTabFragment))
            {
                return Tab.Shop;
            }
            else if (type == typeof(Views.StoreLocator.StoreLocatorTabFragment))
            {
                return Tab.Locations;
            }
            else if (type == typeof(PerksTabFragment))
            {
                return Tab.Perks;
            }
            return Tab.Home;
        }

        /// <summary>
        /// Returns the first tab whose text matches the title ignoring case, or null when none
        /// matches.
        /// </summary>
        public static Google.Android.Material.Tabs.TabLayout.Tab GetTab(this Google.Android.Material.Tabs.TabLayout tabLayout, string title)
        {
            for (var i = 0; i < tabLayout.TabCount; i++)
            {
                var current = tabLayout.GetTabAt(i);
                if (current.Text.Equals(title, System.StringComparison.OrdinalIgnoreCase))
                {
                    return current;
                }
            }

            return null;
        }

        public static bool IsModal(this AndroidX.Fragment.App.Fragment fragment)
        {
            // A null fragment or a detached fragment (null Activity) gives false.
            return (fragment?.Activity) is ModalActivity;
        }
    }
}
