/*
 * Presents a modal dialog that lists quantities in a table, with each row a
 * QuantityOptionTableViewCell. ViewDidLoad builds the table source, binds its items and its
 * selection to QuantityViewModel, and binds the cancel button to CancelCommand. Touches that end
 * on the controller also end editing.
 */
using Foundation;
using Ralmevik.iOS.Cells.Shop;
using Ralmevik.iOS.Presenters.PresentationAttributes;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Views;
using MvvmCross.Platforms.Ios.Binding.Views;
using Ralmevik.iOS.Views.Cells;
using UIKit;
using Ralmevik.Core.ViewModels.Shop;

namespace Ralmevik.iOS.Views.Shop
{
    [MvxModalDialogPresentation]
    [Register("QuantityDialogFragmentViewController")]
    public class QuantityViewController : MvxViewController<QuantityViewModel>
    {

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            // The dialog can be shown without a navigation controller, so the bar is hidden only
            // when one exists.
            if (NavigationController != null)
            {
                NavigationController.NavigationBarHidden = true;
            }

            // The quantities fill the table; picking one, or cancelling, closes the dialog.
            var source = new MvxSimpleTableViewSource(Table, nameof(QuantityOptionTableViewCell), nameof(QuantityOptionTableViewCell));
            // The source is attached before binding, so the first ListItems value already has a
            // table to fill.
            Table.Source = source;
            var set = this.CreateBindingSet<QuantityViewController, QuantityViewModel>();
            set.Bind(source).For(s => s.ItemsSource).To(vm => vm.ListItems);
            // A row tap passes that row's item from ListItems to ItemSelectedCommand.
            set.Bind(source).For(s => s.SelectionChangedCommand).To(vm => vm.ItemSelectedCommand);
            set.Bind(CancelButton).To(vm => vm.CancelCommand);
            set.Apply();
        }

        public override void TouchesEnded(NSSet touches, UIEvent evt)
        {
            base.TouchesEnded(touches, evt);
            // EndEditing(true) makes any first responder in the view resign, which dismisses the
            // keyboard.
            View?.EndEditing(true);
        }

        #region Outlets
#pragma warning disable 0169, 0414, 0649
        [Outlet]
        UIButton CancelButton { get; set; }
        [Outlet]
        UIView DialogRootView { get; set; }
        [Outlet]
        UILabel Quantity { get; set; }
        [Outlet]
        UITableView Table { get; set; }
        [Outlet]
        UIView ViewRoot { get; set; }
#pragma warning restore 0169, 0414, 0649
        #endregion

        void ReleaseDesignerOutlets()
        {
        }
    }
}
