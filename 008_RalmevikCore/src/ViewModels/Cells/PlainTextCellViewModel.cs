/*
 * Plain text row whose title, alignment and text colour are bindable. It starts left-aligned in
 * GreyishBrown, and subclasses can change the colour after the base constructor has run.
 */
using System.Drawing;

using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Constants;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class PlainTextCellViewModel : BaseCellViewModel
    {
        private string _title;
        private TextAlignment _alignment;
        /// <summary>
        /// The field initializer runs before any constructor body, so a subclass's assignment in
        /// its own constructor wins.
        /// </summary>
        private Color _textColor = Colors.GreyishBrown;

        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        public TextAlignment Alignment
        {
            get { return _alignment; }
            set { SetProperty(ref _alignment, value); }
        }

        public Color TextColor
        {
            get { return _textColor; }
            set { SetProperty(ref _textColor, value); }
        }

        public PlainTextCellViewModel(string title)
        {
            Title = title;
            Alignment = TextAlignment.Left;
        }
    }
}
