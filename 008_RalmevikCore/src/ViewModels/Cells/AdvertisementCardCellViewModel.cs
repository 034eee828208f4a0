/*
 * Backs a tappable advertising card whose title, texts, image address and visibility flags are
 * filled in by whoever creates it. A tap records a view event through the shop service using the
 * title, then opens the web view page on the address held in Details. The shop service is looked
 * up from the aggregated services on each use rather than kept.
 */
using System;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.ViewModels.Dialog;
using MvvmCross.Commands;
using MvvmCross.Navigation;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class AdvertisementCardCellViewModel : BaseCellViewModel
    {
        private string _productDescription;
        private string _details;
        private string _titleLabel;
        private string _descriptiveLabel;
        private string _ImageUrl;
        private bool _cardVisibliltyVisibility;
        private bool _WebViewVisiblilty;
        private readonly IMvxNavigationService _navigationService;
        private IAggregatedServices _aggregatedServices;
        private IMvxAsyncCommand _cardClickCommand;
        private string _assertID;

        public string ProductDescription { get => _productDescription; set => RaiseAndSetIfChanged(ref _productDescription, value); }
        public string Details { get => _details; set => RaiseAndSetIfChanged(ref _details, value); }
        public string TitleLabel { get => _titleLabel; set => RaiseAndSetIfChanged(ref _titleLabel, value); }
        public string DescriptiveLabel { get => _descriptiveLabel; set => RaiseAndSetIfChanged(ref _descriptiveLabel, value); }
        public string ImageUrl { get => _ImageUrl; set => RaiseAndSetIfChanged(ref _ImageUrl, value); }
        public bool CardVisiblilty { get => _cardVisibliltyVisibility; set => RaiseAndSetIfChanged(ref _cardVisibliltyVisibility, value); }
        public bool WebViewVisiblilty { get => _WebViewVisiblilty; set => RaiseAndSetIfChanged(ref _WebViewVisiblilty, value); }
        /// <summary>
        /// Resolved on every read, so each tap asks the aggregated services again.
        /// </summary>
        protected IShopService ShopService => _aggregatedServices.Resolve<IShopService>();

        public IMvxAsyncCommand CardClickCommand
        {
            get
            {
                if (_cardClickCommand == null)
                {
                    _cardClickCommand = new MvxAsyncCommand(async () =>
                    {
                        // Reads the fields directly, so it sends the current TitleLabel; the
                        // position argument is fixed.
                        ShopService.AddViewPerksEvent(id: _assertID, name: _titleLabel, creative: null, position: "shopping-module", "more");
                        // Details must hold an absolute URI to parse; otherwise TryCreate sets URI
                        // to null.
                        Uri.TryCreate(_details, UriKind.Absolute, out Uri URI);
                        // Navigation goes through the aggregated services, with the parsed URI as
                        // the first value of the page parameter.
                        await _aggregatedServices.MvxNavigationService.Navigate<WebViewPageViewModel, WebViewNavigationParameters>(new(
                           URI,
                            null,
                            true
                        ));
                    });
                }

                return _cardClickCommand;
            }
        }

        public string ViewPerksRewardsHistoryText
        {
            get => GetLanguageForSelectedKey("text_Shop_AccountDetailHeader_PerksRewardsHistory");
        }

        /// <summary>
        /// Only stores the services; every display property starts null or false until the creator
        /// assigns it.
        /// </summary>
        public AdvertisementCardCellViewModel(IMvxNavigationService navigationService, IAggregatedServices aggregatedServices)
        {
            _navigationService = navigationService;
            _aggregatedServices = aggregatedServices;
        }
    }
}
