/*
 * Picker view model that tracks the selected row as an int and raises SelectedIndexChanged when
 * that index changes.
 */
using MvvmCross.Platforms.Ios.Binding.Views;
using System;
using UIKit;

namespace Ralmevik.iOS.ViewModels
{
    public class PickerViewModel : MvxPickerViewModel
    {
        int selectedIndex;

        public event EventHandler SelectedIndexChanged;
        public override void Selected(UIPickerView picker, nint row, nint component)
        {
            base.Selected(picker, row, component);
            // The row is narrowed from nint to int, and the setter below raises the event only
            // when the value differs.
            SelectedIndex = (int)row;
        }

        public int SelectedIndex
        {
            get => selectedIndex;
            set
            {
                // The index starts at 0, so picking row 0 as the first selection raises no event,
                // while picking row 2 does.
                if (selectedIndex != value)
                {
                    selectedIndex = value;
                    SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }
    }
}
