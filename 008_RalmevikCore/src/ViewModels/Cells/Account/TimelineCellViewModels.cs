namespace Ralmevik.Core.ViewModels.Cells.Account
{
    /// <summary>
    /// Heading row of a timeline list (the subscription management screen).
    /// </summary>
    public class TimelineTitleCellViewModel : BaseCellViewModel
    {
        private string _title;
        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        public TimelineTitleCellViewModel(string title)
        {
            Title = title;
        }
    }

    /// <summary>
    /// One entry of a timeline list: what happened and when.
    /// </summary>
    public class TimelineCellViewModel : BaseCellViewModel
    {
        private string _title;
        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        private string _date;
        public string Date
        {
            get { return _date; }
            set { SetProperty(ref _date, value); }
        }

        public TimelineCellViewModel(string title, string date)
        {
            Title = title;
            Date = date;
        }
    }
}
