using System;
using System.Collections.Generic;
using CoreAnimation;
using CoreGraphics;
using Foundation;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Shop;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.ViewModels;
using MvvmCross.Platforms.Ios.Binding;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using UIKit;
namespace Ralmevik.iOS.Views.Shop;

/// <summary>
/// Full-screen modal list of filter sections with expandable rows plus select and reset buttons.
/// </summary>
[MvxModalPresentation(WrapInNavigationController = true, ModalPresentationStyle = UIModalPresentationStyle.FullScreen)]
public class ProductFilterViewController : BasePageSheetListViewController<ProductFilterViewModel>
{
    private IMvxInteraction<ExpandCellArgs> _expandCellAnimation;
    private RoundedCornerButton _anchorButton;
    private RoundedCornerButton _anchorResetButton;
    protected readonly UIBarButtonItem _leftTitle;
    public override IEnumerable<ICellMapping> ViewModelMappings
    {
        get
        {
            var mapping = new List<CellMapping>
            {
                new CellMapping(nameof(ProductFilterViewModel.SectionTitles), nameof(ProductFilterTitleViewCellView)),
                new CellMapping(nameof(ProductFilterViewModel.ExpandableItems), nameof(ProductExpandableViewCellView))
            };
            // Extra cell mappings come from the theme, after the two built-in ones.
            mapping.AddRange(Theme.ProductFilterViewCellMappingValue);
            return mapping;
        }
    }

    public IMvxInteraction<ExpandCellArgs> ExpandCellAnimation
    {
        set
        {
            if (_expandCellAnimation != null)
            {
                _expandCellAnimation.Requested -= ExpandCell;
            }

            _expandCellAnimation = value;

            if (_expandCellAnimation != null)
            {
                _expandCellAnimation.Requested += ExpandCell;
            }
        }
    }

    public override void LoadView()
    {
        base.LoadView();
    }

    protected override void ApplyBindings()
    {
        base.ApplyBindings();

        var set = this.CreateBindingSet<ProductFilterViewController, ProductFilterViewModel>();

        set.Bind(NavigationItem).For(v => v.RightBarButtonItem).To(vm => vm.ResetButtonTitle).WithConversion(new ShowResetButtonValueConverter());

        set.Bind(this).For(v => v.ExpandCellAnimation).To(vm => vm.ExpandAnimation);

        // Sets the titles before binding so the buttons are not empty on first show.
        _anchorButton.SetTitle(ViewModel?.ButtonTitle, UIControlState.Normal);
        _anchorResetButton.SetTitle(ViewModel?.ResetButtonTitle, UIControlState.Normal);

        set.Bind(_anchorButton).For("Title").To(vm => vm.ButtonTitle);
        set.Bind(_anchorResetButton).For("Title").To(vm => vm.ResetButtonTitle);

        set.Bind(_anchorButton).For(v => v.BindTap()).To(vm => vm.SelectButtonTapped);
        set.Bind(_anchorResetButton).For(v => v.BindTap()).To(vm => vm.ResetButtonTapped);


        // The reset button shows only when the converter accepts the reset title; the right bar
        // item uses the same rule.
        set.Bind(_anchorResetButton).For(v => v.LayoutVisible).To(vm => vm.ResetButtonTitle).WithConversion(new ShowResetButtonValueConverter());

        set.Apply();
    }

    /// <summary>
    /// Grows the tapped cell to its expanded height inside one table update. When the animation
    /// ends the table scrolls so row 0 of section 0 is in the middle.
    /// </summary>
    private void ExpandCell(object? sender, MvxValueEventArgs<ExpandCellArgs> vargs)
    {
        var args = vargs.Value;

        Action updateAction = () =>
        {
            TableView.BeginUpdates();
            var newHeight = args.Cell.ExpandedHeight;
            var oldSize = TableView.ContentSize;

            args.Cell.Update(newHeight);

            Action callback = () =>
            {
                TableView.ScrollToRow(NSIndexPath.FromRowSection(0, 0), UITableViewScrollPosition.Middle, true);
            };

            TableView.EndUpdates();
            CATransaction.Begin();
            CATransaction.SetCompletionBlock(callback);
            CATransaction.Commit();
        };

        UIView.Transition(TableView, 0.0f, UIViewAnimationOptions.CurveEaseInOut, updateAction,
            null);
    }
}
