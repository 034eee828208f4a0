#region

using System.Runtime.CompilerServices;
using Foundation;
using Ralmevik.Core.ViewModels.Base;
using UIKit;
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
        // User interaction is turned on so the stars can take touches. The identifiers let UI
        // automation find the cell, the stars and the review-count button.
        ReviewStar.UserInteractionEnabled = true;
        ReviewStar.AccessibilityIdentifier = "starRatingTableReviewStar";
        NumberOfReviews.AccessibilityIdentifier = "starRatingTableNumberOfReviews";
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void ApplyBindings()
    {
        // Tapping the review count runs the view model's all-reviews command.
        this
            .CreateInlineBinding(ReviewStar, stars => stars.SelectedRating, viewModel => viewModel.Rating)
            .CreateInlineBinding(NumberOfReviews, button => button.Text, viewModel => viewModel.TotalReviews)
            .CreateInlineBinding(NumberOfReviews.TouchUpInside(), button => button.WriteReviewNavigationCommand, viewModel => viewModel.AllReviewButtonCommand)
            .Apply();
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
