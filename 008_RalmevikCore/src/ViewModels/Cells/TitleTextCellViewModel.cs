/*
 * Plain-text cell extended with a second text, separate colors for the title and the text, a tap
 * command, and a bottom radius that is 0 until SetHasRoundBottom sets it to 10.
 */
using System.Drawing;
using Ralmevik.Core.Tools.Constants;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class TitleTextCellViewModel : PlainTextCellViewModel
    {
        private string _text;
        public string Text
        {
            get => _text;
            set => SetProperty(ref _text, value);
        }
        
        private Color _titleColor;
        public Color TitleColor
        {
            get => _titleColor;
            set => SetProperty(ref _titleColor, value);
        }
        
        private int _roundBottom;

        /// <summary>Run when the row is tapped.</summary>
        public MvvmCross.Commands.IMvxCommand OnClick { get; set; }

        public int RoundBottom
        {
            get => _roundBottom;
            set => SetProperty(ref _roundBottom, value);
        }

        /// <summary>
        /// The two-argument form uses Colors.Azure for the title and Colors.GreyishBrown for the
        /// text.
        /// </summary>
        public TitleTextCellViewModel(string title, string text) : this(title, Colors.Azure, text, Colors.GreyishBrown)
        {
            
        }
        
        /// <summary>
        /// The title goes to the base class; only the text and both colors are set here.
        /// </summary>
        public TitleTextCellViewModel(string title, Color titleColor, string text, Color textColor) : base(title)
        {
            Text = text;
            TextColor = textColor;
            TitleColor = titleColor;
        }
        
        public void SetHasRoundBottom() => RoundBottom = 10;
    }
}
