/*
 * Shows a product's average review score as stars next to a button showing the review count. The
 * static constructor loads the nib. Setup enables touch on the star view and sets accessibility
 * identifiers on the cell, the stars and the button. ApplyBindings binds the score to the stars'
 * Value, the count text to the button title, and the button's touch-up-inside to the command that
 * opens the reviews.
 */
#region

using System.Runtime.CompilerServices;
using Foundation;
using Ralmevik.Core.ViewModels.Base;
using UIKit;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.Cells.HomeRow;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Lang;
using Ralmevik.iOS.Services;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.Base;
using ObjCRuntime;

#endregion

namespace Ralmevik.iOS.Views.Cells;

[Register(nameof(StarRatingTableViewCell))]
public class StarRatingTableViewCell : BaseTableViewCell
{
    public static readonly UINib Nib;

    #region Construction

    [MethodImpl(MethodImplOptions.NoInlining)]
    static StarRatingTableViewCell()
    {
        Nib = UINib.FromName(nameof(StarRatingTableViewCell), NSBundle.MainBundle);
    }

    #endregion

    #region Methods

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void Setup()
    {
        AccessibilityIdentifier = "starRatingTableCell";
        // Touch is turned on for the star view here, before any binding is applied.
        ReviewStar.UserInteractionEnabled = true;
        ReviewStar.AccessibilityIdentifier = "starRatingTableReviewStar";
        NumberOfReviews.AccessibilityIdentifier = "starRatingTableNumberOfReviews";
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void ApplyBindings()
    {
        var set = this.CreateBindingSet<StarRatingTableViewCell, StarRatingCellViewModel>();
        // The target is named as a string through nameof, pointing at the Value property of
        // ReviewStars.
        set.Bind(ReviewStar).For(nameof(ReviewStars.Value)).To(viewModel => viewModel.AverageReviewScore);
        set.Bind(NumberOfReviews).For(button => button.BindTitle()).To(viewModel => viewModel.NumberOfStarsText);
        // A tap on the count button runs OpenReviewsCommand.
        set.Bind(NumberOfReviews).For(button => button.BindTouchUpInside()).To(viewModel => viewModel.OpenReviewsCommand);
        set.Apply();
    }

    #endregion

    #region Properties

    [Outlet]
    UIButton NumberOfReviews { get; set; }

    [Outlet]
    ReviewStars ReviewStar { get; set; }

    #endregion

    #region Methods

    [MethodImpl(MethodImplOptions.NoInlining)]
    void ReleaseDesignerOutlets()
    {
    }

    #endregion
}
