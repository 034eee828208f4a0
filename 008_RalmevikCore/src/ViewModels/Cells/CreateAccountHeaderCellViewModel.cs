/*
 * Holds the title, subtitle and required-fields note for a create-account header. The constructor
 * sets nothing, so the owner assigns each text after building the cell, and each assignment
 * notifies bound views.
 */
using Ralmevik.Core.Tools.Constants;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class CreateAccountHeaderCellViewModel : BaseCellViewModel
    {
        string _title;
        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        string _subTitle;
        public string SubTitle
        {
            get => _subTitle;
            set => SetProperty(ref _subTitle, value);
        }

        string _fieldsAreRequired;
        public string FieldsAreRequired
        {
            get => _fieldsAreRequired;
            set => SetProperty(ref _fieldsAreRequired, value);
        }

        public CreateAccountHeaderCellViewModel()
        { 
        }
    }
}
