using System;
using System.Globalization;
using MvvmCross.Converters;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// Turns a card's selection into how the card looks: a number (border width 1 when selected
    /// and 0 when not, or the two numbers given) or a colour (a light highlight when selected and
    /// clear when not, the other way round when inverted).
    /// </summary>
    public class FormFactorConverter : MvxValueConverter<bool, object>
    {
        readonly bool _asColor;
        readonly bool _inverted;
        readonly nfloat _selectedValue = 1;
        readonly nfloat _unselectedValue = 0;

        public FormFactorConverter()
        {
        }

        public FormFactorConverter(bool asColor, bool inverted)
        {
            _asColor = asColor;
            _inverted = inverted;
        }

        public FormFactorConverter(float selectedValue, float unselectedValue, bool inverted)
        {
            _selectedValue = inverted ? unselectedValue : selectedValue;
            _unselectedValue = inverted ? selectedValue : unselectedValue;
        }

        protected override object Convert(bool isSelected, Type targetType, object parameter, CultureInfo culture)
        {
            if (_asColor)
                return isSelected != _inverted ? UIColor.FromRGB(232, 241, 251) : UIColor.Clear;
            return isSelected ? _selectedValue : _unselectedValue;
        }
    }
}
