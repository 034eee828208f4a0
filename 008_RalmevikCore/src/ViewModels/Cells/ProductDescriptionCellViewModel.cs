/*
 * Holds a product's description, with details and highlights hidden until the user expands them.
 * The constructor appends the supplementary text, when present, to the short description with two
 * HTML line breaks. It turns missing details or highlights into empty strings and starts
 * collapsed. The toggle command comes from the creator. HandleCellToggle flips the sections and
 * keeps the button text and Expanded in step.
 */
using MvvmCross.Commands;
using Ralmevik.Core.ViewModels;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class ProductDescriptionCellViewModel : BaseCellViewModel
    {
        private string _productDescription;
        public string ProductDescription
        {
            get => _productDescription;
            set => SetProperty(ref _productDescription, value);
        }

        private string _details;
        public string Details
        {
            get => _details;
            set => SetProperty(ref _details, value);
        }

        private string _highlights;
        public string Highlights
        {
            get => _highlights;
            set => SetProperty(ref _highlights, value);
        }

        private bool _showHighlights;
        public bool ShowHighlights
        {
            get => _showHighlights;
            set => SetProperty(ref _showHighlights, value);
        }

        private bool _showDetails;
        public bool ShowDetails
        {
            get => _showDetails;
            set => SetProperty(ref _showDetails, value);
        }

        private string _expandButtonText;
        public string ExpandButtonText
        {
            get => _expandButtonText;
            set => SetProperty(ref _expandButtonText, value);
        }

        public IMvxAsyncCommand ToggleExpansionCommand { get; private set; }

        public string DescriptionTitle => Strings.Description;
        public string DetailsTitle => Strings.Details;
        public string HighlightsTitle => Strings.Highlights;

        /// <summary>
        /// Derived, with no backing field, so changing ShowDetails or ShowHighlights does not
        /// notify for it; HandleCellToggle raises it by hand.
        /// </summary>
        public bool Expanded => ShowDetails || ShowHighlights;
        public bool CanExpand => !string.IsNullOrWhiteSpace(Details) || !string.IsNullOrWhiteSpace(Highlights);


        public ProductDescriptionCellViewModel(Product p, IMvxAsyncCommand toggleExpansionCommand)
        {
            if (!string.IsNullOrEmpty(p.CSupplementaryText))
            {
                ProductDescription = p.ShortDescription + "<br/><br/>" + p.CSupplementaryText;
            }
            else
            {
                ProductDescription = p.ShortDescription;
            }

            // Null becomes empty, so bound text never receives null.
            Details = p.LongDescription ?? string.Empty;
            Highlights = p.GetCHighlightsHtmlString() ?? string.Empty;

            ShowHighlights = false;
            ShowDetails = false;

            ExpandButtonText = Strings.ShowMore;

            ToggleExpansionCommand = toggleExpansionCommand;
        }

        public void HandleCellToggle()
        {
            // Each section flips only if it has non-whitespace content; an empty one stays hidden.
            // Example: Details "x" and Highlights "" give ShowDetails true and ShowHighlights
            // false on the first toggle, so Expanded is true. The second toggle hides both.
            ShowDetails = !string.IsNullOrWhiteSpace(Details) && !ShowDetails;
            ShowHighlights = !string.IsNullOrWhiteSpace(Highlights) && !ShowHighlights;

            // The text follows the new state: ShowLess while any section is open, ShowMore once
            // all are closed.
            ExpandButtonText = Expanded ?  Strings.ShowLess : Strings.ShowMore;
            RaisePropertyChanged(nameof(Expanded));
        }
    }
}
