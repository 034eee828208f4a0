/*
 * Drives the product-detail add-to-cart path through a started Core app. It catches the dialog
 * show and hide presentation hints instead of drawing anything, then checks that the iOS sheet
 * controller puts its table inside the sheet view.
 */
using System.Threading.Tasks;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Routing.Presentation;
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.Core.ViewModels.Dialog;
using Ralmevik.Core.ViewModels.Shop;
using MvvmCross.ViewModels;
using Xunit;

namespace Ralmevik.Tests.Core
{
    /// <summary>
    /// Adding a product shows the added-to-cart dialog, whose View Cart
    /// button closes it and opens the cart.
    /// </summary>
    [Collection("Backend")]
    public class AddToCartDialogTests
    {
        [Fact]
        public async Task The_added_to_cart_dialog_opens_the_cart()
        {
            var app = CoreApp.Start();
            MvxViewModel shown = null;
            var hidden = false;
            // Each handler records what its hint carried and returns true, so the presenter treats
            // the hint as handled.
            app.Presenter.AddPresentationHintHandler<ShowDialogPresentationHint>(hint => { shown = hint.DialogViewModel; return Task.FromResult(true); });
            app.Presenter.AddPresentationHintHandler<HideDialogPresentationHint>(hint => { hidden = true; return Task.FromResult(true); });

            var detail = await app.ShowAsync<ProductDetailViewModel, ProductDetailParameter>(new ProductDetailParameter { ProductId = "1101", ShowCartButton = true });
            await detail.AddToCartCommand.ExecuteAsync();

            var dialog = Assert.IsType<AddToCartDialogViewModel>(shown);
            // View Cart must hide the dialog, which shows up through the hide hint, and must leave
            // the cart screen on top with its Initialize finished.
            await dialog.ViewCartButtonCommand.ExecuteAsync();
            Assert.True(hidden);
            await app.TopAsync<CartViewModel>();
        }

        [Fact]
        public void The_iOS_added_to_cart_sheet_shows_its_list_inside_the_sheet_view()
        {
            CoreApp.Start();
            var controller = new Ralmevik.iOS.Views.Dialogs.AddedToCartDialogViewController();
            // The controller's root view must be the sheet view type itself, and its table view
            // must be the same object the sheet holds.
            var sheet = Assert.IsType<Ralmevik.iOS.Views.Reusable.PageSheetModalView>(controller.View);
            Assert.Same(sheet.UITableView, controller.TableView);
        }
    }
}
