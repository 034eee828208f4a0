/*
 * Backs one choosable value of a product variation as a bindable cell. Its title and orderability
 * come from the VariationAttributeValue it wraps. Its outline, text and background colours are
 * fixed once in the constructor, from whether the value was selected and whether it can be
 * ordered.
 */
using System.Drawing;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class VariationOptionCellViewModel : BaseCellViewModel
    {
        private bool _orderable;
        public bool Orderable
        {
            get => _orderable;
            set => SetProperty(ref _orderable, value);
        }

        private string _title;
        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        /// <summary>
        /// Keeps the source value the cell was built from; being readonly, it cannot be replaced
        /// after construction.
        /// </summary>
        public readonly VariationAttributeValue VariationAttribute;

        private bool _selected;
        public bool Selected
        {
            get => _selected;
            set => SetProperty(ref _selected, value);
        }

        private Color _labelTextOutlineColor;
        public Color LabelTextOutlineColor
        {
            get => _labelTextOutlineColor;
            set => SetProperty(ref _labelTextOutlineColor, value);
        }

        private Color _textColor;
        public Color TextColor
        {
            get => _textColor;
            set => SetProperty(ref _textColor, value);
        }

        public VariationOptionCellViewModel(VariationAttributeValue attribute, bool selected)
        {
            VariationAttribute = attribute;
            Title = attribute.Name;
            Orderable = attribute.Orderable;
            Selected = selected;
            // Colours are assigned only here, so setting Selected or Orderable later does not
            // recolour the cell.
            LabelTextOutlineColor = selected ? Colors.PeacockBlue : Colors.LightGrayBorderColor;

            if (selected)
            {
                // A selected value is peacock blue whether or not it is orderable.
                TextColor = Colors.PeacockBlue;
            }
            else
            {
                // Unselected: an orderable value gets dark blue text, an unorderable one the light
                // grey border colour, the same as its outline.
                TextColor = Orderable ? Colors.DarkBlue : Colors.LightGrayBorderColor;
            }
            // The background follows selection: selected cells get the light grey fill, unselected
            // ones white.
            BackgroundColor = selected ? Colors.LightGrayBorderColor : Colors.White;
        }
    }
}
