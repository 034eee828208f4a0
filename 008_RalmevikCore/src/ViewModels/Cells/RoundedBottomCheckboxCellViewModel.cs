/*
 * A checkbox cell that also carries a text style and size pair and a separate text size. It is
 * built with the short base constructor, so the image names are not set. The bool constructor
 * fills the billing-address label, passes a null callback, and then writes Selected, which runs
 * SetSelected.
 */
using System;
using System.Threading.Tasks;
using Ralmevik.Core.Tools.Enums;
using System.Runtime.CompilerServices;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class RoundedBottomCheckboxCellViewModel : CheckboxCellViewModel
    {
        private Tuple<TextStyleEnum, int> _textStyleEnumWithSize;
        private int _textSize;

        public RoundedBottomCheckboxCellViewModel(string labelText, Func<Task> itemSelectionChanged)
            : base(labelText, itemSelectionChanged)
        {
        }

        /// <summary>
        /// Pairs the style enum with a size and raises a notification when replaced.
        /// </summary>
        public Tuple<TextStyleEnum, int> TextStyleEnumWithSize { get => _textStyleEnumWithSize; [MethodImpl(MethodImplOptions.NoInlining)]set { SetProperty(ref _textStyleEnumWithSize, value); } }
        public int TextSize { get => _textSize; [MethodImpl(MethodImplOptions.NoInlining)]set { SetProperty(ref _textSize, value); } }


        /// <summary>The billing-address box of the shipping form, ticked or not.</summary>
        public RoundedBottomCheckboxCellViewModel(bool isChecked) : this(Ralmevik.Core.Tools.Strings.Set_as_Billing_Address, null)
        {
            // Assigning Selected here runs the base SetSelected, so the alpha reflects isChecked
            // right away.
            Selected = isChecked;
        }
    }
}
