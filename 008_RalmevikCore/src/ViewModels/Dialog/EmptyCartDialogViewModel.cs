/*
 * Shows a dialog for an empty cart with a fixed image and text and a shop-now button. The button
 * records an analytics click, opens the store web address with tracking parameters appended, then
 * dismisses the dialog. The other services are held from the constructor.
 */
using System;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Services;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Helpers;
using MvvmCross.Commands;
using MvvmCross.Navigation;

namespace Ralmevik.Core.ViewModels.Dialog
{
    public class EmptyCartDialogViewModel : BaseDialogViewModel
    {
        private readonly IPlatformService _platformService;
        private readonly IAnalyticsService _analyticsService;

        public EmptyCartDialogViewModel(IMvxNavigationService navigationService, IPlatformService platformService, IAnalyticsService analyticsService) : base(navigationService)
        {
            ImageSource = "img_emptycart";
            DescriptionText = Strings.Your_cart_is_empty;
            _platformService = platformService;
            _analyticsService = analyticsService;
        }

        public IMvxAsyncCommand ShopNowButtonCommand => _shopNowButtonCommand ?? (_shopNowButtonCommand = new MvxAsyncCommand(DoOpenShop));

        public string ShopNowButtonTitle
        {
            get => _shopNowButtonTitle;
            set => SetProperty(ref _shopNowButtonTitle, value);
        }

        private string _shopNowButtonTitle = Strings.Shop_Now;

        private IMvxAsyncCommand _shopNowButtonCommand;

        /// <summary>
        /// The order is analytics event, then opening the link, then dismissal; the dialog closes
        /// only after the URL open call completes.
        /// </summary>
        private async Task DoOpenShop()
        {
            _analyticsService.TrackEvent("Click", AnalyticsHelper.OpenShopEvent);
            // The tracking parameters are appended to the fixed store address before it becomes a
            // Uri, with an empty string passed as the third parameter.
            await OpenUrlHelper.OpenUrlAsync(new Uri(AnalyticsServiceBase.AppendUTMParameterToUrl("https://store.example/", "Cart_Shop_Online", string.Empty, "Empty_Cart_Shop_Online")));
            await DismissCommand.ExecuteAsync(null);
        }
    }
}
