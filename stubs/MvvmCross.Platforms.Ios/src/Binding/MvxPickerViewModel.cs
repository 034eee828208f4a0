// Stand-in for MvvmCross.Platforms.Ios.Binding.Views.MvxPickerViewModel, written from the iOS
// app's callers (PickerViewModel overrides Selected and calls the base).
using System;
using UIKit;

namespace MvvmCross.Platforms.Ios.Binding.Views
{
    /// <summary>A picker model whose row choice the subclass hears through Selected.</summary>
    public class MvxPickerViewModel : UIPickerViewModel
    {
        public override void Selected(UIPickerView pickerView, nint row, nint component)
        {
            base.Selected(pickerView, row, component);
        }
    }
}
