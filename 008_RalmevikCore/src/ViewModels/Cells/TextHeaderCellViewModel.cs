/*
 * Section header cell holding its text along with color, alignment, style and size. Given only a
 * header text, it gets size 18, white, left-aligned, regular text.
 */
using System.Drawing;
using Ralmevik.Core.Tools.Enums;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class TextHeaderCellViewModel : BaseCellViewModel
    {
        /// <summary>
        /// This is private, so RoundedTextHeaderCellViewModel declares its own value of 17. As a
        /// default parameter value, this constant is compiled into each call site that omits
        /// textSize.
        /// </summary>
        private const int DefaultTextSize = 18;
        
        private string _headerText;
        public string HeaderText
        {
            get => _headerText;
            set => SetProperty(ref _headerText, value);
        }
        
        private Color _textColor;
        public Color TextColor
        {
            get => _textColor;
            set => SetProperty(ref _textColor, value);
        }
        
        private TextAlignment _textAlignment;
        public TextAlignment TextAlignment
        {
            get => _textAlignment;
            set => SetProperty(ref _textAlignment, value);
        }
        
        private TextStyleEnum _textStyleEnum;
        public TextStyleEnum TextStyleEnum
        {
            get => _textStyleEnum;
            set => SetProperty(ref _textStyleEnum, value);
        }
        
        private int _textSize;
        public int TextSize
        {
            get => _textSize;
            set => SetProperty(ref _textSize, value);
        }

        public TextHeaderCellViewModel(string headerText, int textSize = DefaultTextSize, Color? color = null, TextAlignment textAlignment = TextAlignment.Left, TextStyleEnum textStyleEnum = TextStyleEnum.Regular)
        {
            HeaderText = headerText;
            // A null color means white; any color that is given is used as is.
            TextColor = color ?? Color.White;
            TextAlignment = textAlignment;
            TextStyleEnum = textStyleEnum;
            
            TextSize = textSize;
        }
    }
}
