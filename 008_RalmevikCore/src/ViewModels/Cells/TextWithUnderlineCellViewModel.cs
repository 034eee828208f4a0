/*
 * Backs a tappable underlined text row whose command, margins, rounded bottom corner and
 * background colour are set by the caller. The constructors cover a row with no label, a full
 * layout, and a title with a command. LabelText, Placeholder, TapCommand and HorizontalPadding
 * read and write the same title, command and margin as the original properties, so setting either
 * name changes both.
 */
using System;
using System.Drawing;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class TextWithUnderlineCellViewModel : BaseCellViewModel
    {
        private readonly Func<TextWithUnderlineCellViewModel, System.Threading.Tasks.Task> _addAptCallback;
        private IMvxAsyncCommand _addAptCommand;

        public IMvxAsyncCommand AddAptCommand
        {
            get => _addAptCommand;
            set => SetProperty(ref _addAptCommand, value);
        }

        private string _underlineTitle;
        private int _needMargin;
        private int _roundBottom;
        private int _TextLeftMargin;
        private Color _viewBackgroundColor;


        /// <summary>
        /// Used for no label
        /// </summary>
        public TextWithUnderlineCellViewModel(IMvxAsyncCommand AddAptCallback)
        {
            UnderlineTitle = "";
            AddAptCommand = AddAptCallback;
        }

        /// <summary>
        /// leftMargin is written to the backing field, so no change notification is raised. With
        /// viewColor null the background stays at the default Color value, Color.Empty.
        /// </summary>
        public TextWithUnderlineCellViewModel(string title, int margin, IMvxAsyncCommand AddAptCallback, int leftMargin = 0, Color? viewColor = null)
        {
            this.UnderlineTitle = title;
            this.NeedMargin = margin;
            this.AddAptCommand = AddAptCallback;
            this._TextLeftMargin = leftMargin;
            if (viewColor != null)
            {
                this._viewBackgroundColor = viewColor.Value;
            }
        }

        public string UnderlineTitle
        {
            get => _underlineTitle;
            set => SetProperty(ref _underlineTitle, value);
        }

        public int NeedMargin
        {
            get => _needMargin;
            set => SetProperty(ref _needMargin, value);
        }

        public int RoundBottom
        {
            get => _roundBottom;
            set => SetProperty(ref _roundBottom, value);
        }

        public int TextLeftMargin
        {
            get => _TextLeftMargin;
            set => SetProperty(ref _TextLeftMargin, value);
        }

        public Color ViewBackgroundColor
        {
            get => _viewBackgroundColor;
            set => SetProperty(ref _viewBackgroundColor, value);
        }

        /// <summary>
        /// Uses a radius of 10; removeRoundBottom sets it back to 0.
        /// </summary>
        public void SetHasRoundBottom()
        {
            this.SetHasRoundBottom(10);
        }

        public void removeRoundBottom()
        {
            RoundBottom = 0;
        }

        public void SetHasRoundBottom(int radius)
        {
            RoundBottom = radius;
        }

        // The names the checkout dialogs fill the row by.
        public TextWithUnderlineCellViewModel() : this((IMvxAsyncCommand)null) { }
        public string LabelText { get => UnderlineTitle; set => UnderlineTitle = value; }
        public IMvxAsyncCommand TapCommand { get => AddAptCommand; set => AddAptCommand = value; }
        public int HorizontalPadding { get => NeedMargin; set => NeedMargin = value; }
        /// <summary>
        /// Starts true, so rows stay visible unless a caller hides them.
        /// </summary>
        private bool _isVisible = true;
        public bool IsVisible { get => _isVisible; set => SetProperty(ref _isVisible, value); }

        /// <summary>
        /// Same as the full constructor with margin 0, left margin 0 and no background colour.
        /// </summary>
        public TextWithUnderlineCellViewModel(string title, IMvxAsyncCommand associatedCommand) : this(title, 0, associatedCommand) { }
        public string Placeholder { get => UnderlineTitle; set => UnderlineTitle = value; }
    }
}
