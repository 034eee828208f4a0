using System.Collections.Generic;
using Ralmevik.iOS.Tools.Helpers;

namespace Ralmevik.iOS.Views.Checkout
{
    /// <summary>
    /// The part of CartViewController that holds its cell mappings (none of its own:
    /// each cart row is shown by the table cell named after its cell view model), the reload it
    /// runs when it appears and the anchor view it shows under the rows.
    /// </summary>
    public partial class CartViewController
    {
        public override IEnumerable<ICellMapping> ViewModelMappings => new ICellMapping[0];

        private void ReloadData() => TableView?.ReloadData();

        /// <summary>
        /// The base list controller makes the table the whole view, so the subtotal and the
        /// checkout button go under the rows, in the anchor view.
        /// </summary>
        public override void LoadView()
        {
            base.LoadView();

            AnchorView.RemoveFromSuperview();
            foreach (var view in new UIKit.UIView[] { SubtotalLabel, PriceLabel, CheckoutButton })
            {
                view.RemoveFromSuperview();
                AnchorView.AddSubview(view);
            }
            TableView.TableFooterView = AnchorView;
        }
    }
}
