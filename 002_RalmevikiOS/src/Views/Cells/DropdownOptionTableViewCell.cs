/*
 * Plain option row for a dropdown list, with a root view and a title label from its nib. It adds
 * no bindings of its own, so the label shows only what the base class or other code puts there.
 */
using Foundation;
using Ralmevik.iOS.View.Base;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    [Register(nameof(DropdownOptionTableViewCell))]
    public class DropdownOptionTableViewCell : BaseTableViewCell
    {
        protected override void ApplyBindings()
        {
            base.ApplyBindings();
        }

        [Outlet]
        UIView CellRoot { get; set; }

        [Outlet]
        UILabel Title { get; set; }

        void ReleaseDesignerOutlets()
        {
            if (CellRoot != null)
            {
                CellRoot.Dispose();
                CellRoot = null;
            }

            if (Title != null)
            {
                Title.Dispose();
                Title = null;
            }
        }
    }
}
