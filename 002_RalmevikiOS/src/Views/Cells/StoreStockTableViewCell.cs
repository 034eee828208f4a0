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

#endregion

namespace Ralmevik.iOS.Views.Cells;

[Register(nameof(StoreStockTableViewCell))]
public class StoreStockTableViewCell : BaseTableViewCell
{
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
        this
            .CreateInlineBinding(StoreName, label => label.AttributedText, viewModel => viewModel.MapViewModel)
            .CreateInlineBinding(StoreName.GetTapGestureRecognizer().WeakSelfHelper(), ges => ges.Command, viewModel => viewModel.ToggleStoresCommand)
            .CreateInlineBinding(SelectedImage, image => image.Image, viewModel => viewModel.IsViewingSelectedMap)
            .CreateInlineBinding(SelectedImage, image => image.Hidden, viewModel => viewModel.IsViewingSelectedMap, InverseBoolValueConverter.Instance)
            .CreateInlineBinding(ChangeButton, button => button.Hidden, viewModel => viewModel.IsViewingSelectedMap)
            .CreateInlineBinding(ChangeButton.TouchUpInside(), button => button.ShowStoreSearchCommand, viewModel => viewModel.ToggleStoresCommand)
            .Apply();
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
