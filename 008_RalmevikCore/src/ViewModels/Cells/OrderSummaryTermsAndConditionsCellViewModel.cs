/*
 * Holds a fixed title and terms text for a row of the order summary, plus a RoundBottom value that
 * stays 0 until SetHasRoundBottom sets it to 10.
 */
using Ralmevik.Core.Tools;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class OrderSummaryTermsAndConditionsCellViewModel : BaseCellViewModel
    {
        private string _title;
        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        private string _description;
        public string Description
        {
            get { return _description; }
            set { SetProperty(ref _description, value); }
        }

        private int _roundBottom;
        public int RoundBottom
        {
            get { return _roundBottom; }
            set { SetProperty(ref _roundBottom, value); }
        }

        public OrderSummaryTermsAndConditionsCellViewModel()
        {
            Description = Strings.TermsAndConditionsHTML;
            Title = Strings.AlmostThere;
        }

        /// <summary>
        /// Only ever sets the value; nothing here resets it to 0.
        /// </summary>
        public void SetHasRoundBottom() => RoundBottom = 10;

    }
}
