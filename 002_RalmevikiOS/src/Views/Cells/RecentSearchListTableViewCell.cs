/*
 * A table cell that holds a nested table view under a title label, along with a height constraint
 * on that inner table. Setup and binding are left to BaseTableViewCell.
 */
using CoreGraphics;
using Foundation;
using UIKit;

using Ralmevik.Core.Extensions;
using Ralmevik.iOS.View.Base;
namespace Ralmevik.iOS.Views.Cells
{
    [Register("RecentSearchListTableViewCell")]
    public class RecentSearchListTableViewCell : BaseTableViewCell
    {
        static RecentSearchListTableViewCell()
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
        /// The property can be set but not read.
        /// </summary>
        public int ListItemsCount
        {
            set{
            }
        }

        /// <summary>
        /// A nib-connected constraint on the inner table's height; it is null until the nib has
        /// loaded.
        /// </summary>
        [Outlet]
        private NSLayoutConstraint TableHeightConstraints { get; set; }

        [Outlet]
        public UITableView TableView { get; set; }

        [Outlet]
        public UILabel TitleText { get; set; }

        private void ReleaseDesignerOutlets()
        {
        }
    }
}
