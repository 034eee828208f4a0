/*
 * Plain UITableViewCell registered under its class name so a designer layout can create it; it
 * declares no outlets and no bindings.
 */
using Foundation;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("PasswordRequirementsTableViewCell")]
    public class PasswordRequirementsTableViewCell : UITableViewCell
    {
        static PasswordRequirementsTableViewCell()
        {
            
        }

        private void ReleaseDesignerOutlets()
        {
        }
    }
}
