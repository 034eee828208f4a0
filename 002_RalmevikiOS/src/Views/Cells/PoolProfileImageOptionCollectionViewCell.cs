/*
 * Declares a collection view cell based on BaseCollectionViewCell rather than the table cell base,
 * with a profile image outlet and a check-mark image outlet. ApplyBindings is empty, so neither
 * image is bound here.
 */
using Foundation;
using UIKit;

using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.Base;

namespace Ralmevik.iOS.Views.Cells;

[Register("PoolProfileImageOptionCollectionViewCell")]
public class PoolProfileImageOptionCollectionViewCell : BaseCollectionViewCell
{
    static PoolProfileImageOptionCollectionViewCell()
    {
    }

    protected override void ApplyBindings()
    {
    }

    [Outlet]
    UIImageView CheckMarkImage { get; set; }

    [Outlet]
    UIImageView PoolProfileImage { get; set; }

    void ReleaseDesignerOutlets()
    {
        if (CheckMarkImage != null)
        {
            CheckMarkImage.Dispose();
            CheckMarkImage = null;
        }

        if (PoolProfileImage != null)
        {
            PoolProfileImage.Dispose();
            PoolProfileImage = null;
        }
    }
}
