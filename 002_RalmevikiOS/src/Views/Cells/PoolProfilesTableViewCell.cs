/*
 * Shows one pool profile as a card row, bound from a PoolProfileListCellViewModel through a single
 * MvvmCross binding set. The row has name, address and city-state-zip labels, a default-pool label
 * and an icon. The default label gets its text from one binding and its visibility from another.
 * BorderView and RightDetailImageView are not bound and are only released.
 */
using Foundation;
using UIKit;

using Ralmevik.iOS.Views.Base;
using Ralmevik.Core.ViewModels.Cells;
using MvvmCross.Binding.BindingContext;

namespace Ralmevik.iOS.Views.Cells;

[Register("PoolProfilesTableViewCell")]
public class PoolProfilesTableViewCell : BaseCardTableViewCell
{
    static PoolProfilesTableViewCell()
    {
    }

    protected override void ApplyBindings()
    {
        var set = this.CreateBindingSet<PoolProfilesTableViewCell, PoolProfileListCellViewModel>();
        set.Bind(TitleLabel).To(vm => vm.PoolProfileName);
        set.Bind(DetailLabel).To(vm => vm.PoolAddress);
        set.Bind(SubTextLabel).To(vm => vm.PoolCityStateZip);
        set.Bind(DefaultPoolLabel).To(vm => vm.DefaultPoolText);
        // The "Visible" target shows DefaultPoolLabel when IsDefault is true and hides it when
        // false. This is separate from the text binding above, so the label keeps its text even
        // while it is hidden.
        set.Bind(DefaultPoolLabel).For("Visible").To(vm => vm.IsDefault);
        // PoolImage passes through ImageNameValueConverter.Instance before it reaches Image, so
        // the converter's output, not PoolImage itself, becomes the icon.
        set.Bind(IconImageView).For(v => v.Image).To(vm => vm.PoolImage).WithConversion(ImageNameValueConverter.Instance);
        set.Apply();
    }

    [Outlet]
    UIView BorderView { get; set; }

    [Outlet]
    UILabel DefaultPoolLabel { get; set; }

    [Outlet]
    UILabel DetailLabel { get; set; }

    [Outlet]
    UIImageView IconImageView { get; set; }

    [Outlet]
    UIImageView RightDetailImageView { get; set; }

    [Outlet]
    UILabel SubTextLabel { get; set; }

    [Outlet]
    UILabel TitleLabel { get; set; }

    void ReleaseDesignerOutlets()
    {
        if (BorderView != null)
        {
            BorderView.Dispose();
            BorderView = null;
        }

        if (DefaultPoolLabel != null)
        {
            DefaultPoolLabel.Dispose();
            DefaultPoolLabel = null;
        }

        if (DetailLabel != null)
        {
            DetailLabel.Dispose();
            DetailLabel = null;
        }

        if (IconImageView != null)
        {
            IconImageView.Dispose();
            IconImageView = null;
        }

        if (RightDetailImageView != null)
        {
            RightDetailImageView.Dispose();
            RightDetailImageView = null;
        }

        if (SubTextLabel != null)
        {
            SubTextLabel.Dispose();
            SubTextLabel = null;
        }

        if (TitleLabel != null)
        {
            TitleLabel.Dispose();
            TitleLabel = null;
        }
    }
}
