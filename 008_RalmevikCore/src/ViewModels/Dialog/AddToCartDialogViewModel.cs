/*
 * Shows a confirmation dialog after an item is added to the cart, with a fixed image and text. Its
 * button records an analytics click, closes the dialog through the inherited dismiss command, and
 * only then navigates to the cart. The command is created on first access and reused afterwards.
 */
using System;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Checkout;
using MvvmCross.Commands;
using MvvmCross.Navigation;

namespace Ralmevik.Core.ViewModels.Dialog
{
    public class AddToCartDialogViewModel : BaseDialogViewModel
    {
        private readonly IAnalyticsService _analyticsService;

        public AddToCartDialogViewModel(IMvxNavigationService navigationService, IAnalyticsService analyticsService) : base(navigationService)
        {
            ImageSource = "img_cartadded";
            DescriptionText = Strings.Added_to_Cart;
            _analyticsService = analyticsService;
        }

        /// <summary>
        /// Built lazily with the null-coalescing pattern, so the view always binds to the same
        /// command instance.
        /// </summary>
        public IMvxAsyncCommand ViewCartButtonCommand => _viewCartButtonCommand ?? (_viewCartButtonCommand = new MvxAsyncCommand(DoOpenCart));

        public string ViewCartButtonTitle
        {
            get => _viewCartButtonTitle;
            set => SetProperty(ref _viewCartButtonTitle, value);
        }

        private string _viewCartButtonTitle = Strings.View_Cart;

        private IMvxAsyncCommand _viewCartButtonCommand;

        private async Task DoOpenCart()
        {
            _analyticsService.TrackEvent("Click", AnalyticsHelper.OpenCartAfterAddedEvent);
            // The dismiss is awaited before navigating, so the dialog hide request is issued
            // before the cart opens.
            await DismissCommand.ExecuteAsync(null);
            await NavigationService.Navigate<CartViewModel>();
        }
    }
}
