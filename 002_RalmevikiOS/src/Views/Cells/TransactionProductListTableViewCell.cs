/*
 * Binds a purchase row's product label to Products and its button to a title and a command, all
 * from TransactionProductListCell.
 */
using Foundation;
using MvvmCross.Binding.BindingContext;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.iOS.View.Base;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// The products of an in-store purchase and the button that puts them in the cart again.
    /// </summary>
    [Register("TransactionProductListTableViewCell")]
    public class TransactionProductListTableViewCell : BaseTableViewCell
    {
        protected override void ApplyBindings()
        {
            var bindingSet = this.CreateBindingSet<TransactionProductListTableViewCell, TransactionProductListCell>();
            bindingSet.Bind(Products).For(x => x.Text).To(x => x.Products);
            // The title target is named as a string because UIButton sets its title through a
            // method, so there is no property a lambda could point at.
            bindingSet.Bind(AddAllButton).For("Title").To(x => x.AddAllToCartTitle);
            // With no For, the command binds to the button's default target, so a tap runs
            // AddAllToCartCommand.
            bindingSet.Bind(AddAllButton).To(x => x.AddAllToCartCommand);
            bindingSet.Apply();
        }

        [Outlet]
        private UILabel Products { get; set; }

        [Outlet]
        private UIButton AddAllButton { get; set; }
    }
}
