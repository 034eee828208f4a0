/*
 * A delete confirmation dialog for one product. It shows the product name with its first letter
 * capitalized and offers remove and keep buttons bound to view-model commands. The close button
 * instead removes the view from its superview directly, without going through the view model.
 * Button corners are styled once the nib has loaded.
 */
using System;
using CoreAnimation;
using Foundation;
using Ralmevik.iOS.CustomControls;
using UIKit;

namespace Ralmevik.iOS;

[Register("DeleteItemDialogView")]
public partial class DeleteItemDialogView : BaseView
{
    public DeleteItemDialogView ()
    {
    }

    public DeleteItemDialogView (IntPtr handle) : base (handle)
    {
    }

    public override void AwakeFromNib()
    {
        base.AwakeFromNib();
        CloseButton.TouchUpInside += (sender, e) => { RemoveFromSuperview(); };
        BackgroundColor = UIColor.Clear;

        //Applies round corners to buttons
        float rounded = 8.00F;
        // All three buttons get an 8-point radius. The masks below then limit the rounding on
        // remove to its top-left corner and on keep to its top-right.
        CloseButton.Layer.CornerRadius = (nfloat)rounded;
        RemoveButton.Layer.CornerRadius = (nfloat)rounded;
        KeepButton.Layer.CornerRadius = (nfloat)rounded;

        //Apply masked corners to buttons
        RemoveButton.Layer.MaskedCorners = CACornerMask.MinXMinYCorner;
        KeepButton.Layer.MaskedCorners = CACornerMask.MaxXMinYCorner;
    }

    protected override void ApplyBindings()
    {
        // The product name passes through the TextInputType converter with CapitalizeFirstLetter
        // as its parameter. Keep is bound to the close command, so keeping the item just closes
        // the dialog.
        base.ApplyBindings();

        // Product Name Label
        _ = BindingBuilder.BindSet(ProductNameLabel)
            .For(v => v.Text)
            .To(vm => vm.ProductName)
            .WithConversion(nameof(ValueConverters.TextInputType), Core.Tools.Enums.TextInputType.CapitalizeFirstLetter);
        
        // Remove Button
        _ = BindingBuilder.BindSet(RemoveButton)
            .For(v => v.Command)
            .To(vm => vm.RemoveCommand);
        
        // Keep Button
        _ = BindingBuilder.BindSet(KeepButton)
            .For(v => v.Command)
            .To(vm => vm.CloseCommand);
    }

    #region Designer
    [Outlet]
    private UIKit.UIButton CloseButton { get; set; }

    [Outlet]
    private RoundedCornerButton KeepButton { get; set; }

    [Outlet]
    private UILabel ProductNameLabel { get; set; }

    [Outlet]
    private RoundedCornerButton RemoveButton { get; set; }

    private void ReleaseDesignerOutlets ()
    {
        // Each outlet is disposed and nulled, so repeating the call releases nothing twice.
        if (CloseButton != null) {
            CloseButton.Dispose ();
            CloseButton = null;
        }

        if (KeepButton != null) {
            KeepButton.Dispose ();
            KeepButton = null;
        }

        if (ProductNameLabel != null) {
            ProductNameLabel.Dispose ();
            ProductNameLabel = null;
        }

        if (RemoveButton != null) {
            RemoveButton.Dispose ();
            RemoveButton = null;
        }
    }
    #endregion
}
