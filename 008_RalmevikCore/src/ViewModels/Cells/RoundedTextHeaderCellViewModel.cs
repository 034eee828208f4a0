/*
 * Header cell with semibold text at size 17, a clear background and a bottom corner radius that
 * starts at 0 and becomes 10 when SetHasRoundBottom is called.
 */
using System.Drawing;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Enums;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class RoundedTextHeaderCellViewModel : TextHeaderCellViewModel
    {
        protected const int DefaultTextSize = 17;
        
        private int _roundBottom;
        public int RoundBottom
        {
            get => _roundBottom;
            set => SetProperty(ref _roundBottom, value);
        }
        
        public RoundedTextHeaderCellViewModel(string headerText, Color? color = null) : base(headerText, DefaultTextSize, color, TextAlignment.Left)
        {
            HeaderText = headerText;
            TextAlignment = TextAlignment.Left;
            TextStyleEnum = TextStyleEnum.Semibold;
            TextSize = DefaultTextSize;
            // With no color given, this falls back to Colors.RoundedHeaderText, replacing the
            // white the base constructor set a moment earlier.
            TextColor = color != null ? color.Value : Colors.RoundedHeaderText;
            BackgroundColor = Colors.Clear;
            RoundBottom = 0;
        }
        
        public void SetHasRoundBottom() => RoundBottom = 10;
    }
}
