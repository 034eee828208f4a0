/*
 * Header row for a pool profile, holding its text, an image source and an optional default-pool
 * text.
 */
using Ralmevik.Core.Tools;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class PoolProfileHeaderCellViewModel : BaseCellViewModel
    {
        private string _headerText;
        private string _defaultPoolText;
        private string _headerImageViewSource;


        public string HeaderText
        {
            get { return _headerText; }
            set { SetProperty(ref _headerText, value); }
        }

        public string DefaultPoolText
        {
            get { return _defaultPoolText; }
            set { SetProperty(ref _defaultPoolText, value); }
        }

        public string HeaderImageViewSource
        {
            get { return _headerImageViewSource; }
            set { SetProperty(ref _headerImageViewSource, value); }
        }

        public PoolProfileHeaderCellViewModel(string headerText, string headerImageViewSource, bool showDefaultHeader = false)
        {
            // DefaultPoolText is empty unless showDefaultHeader is true, and showDefaultHeader is
            // false when the argument is left out.
            DefaultPoolText = showDefaultHeader ? Strings.Default_Pool : string.Empty;
            HeaderText = headerText;
            // Header text and image source are stored exactly as passed.
            HeaderImageViewSource = headerImageViewSource;
        }
    }
}
