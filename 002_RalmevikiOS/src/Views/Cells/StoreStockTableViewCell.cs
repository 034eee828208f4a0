/*
 * Shows a product-page row naming the store where the item is in stock, with a selection image and
 * a change button. The static constructor loads the nib. ApplyBindings binds the label's text and
 * a tap on it that changes the selection. It also turns the selected-image string into an image,
 * and binds the button's title and touch-up-inside to the change-store command.
 */
#region

using System.Runtime.CompilerServices;
using Foundation;
using Ralmevik.Core.MvxConverters;
using Ralmevik.Core.ViewModels.Cells.Base;
using Ralmevik.Core.ViewModels.StoreLocator;
using Ralmevik.iOS.Lang;
using Ralmevik.iOS.Services;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.Base;
using ObjCRuntime;
using UIKit;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.iOS.Converters;

#endregion

namespace Ralmevik.iOS.Views.Cells;

[Register(nameof(StoreStockTableViewCell))]
public class StoreStockTableViewCell : BaseTableViewCell
{
    /// <summary>
    /// Loaded once for the type from the nib named after the class.
    /// </summary>
    public static readonly UINib Nib;

    #region Construction

    [MethodImpl(MethodImplOptions.NoInlining)]
    static StoreStockTableViewCell()
    {
        Nib = UINib.FromName(nameof(StoreStockTableViewCell), NSBundle.MainBundle);
    }

    #endregion

    #region Methods

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void ApplyBindings()
    {
        var set = this.CreateBindingSet<StoreStockTableViewCell, StoreStockCellViewModel>();
        set.Bind(StoreName).To(viewModel => viewModel.InStockAtLabel);
        // The store label is tappable and runs ChangeSelectedCommand, which is separate from the
        // button's ChangeStoreCommand.
        set.Bind(StoreName).For(label => label.BindTap()).To(viewModel => viewModel.ChangeSelectedCommand);
        // "Image" is named as a string here. The view model gives an image name, which
        // StringToImageConvertor turns into the image.
        set.Bind(SelectedImage).For("Image").To(viewModel => viewModel.SelectedImage).WithConversion<StringToImageConvertor>();
        set.Bind(ChangeButton).For(button => button.BindTitle()).To(viewModel => viewModel.ChangeButtonTitle);
        set.Bind(ChangeButton).For(button => button.BindTouchUpInside()).To(viewModel => viewModel.ChangeStoreCommand);
        set.Apply();
    }

    #endregion

    #region Properties

    [Outlet]
    UIButton ChangeButton { get; set; }

    [Outlet]
    UIImageView SelectedImage { get; set; }

    [Outlet]
    UILabel StoreName { get; set; }

    #endregion

    #region Methods

    [MethodImpl(MethodImplOptions.NoInlining)]
    void ReleaseDesignerOutlets()
    {
    }

    #endregion
}
