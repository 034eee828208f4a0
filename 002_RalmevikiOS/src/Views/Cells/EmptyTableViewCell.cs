/*
 * Registers a table cell type under the name EmptyTableViewCell, with no outlets or bindings
 * beyond those of BaseTableViewCell.
 */
using Foundation;
using UIKit;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Interfaces;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("EmptyTableViewCell")]
    public class EmptyTableViewCell : BaseTableViewCell
    {
        static readonly NSString CellIdentifier = new NSString("EmptyTableViewCell");

        void ReleaseDesignerOutlets()
        {
        }
    }
}
