/*
 * Copies one review from the Yotpo DTO onto the title, score, byline subtitle and body text of a
 * review row. All values are set once in the constructor.
 */
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.DTO.Yotpo;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class ReviewCellViewModel : BaseCellViewModel
    {
        #region Properties
        private string _title;
        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        private int _score;
        public int Score
        {
            get { return _score; }
            set { SetProperty(ref _score, value); }
        }


        private string _subtitle;
        public string Subtitle
        {
            get { return _subtitle; }
            set { SetProperty(ref _subtitle, value); }
        }

        private string _content;
        public string Content
        {
            get { return _content; }
            set { SetProperty(ref _content, value); }
        }

        #endregion

        #region Constructor

        public ReviewCellViewModel(Review review)
        {
            Title = review.Title;
            Score = review.Score;
            // Joins the localized By string, a space, the reviewer's display name, a dash and the
            // creation date as MM/dd/yyyy, where the slashes follow the current culture's date
            // separator.
            Subtitle = Strings.By + " " + review.User.DisplayName + " - " + review.CreatedAt.ToString("MM/dd/yyyy");
            Content = review.Content;
        }
        #endregion
    }
}
