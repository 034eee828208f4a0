/*
 * Holds the title and subtitle of the reminders list header; both come from the constructor
 * arguments and still raise change notifications if they are set again later.
 */
namespace Ralmevik.Core.ViewModels.Cells
{
    public class RemindersHeaderCellViewModel : BaseCellViewModel
    {
        #region Properties
        private string _title;
        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        private string _subtitle;
        public string Subtitle
        {
            get { return _subtitle; }
            set { SetProperty(ref _subtitle, value); }
        }

        #endregion

        #region Constructor


        public RemindersHeaderCellViewModel(string title, string subtitle)
        {
            Title = title;
            Subtitle = subtitle;
        }
        #endregion

    }
}
