/*
 * Wraps one place prediction for a suggestion list. It keeps the whole prediction alongside its
 * description, which is copied once into bindable text at construction.
 */
using Ralmevik.DTO.Google;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class LocationSuggestionCellViewModel : BaseCellViewModel
    {
        private string _descriptionText;
        public Prediction Prediction { get; set; }
        
        public string DescriptionText
        {
            get => _descriptionText;
            set => SetProperty(ref _descriptionText, value);
        }

        public LocationSuggestionCellViewModel(Prediction prediction)
        {
            Prediction = prediction;
            DescriptionText = prediction.Description;
        }
    }
}
