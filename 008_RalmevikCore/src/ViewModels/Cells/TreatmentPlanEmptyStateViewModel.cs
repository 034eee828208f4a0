/*
 * An empty-state cell for treatment plans that adds a description under the action button.
 * Everything else is passed to the base empty-state cell.
 */
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class TreatmentPlanEmptyStateViewModel : EmptyStateCellViewModel
    {
        private string _buttonDescription;

        public string ButtonDescription
        {
            set => SetProperty(ref _buttonDescription, value);
            get => _buttonDescription;
        }

        /// <summary>
        /// Note the order: buttonText comes before imageSource in the base call, the reverse of
        /// this constructor's parameters.
        /// </summary>
        public TreatmentPlanEmptyStateViewModel(string title, string subtitle, string imageSource, string buttonText, string buttonDescription, IMvxAsyncCommand actionButtonCommand) : base(title, subtitle, buttonText, imageSource, actionButtonCommand)
        {
            ButtonDescription = buttonDescription;
        }
    }
}
