/*
 * One entry of a quantity picker; a selected entry shows white text on azure, others dark blue
 * text on white.
 */
using System.Drawing;
using Ralmevik.Core.Tools.Constants;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class QuantityOptionCellViewModel : BaseCellViewModel
    {
        /// <summary>
        /// The number this option stands for, read back when it is picked.
        /// </summary>
        public readonly int Quantity;

        private Color _textColor;
        public Color TextColor { get => _textColor; set => SetProperty(ref _textColor, value); }

        private string _title;
        public string Title { get => _title; set => SetProperty(ref _title, value); }

        public QuantityOptionCellViewModel(int quantity, bool selected)
        {
            Quantity = quantity;
            Title = quantity.ToString();
            TextColor = selected ? Colors.White : Colors.DarkBlue;
            // BackgroundColor comes from the base cell class.
            BackgroundColor = selected ? Colors.Azure : Colors.White;
        }
    }
}
