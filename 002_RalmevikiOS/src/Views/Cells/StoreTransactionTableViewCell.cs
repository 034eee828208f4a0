/*
 * Binds a purchase row's three labels to StoreTransactionCellViewModel, each through the label's
 * Text: Title, Subtitle as the date, and Total.
 */
using Foundation;
using MvvmCross.Binding.BindingContext;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.iOS.View.Base;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// Row of the in-store purchases: the kind of transaction, its date and its total.
    /// </summary>
    [Register("StoreTransactionTableViewCell")]
    public class StoreTransactionTableViewCell : BaseTableViewCell
    {
        protected override void ApplyBindings()
        {
            var bindingSet = this.CreateBindingSet<StoreTransactionTableViewCell, StoreTransactionCellViewModel>();
            bindingSet.Bind(Title).For(x => x.Text).To(x => x.Title);
            // The date label shows Subtitle as given, so any date formatting is done by the view
            // model, not by this cell.
            bindingSet.Bind(TransactionDate).For(x => x.Text).To(x => x.Subtitle);
            bindingSet.Bind(Total).For(x => x.Text).To(x => x.Total);
            bindingSet.Apply();
        }

        /// <summary>
        /// [Outlet] lets the nib connect these private properties by name, so the names must match
        /// the outlets in the interface file.
        /// </summary>
        [Outlet]
        private UILabel Title { get; set; }

        [Outlet]
        private UILabel TransactionDate { get; set; }

        [Outlet]
        private UILabel Total { get; set; }
    }
}
