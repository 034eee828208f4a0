using System;
using System.Threading.Tasks;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class RoundedTitleButtonCellViewModel : TitleButtonCellViewModel
    {
        private int _roundBottom;
        public int RoundBottom
        {
            get => _roundBottom;
            set => SetProperty(ref _roundBottom, value);
        }
        
        /// <summary>
        /// A separator shows by default unless the constructor is told otherwise.
        /// </summary>
        private bool _showSeperator;

        public bool ShowSeperator
        {
            get => _showSeperator;
            set => SetProperty(ref _showSeperator, value);
        }

        /// <summary>The row's tint and the button's text in the app's link blue, on a clear button.</summary>
        public System.Drawing.Color HeaderTextColor => Ralmevik.Core.Tools.Constants.Colors.PeacockBlue;
        public System.Drawing.Color ButtonColor => Ralmevik.Core.Tools.Constants.Colors.PeacockBlue;
        public System.Drawing.Color ButtonBackGroundColor => Ralmevik.Core.Tools.Constants.Colors.Clear;

        /// <summary>
        /// Read through the cell's inverse converter, so true shows the button: it holds while the
        /// row offers its button (has a button title).
        /// </summary>
        public bool ButtonHidden => !string.IsNullOrEmpty(ButtonTitle);

        public RoundedTitleButtonCellViewModel(string title, string buttonTitle, Func<Task> onButtonClicked, bool showSeperator = true)
            : base(title, buttonTitle, onButtonClicked)
        {
            Title = title;
            ButtonTitle = buttonTitle;
            // The base constructor already set these; reassigning keeps the same values.
            _onButtonClicked = onButtonClicked;
            _showSeperator = showSeperator;
        }
        
        /// <summary>
        /// A rounded last row hides its separator, since nothing follows it.
        /// </summary>
        public void SetHasRoundBottom()
        {
            RoundBottom = 10;
            ShowSeperator = false; 
        }   
    }
}
