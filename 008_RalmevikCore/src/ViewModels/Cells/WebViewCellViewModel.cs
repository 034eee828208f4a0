/*
 * Cell that carries an HTML string in ProductDescription, along with the navigation service and
 * the aggregated services. The two constructors differ in the extra context they keep: one takes a
 * flag for whether the cell was created from the home screen, the other a callback that takes a
 * Category. ShopService is read through the stored aggregated services on each access.
 */
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Core.Tools;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class WebViewCellViewModel : BaseCellViewModel
    {
        private string _productDescription;

        private Dictionary<string, string> _extractedParameters;

        private readonly IMvxNavigationService? _navigationService;
        private IAggregatedServices _aggregatedServices;

        private IMvxAsyncCommand _cardClickCommand;
        public IMvxAsyncCommand CardClickCommand
        {
            get;
        }

        private bool _isCalledFromHome;

        public string ProductDescription { get => _productDescription; set => SetProperty(ref _productDescription, value); }
        private Func<Category, Task> _onContentAssertSelected;
        /// <summary>
        /// Evaluated on every read rather than cached; it throws NullReferenceException if
        /// aggregatedServices was passed as null.
        /// </summary>
        protected IShopService ShopService { get => _aggregatedServices.ShopService; }

        public WebViewCellViewModel(IMvxNavigationService navigationService, IAggregatedServices aggregatedServices, string HtmlString, bool isCalledFromHome)
        {
            // This overload leaves the category callback null.
            _isCalledFromHome = isCalledFromHome;
            _navigationService = navigationService;
            _aggregatedServices = aggregatedServices;
            // Each instance starts with its own empty parameter dictionary.
            _extractedParameters = new Dictionary<string, string>();
            ProductDescription = HtmlString;
        }

        /// <summary>
        /// This overload stores the category callback and assigns HtmlString to
        /// ProductDescription.
        /// </summary>
        public WebViewCellViewModel(IMvxNavigationService navigationService, IAggregatedServices aggregatedServices, string HtmlString, Func<Category, Task> onContentAssertSelected)
        {
            // The home flag is not set here, so it stays false for cells built with a callback.
            _onContentAssertSelected = onContentAssertSelected;
            _navigationService = navigationService;
            _aggregatedServices = aggregatedServices;
            _extractedParameters = new Dictionary<string, string>();
            ProductDescription = HtmlString;
        }
    }
}
