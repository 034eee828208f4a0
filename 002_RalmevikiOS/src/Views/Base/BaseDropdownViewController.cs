using CoreGraphics;
using Foundation;
using Ralmevik.Core.Tools.Logging;
using Ralmevik.Core.ViewModels.Dialog;
using Ralmevik.iOS.Presenters.PresentationAttributes;
using MvvmCross.Platforms.Ios.Views;
using System;
using System.Linq;
using UIKit;

namespace Ralmevik.iOS.Views.Base
{
    /// <summary>
    /// Shown as a modal dialog over a dimmed backdrop; the height of the rounded panel follows the
    /// number of items in ListItems.
    /// </summary>
    [MvxModalDialogPresentation]
    [Register(nameof(BaseDropdownViewController))]
    public class BaseDropdownViewController : MvxViewController<BaseDropdownViewModel> 
    {
        [Outlet]
        UIStackView DialogRootView { get; set; }

        [Outlet]
        UITableView Table { get; set; }

        [Outlet]
        UIButton CancelButton { get; set; }

        [Outlet]
        NSLayoutConstraint DialogRootViewHeight { get; set; }

        public override void ViewDidLoad()
        {
            DialogRootView.Layer.CornerRadius = 20;
            CancelButton.Layer.CornerRadius = 20;
            View.BackgroundColor = UIColor.FromWhiteAlpha(0, 0.15f);
            View.LayoutIfNeeded();
            // if ListItems data is less than 4 elements, decrease auto_layout height constraint at runtime.
            CGRect viewRect = UIScreen.MainScreen.Bounds;
            const int CELL_HEIGHT = 52;
            const int PADDING_EXTRA = 35;
            // With one item this gives 52 * 1 + 35 = 87 points, one row plus padding. With two or
            // three items the result is not used, because those counts take half the screen
            // height.
            var actualHeight = CELL_HEIGHT * this.ViewModel.ListItems.Count+ PADDING_EXTRA;
            // One item gets the exact fit. Four or more items get 75% of the screen height. Two or
            // three items, and an empty ListItems, get 50%.
            DialogRootViewHeight.Constant = this.ViewModel.ListItems.Count == 1 ? 
                new nfloat(actualHeight) : this.ViewModel.ListItems.Count >= 4 ? 
                new nfloat(viewRect.Height * 0.75) : 
                new nfloat(viewRect.Height * 0.5);
            // Lays out the panel again so the new constant is applied before Setup and
            // ApplyBindings run.
            DialogRootView.LayoutIfNeeded();
            
            this.Setup();
            this.ApplyBindings();
        }

        /// <summary>
        /// A touch on the table itself does nothing. A touch on a cell closes the dialog
        /// with the picked item. A touch anywhere else closes the dialog with no selection.
        /// </summary>
        public override void TouchesEnded(NSSet touches, UIEvent evt)
        {
            base.TouchesEnded(touches, evt);
            if (touches.AnyObject is UITouch touch)
            {
                var screenView = this.View;
                if(screenView != null)
                {
                    if (touch.View == this.Table)
                    {
                        // Core's dropdown has no share section to show or hide: nothing to do.
                        return;
                    }
                    else if (touch.View.IsDescendantOfView(Table) && touch.View is UITableViewCell)
                    {
                        var selectedIndexPath = Table.IndexPathForSelectedRow;
                        // Row 0 of section 0 holds no content item, so row n maps to ListItems[n -
                        // 1]. For example, row 3 picks ListItems[2]. Touches on other sections or on
                        // row 0 do nothing.
                        if (selectedIndexPath != null && selectedIndexPath.Section == 0 && selectedIndexPath.Row != 0)
                        {
                            var content = ViewModel.ListItems.ElementAt((int)selectedIndexPath.Row - 1);
                            this.ViewModel.ItemSelectedCommand.Execute(content);
                        }
                        else return;
                    }
                    else
                    {
                        this.ViewModel.CancelCommand.Execute();
                    }
                }
            }
        }

        /// <summary>
        /// Hook for subclasses. It runs once from ViewDidLoad, after the height has been set and
        /// before ApplyBindings.
        /// </summary>
        protected virtual void Setup()
        {
        }

        protected virtual void ApplyBindings()
        {
        }

        void ReleaseDesignerOutlets()
        {
            
        }
    }
}
