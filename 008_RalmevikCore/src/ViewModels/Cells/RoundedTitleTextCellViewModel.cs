/*
 * Title-and-text cell that is rounded at the bottom from construction.
 */
using System.Drawing;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class RoundedTitleTextCellViewModel : TitleTextCellViewModel
    {
        public int RoundBottom
        {
            get => _roundBottom;
            set => SetProperty(ref _roundBottom, value);
        }

        /// <summary>
        /// Starts at 10, the radius the other cells only get from SetHasRoundBottom.
        /// </summary>
        private int _roundBottom = 10;
        public RoundedTitleTextCellViewModel(string title, Color titleColor, string text, Color textColor) : base(title, titleColor, text, textColor)
        {
        }
    }
}
