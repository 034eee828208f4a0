using Foundation;

namespace Ralmevik.iOS.Views.Cells
{
    partial class CreditCardHeaderTableViewCell
    {
        [Outlet]
        UIKit.UIImageView RadioButtonImage { get; set; }

        void ReleaseDesignerOutlets()
        {
            if (RadioButtonImage != null) {
                RadioButtonImage.Dispose();
                RadioButtonImage = null;
            }
        }
    }
}
