/*
 * Shows a borderless row with one thumbnail image from a UriImageCellViewModel. The static
 * constructor loads the nib. Setup clears the top and bottom borders. ApplyBindings hides the
 * image view through InverseUriNullHiddenValueConverter, based on ImageUri, and loads the image
 * from that same URI.
 */
#region

using System.Runtime.CompilerServices;
using Foundation;
using Ralmevik.Core.MvxConverters;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.Base;
using UIKit;

#endregion

namespace Ralmevik.iOS.Views.Cells;

[Register(nameof(SmallThumbnailImageTableViewCell))]
public class SmallThumbnailImageTableViewCell : BaseTableViewCell
{
    #region Construction

    [MethodImpl(MethodImplOptions.NoInlining)]
    static SmallThumbnailImageTableViewCell()
    {
        Nib = UINib.FromName(nameof(SmallThumbnailImageTableViewCell), NSBundle.MainBundle);
    }

    #endregion

    #region Methods

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void Setup()
    {
        AddBottomBorder = false;
        AddTopBorder = false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void ApplyBindings()
    {
        // ImageUri is bound twice in this chain. First it sets Hidden through the converter
        // instance, then it sets the view's ImageUri property.
        this
            .CreateInlineBinding(ImageView, image => image.Hidden, viewModel => viewModel.ImageUri, InverseUriNullHiddenValueConverter.Instance)
            .For(view => view.ImageUri)
            .To<UriImageCellViewModel>(viewModel => viewModel.ImageUri)
            .Apply();
    }

    #endregion

    #region Properties

    [Outlet]
    UIImageView ImageView { get; set; }

    #endregion

    #region Methods

    [MethodImpl(MethodImplOptions.NoInlining)]
    void ReleaseDesignerOutlets()
    {
    }

    #endregion
}
