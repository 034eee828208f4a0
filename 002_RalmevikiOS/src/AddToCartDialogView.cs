/*
 * A cart confirmation dialog. When it wakes from its nib it reads the shared new-order flag, which
 * decides whether the view-cart button is enabled and whether the description shows fixed text. It
 * then binds the buttons, titles, icon and, when there is no new order, the description to
 * AddToCartDialogViewModel.
 */
using System;
using Foundation;
using Ralmevik.Core.ViewModels.Dialog;
using Ralmevik.iOS.CustomControls;
using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS;

[Register("AddToCartDialogView")]
public class AddToCartDialogView : BaseView
{
    public AddToCartDialogView()
    {
    }

    public AddToCartDialogView(IntPtr handle) : base(handle)
    {
    }

    public override void AwakeFromNib()
    {
        base.AwakeFromNib();

        var hasNewOrder = Constant.HasNewOrder;

        // With a new order pending, the view-cart button is disabled and the label gets fixed text
        // instead of the view model's description.
        ViewCartButton.Enabled = !hasNewOrder;

        if (hasNewOrder)
        {
            DiscriptionLabel.Text = "Added to cart, finish ordering when ready";
        }

        // The chained assignment gives both buttons the same 8-point corner radius.
        DismissButton.Layer.CornerRadius = ViewCartButton.Layer.CornerRadius = 8;
    }

    protected override void ApplyBindings()
    {
        base.ApplyBindings();
        _ = BindingBuilder.BindSet(ViewCartButton)
            .For(v => v.Command)
            .To<AddToCartDialogViewModel>(vm => vm.ViewCartButtonCommand);

        // Dismiss closes the whole dialog (its dim background too) through the view model.
        var set = this.CreateBindingSet<AddToCartDialogView, AddToCartDialogViewModel>();
        set.Bind(ViewCartButton).For("Title").To(vm => vm.ViewCartButtonTitle);
        set.Bind(DismissButton).For(nameof(UIButton.TouchUpInside)).To(vm => vm.DismissCommand);
        set.Bind(DismissButton).For("Title").To(vm => vm.DismissButtonTitle);
        // The view model's image name is turned into a UIImage by the converter.
        set.Bind(IconImageView).For(v => v.Image).To(vm => vm.ImageSource).WithConversion(StringToUIImageValueConverter.Instance);
        // The flag is read again here rather than cached. When it is set the binding is skipped,
        // so the fixed text from AwakeFromNib is not overwritten.
        if (!Constant.HasNewOrder)
            set.Bind(DiscriptionLabel).For(v => v.Text).To(vm => vm.DescriptionText);
        // None of the set's bindings take effect until Apply.
        set.Apply();
    }

    #region Designer
    [Outlet]
    private UIKit.UILabel DiscriptionLabel { get; set; }

    [Outlet]
    private RoundedCornerButton DismissButton { get; set; }

    [Outlet]
    private UIKit.UIImageView IconImageView { get; set; }

    [Outlet]
    private RoundedCornerButton ViewCartButton { get; set; }

    private void ReleaseDesignerOutlets()
    {
        // Each outlet is disposed and nulled, so a second call has nothing left to release.
        if (DiscriptionLabel != null)
        {
            DiscriptionLabel.Dispose();
            DiscriptionLabel = null;
        }

        if (DismissButton != null)
        {
            DismissButton.Dispose();
            DismissButton = null;
        }

        if (IconImageView != null)
        {
            IconImageView.Dispose();
            IconImageView = null;
        }

        if (ViewCartButton != null)
        {
            ViewCartButton.Dispose();
            ViewCartButton = null;
        }
    }
    #endregion
}
