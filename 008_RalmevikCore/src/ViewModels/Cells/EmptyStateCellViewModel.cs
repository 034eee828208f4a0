/*
 * Drives an empty-state cell with a title, subtitle and background image, plus up to two buttons
 * whose texts and commands the owner supplies. The three constructors chain, each adding to the
 * previous one. The first sets the texts, the image and a white background, the second also shows
 * the primary button, and the third also shows the secondary one. Buttons stay hidden unless a
 * constructor that takes them is used or the visibility flags are set later.
 */
using System.Drawing;
using Ralmevik.Core.Tools.Constants;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class EmptyStateCellViewModel : BaseCellViewModel
    {
        /// <summary>
        /// Both commands stay null unless they are passed to a constructor or assigned later.
        /// </summary>
        public IMvxAsyncCommand ActionButtonCommand { get; set; }
        public IMvxAsyncCommand SecondaryButtonCommand { get; set; }

        /// <summary>
        /// These default colours apply unless the owner assigns others after construction.
        /// </summary>
        private Color  _titleLabelColor = Colors.PeacockBlue;
        public Color TitleLabelColor
        {
            get => _titleLabelColor;
            set => SetProperty(ref _titleLabelColor, value);
        }

        private Color _subTextLabelColor = Colors.Black;
        public Color SubTextLabelColor
        {
            get => _subTextLabelColor;
            set => SetProperty(ref _subTextLabelColor, value);
        }

        private string _titleLabelText;
        public string TitleLabelText
        {
            get => _titleLabelText;
            set => SetProperty(ref _titleLabelText, value);
        }

        private string _subTextLabelText;
        public string SubTextLabelText
        {
            get => _subTextLabelText;
            set => SetProperty(ref _subTextLabelText, value);
        }

        private string _backgroundImageViewSource;
        public string BackgroundImageViewSource
        {
            get => _backgroundImageViewSource;
            set => SetProperty(ref _backgroundImageViewSource, value);
        }

        private string _actionButtonText;
        public string ActionButtonText
        {
            get => _actionButtonText;
            set => SetProperty(ref _actionButtonText, value);
        }

        private bool _isActionButtonVisible;

        public bool IsActionButtonVisible
        {
            get => _isActionButtonVisible;
            set => SetProperty(ref _isActionButtonVisible, value);
        }

        private bool _isSecondaryButtonVisible;

        public bool IsSecondaryButtonVisible
        {
            get => _isSecondaryButtonVisible;
            set => SetProperty(ref _isSecondaryButtonVisible, value);
        }

        private string _secondaryButtonText;
        public string SecondaryButtonText
        {
            get => _secondaryButtonText;
            set => SetProperty(ref _secondaryButtonText, value);
        }

        public EmptyStateCellViewModel(string title, string subtitle, string imageSource)
        {
            TitleLabelText = title;
            SubTextLabelText = subtitle;
            BackgroundImageViewSource = imageSource;
            // BackgroundColor comes from the base cell. Every empty state built through these
            // constructors starts white.
            BackgroundColor = Colors.White;
        }

        public EmptyStateCellViewModel(string title, string subtitle, string actionButtonText, string imageSource, IMvxAsyncCommand actionButtonCommand)
            : this(title, subtitle, imageSource)
        {
            IsActionButtonVisible = true;
            ActionButtonText = actionButtonText;
            ActionButtonCommand = actionButtonCommand;
        }

        /// <summary>
        /// Runs the five-argument constructor first, which already sets up the primary button, and
        /// then adds the secondary button's text, command and visibility.
        /// </summary>
        public EmptyStateCellViewModel(string title, string subtitle, string actionButtonText, string imageSource, IMvxAsyncCommand actionButtonCommand, string secondaryButtonText, IMvxAsyncCommand secondaryButtonCommand)
            : this(title, subtitle, actionButtonText, imageSource, actionButtonCommand)
        {
            IsActionButtonVisible = true;
            IsSecondaryButtonVisible = true;
            ActionButtonText = actionButtonText;
            ActionButtonCommand = actionButtonCommand;
            SecondaryButtonText = secondaryButtonText;
            SecondaryButtonCommand = secondaryButtonCommand;
        }
    }
}
