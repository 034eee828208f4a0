/*
 * A button that, when tapped, opens a picker dialog listing its string Items and reports the
 * chosen entry back through two properties. The click handler builds a new PickerDialogFragment
 * from a copy of Items and passes HandlePickerSelection as the callback. That callback sets
 * SelectedIndex, then SelectedItem, each raising its own change event, and then dismisses the
 * dialog. Items and TitleText are read only when the dialog opens, so they must be set before the
 * user taps.
 */
using Android.Content;
using Android.Util;
using Android.Widget;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Droid.Views;
using Ralmevik.Shared;
using MvvmCross;
using MvvmCross.ViewModels;
using Plugin.CurrentActivity;
using System;
using System.Linq;
using Xamarin.Essentials;

namespace Ralmevik.Droid.CustomViews
{
    public class DropdownPicker : Button
    {
        // VARIABLES
        PickerDialogFragment _pickerFragment;
        /// <summary>
        /// Set through Items with no change notification; edits made after a dialog opens do not
        /// reach it, because the dialog gets a list copied at open time.
        /// </summary>
        MvxObservableCollection<string> _items;
        string _selectedItem;
        int _selectedIndex;
        string _titleText;

        // PROPERTIES
        public MvxObservableCollection<string> Items
        {
            get => _items;
            set
            {
                _items = value;
            }
        }

        public event EventHandler SelectedItemChanged;
        public string SelectedItem
        {
            get => _selectedItem;
            set
            {
                _selectedItem = value;
                // Raised on every assignment, even when the value is unchanged.
                SelectedItemChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler SelectedIndexChanged;
        public int SelectedIndex
        {
            get => _selectedIndex;
            set
            {
                _selectedIndex = value;
                SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public string TitleText
        {
            get => _titleText;
            set { _titleText = value; }
        }

        // CONSTRUCTOR 
        protected DropdownPicker(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Initialize();
        }

        public DropdownPicker(Context context) : this(context, null)
        {
        }

        public DropdownPicker(Context context, IAttributeSet attrs) : this(context, attrs, Android.Resource.Attribute.ButtonStyle)
        {
        }

        public DropdownPicker(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize();
        }

        private void Initialize()
        {
            // Both constructor paths subscribe, including the one used when the runtime rebuilds
            // the wrapper from a Java handle.
            Click += OpenPicker;
        }

        #region Selection

        void HandlePickerSelection(int item)
        {
            SelectedIndex = item;
            // The index is set before the item, so a SelectedIndexChanged handler still sees the
            // previous SelectedItem.
            SelectedItem = Items[item];

            _pickerFragment.Dismiss();
        }

        void OpenPicker(object sender, EventArgs e)
        {
            _pickerFragment = PickerDialogFragment.Create(Items.ToList(), HandlePickerSelection, 0, TitleText);

            // Only an AppCompat activity context yields a fragment manager; any other context gets
            // the logged error and no dialog.
            var fragMan = (Context as AndroidX.AppCompat.App.AppCompatActivity)?.SupportFragmentManager;
            if (fragMan != null)
            {
                _pickerFragment.Show(fragMan, null);
            }
            else
            {
                Logger.Instance.Error(ExceptionTag.Fragmentation, new ApplicationException("Could not show picker, fragmentManager is null"), "OpenPicker");
            }
        }
        #endregion
    }
}
