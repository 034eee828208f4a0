/*
 * A table cell with a single nib-connected image view, with setup and binding left to
 * BaseTableViewCell.
 */
using Foundation;
using UIKit;
using CoreGraphics;

using Ralmevik.iOS.View.Base;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("RemovePoolImageTableViewCell")]
    public class RemovePoolImageTableViewCell : BaseTableViewCell
    {
        static RemovePoolImageTableViewCell()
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
        /// Connected from the nib, so it is null until the nib has loaded.
        /// </summary>
        [Outlet]
        private UIImageView RemovePoolImage { get; set; }


        private void ReleaseDesignerOutlets()
        {
        }
    }
}
