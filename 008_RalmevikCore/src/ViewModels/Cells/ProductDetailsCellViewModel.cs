/*
 * Product-details cell built on ProductDescriptionCellViewModel. It passes the product and an
 * expansion-toggle command to the base class. On top of that it adds expansion state, two flags
 * that choose between a text view and a web view, and a section name.
 */
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Services;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;

// Cell containing all the product details

namespace Ralmevik.Core.ViewModels.Cells
{
    public class ProductDetailsCellViewModel : ProductDescriptionCellViewModel
    {
        private IMvxAsyncCommand _toggleExpansionCommand;

        /// <summary>
        /// The toggle command goes to the base constructor. ToggleExpansionCommand here has a
        /// private setter, so only this class can assign it.
        /// </summary>
        public ProductDetailsCellViewModel(Product p, IMvxAsyncCommand toggleExpansionCommand)
            : base(p, toggleExpansionCommand)
        {
        }

        private bool _expanded;
        public bool Expanded { private get; set; }

        public IMvxAsyncCommand ToggleExpansionCommand { get; private set; }

        private bool _showTextView;
        public bool ShowTextView { private get; set; }

        private bool _showWebView;
        public bool ShowWebView { private get; set; }

        private string _whichSection;
        public string WhichSection { private get; set; }

        public void HandleCellToggle()
        {
            
        }
    }
}
