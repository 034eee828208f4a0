/*
 * A table cell with an icon and a remove label, with setup and binding left to BaseTableViewCell.
 */
using Foundation;
using UIKit;
using CoreGraphics;

using Ralmevik.iOS.View.Base;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("RemoveItemTableViewCell")]
    public class RemoveItemTableViewCell : BaseTableViewCell
    {
        static RemoveItemTableViewCell()
        {
        }


        protected override void Setup()
        {
            base.Setup();
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();
        }

        /// <summary>
        /// This private outlet has the same name as UITableViewCell.ContentView, so inside this
        /// class it hides the inherited property.
        /// </summary>
        [Outlet]
        private UIView ContentView { get; set; }

        [Outlet]
        private UIImageView IconView { get; set; }

        [Outlet]
        private UILabel RemoveItemLabel { get; set; }

        private void ReleaseDesignerOutlets()
        {
        }
    }
}
