using Foundation;
using Ralmevik.iOS.Cells.Shop;
using Ralmevik.iOS.Presenters.PresentationAttributes;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Views;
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
            // The dialog is presented modally and may not be inside a navigation controller, so
            // this is checked before hiding the bar.
            if (NavigationController != null)
            {
                NavigationController.NavigationBarHidden = true;
            }
        }

        /// <summary>
        /// A touch ending anywhere in the dialog ends editing, which dismisses the keyboard.
        /// </summary>
        public override void TouchesEnded(NSSet touches, UIEvent evt)
        {
            base.TouchesEnded(touches, evt);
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
