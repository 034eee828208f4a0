/*
 * Holds a title, a subtitle and a button text for a left-aligned row, with a command supplied by
 * the caller. It also has flags the view can use to hide the title or the subtitle.
 */
using Ralmevik.Core.Tools.Constants;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class LeftAlignTitleSubtitleButtonCellViewModel : BaseCellViewModel
    {
        private string _title;
        private string _subtitle;
        private bool _showTitle;
        private bool _showSubtitle;
        private string _buttonTitle;
        
        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public string Subtitle
        {
            get => _subtitle;
            set => SetProperty(ref _subtitle, value);
        }

        public bool ShowTitle
        {
            get => _showTitle;
            set => SetProperty(ref _showTitle, value);
        }

        public bool ShowSubtitle
        {
            get => _showSubtitle;
            set => SetProperty(ref _showSubtitle, value);
        }
        
        public string ButtonTitle
        {
            get => _buttonTitle;
            set => SetProperty(ref _buttonTitle, value);
        }
        
        public IMvxAsyncCommand ButtonCommand { get; }

        public LeftAlignTitleSubtitleButtonCellViewModel(string title, string subtitle, string buttonTitle, IMvxAsyncCommand command)
        {
            // A null or empty title sets ShowTitle to false and leaves Title unset; a non-empty
            // title is stored, and the flag keeps its default value.
            if (string.IsNullOrEmpty(title)) ShowTitle = false;
            else Title = title;

            // The subtitle follows the same rule with ShowSubtitle.
            if (string.IsNullOrEmpty(subtitle)) ShowSubtitle = false;
            else Subtitle = subtitle;
            
            ButtonTitle = buttonTitle;
            ButtonCommand = command;
        }
    }
}
