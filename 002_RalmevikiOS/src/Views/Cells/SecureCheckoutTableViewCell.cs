/*
 * Registers a table cell under the name SecureCheckoutTableViewCell; it declares no outlets, setup
 * or bindings.
 */
using Foundation;
using UIKit;
using Ralmevik.iOS.View.Base;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("SecureCheckoutTableViewCell")]
    public class SecureCheckoutTableViewCell : BaseTableViewCell
    {
        static SecureCheckoutTableViewCell()
        {
        }

        #region Dispose
        private void ReleaseDesignerOutlets()
        {
        }
        #endregion
    }
}
