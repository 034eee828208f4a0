/*
 * A text header that reassigns its text, alignment, style, size, color and background after the
 * base constructor runs. So the Semibold style and the color fallback set here are what the header
 * ends up with.
 */
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Enums;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class MarginedTextHeaderCellViewModel : TextHeaderCellViewModel
    {
        protected const int DefaultTextSize = 17;


        private int _roundBottom;
        public int RoundBottom
        {
            get => _roundBottom;
            set => SetProperty(ref _roundBottom, value);
        }

        public MarginedTextHeaderCellViewModel(string headerText, System.Drawing.Color? color = null) :
            base(headerText, DefaultTextSize, color, textAlignment: Tools.Enums.TextAlignment.Left, textStyleEnum: TextStyleEnum.Regular)
        {
            HeaderText = headerText;
            TextAlignment = Tools.Enums.TextAlignment.Left;
            TextStyleEnum = TextStyleEnum.Semibold;
            TextSize = DefaultTextSize;
            // Without a color argument, the header uses the rounded header text color.
            TextColor = color ?? Colors.RoundedHeaderText;
            BackgroundColor = Colors.Clear;
            RoundBottom = 0;
        }

        /// <summary>
        /// Sets the bottom rounding to 10 in place of the constructor's 0.
        /// </summary>
        public void SetHasRoundBottom()
        {
            RoundBottom = 10;
        }
    }
}
