using System;
using System.Collections.Generic;
using CoreAnimation;
using CoreGraphics;
using Foundation;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.Shop;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.Cells;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.ViewModels;
using MvvmCross.Platforms.Ios.Binding;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using UIKit;
namespace Ralmevik.iOS.Views.Shop;

/// <summary>
/// Full-screen modal list of filter sections with expandable rows plus select and reset buttons,
/// anchored under the list.
/// </summary>
[MvxModalPresentation(WrapInNavigationController = true, ModalPresentationStyle = UIModalPresentationStyle.FullScreen)]
public class ProductFilterViewController : BaseListViewController<ProductFilterViewModel>
{
    private IMvxInteraction<ExpandCellArgs> _expandCellAnimation;
    private RoundedCornerButton _anchorButton;
    private RoundedCornerButton _anchorResetButton;
    protected readonly UIBarButtonItem _leftTitle;
    public override IEnumerable<ICellMapping> ViewModelMappings
    {
        get
        {
            var mapping = new List<ICellMapping>
            {
                new CellMapping<TotalProductsCellViewModel>(nameof(TotalProductsTableViewCell), UINib.FromName(nameof(TotalProductsTableViewCell), NSBundle.MainBundle)),
                new CellMapping<ExpandableFilterCellViewModel>(nameof(ExpandableFilterTableViewCell), UINib.FromName(nameof(ExpandableFilterTableViewCell), NSBundle.MainBundle))
            };
            // Extra cell mappings come from the theme, after the two built-in ones.
            mapping.AddRange(Theme.ProductFilterViewCellMappingValue);
            return mapping;
        }
    }

    public IMvxInteraction<ExpandCellArgs> ExpandCellAnimation
    {
        get => _expandCellAnimation;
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

    /// <summary>
    /// The list sits in the anchor-button layout, whose buttons are the select and reset buttons;
    /// the base takes its table.
    /// </summary>
    public override void LoadView()
    {
        var anchorView = (AnchorButtonWithResetTableView)UINib.FromName(nameof(AnchorButtonWithResetTableView), NSBundle.MainBundle).Instantiate(null, null)[0];
        TableView = anchorView.UITableView;
        _anchorButton = anchorView.Button;
        _anchorResetButton = anchorView.SecondaryButton;
        base.LoadView();
        View = anchorView;
    }

    protected override void ApplyBindings()
    {
        base.ApplyBindings();

        var set = this.CreateBindingSet<ProductFilterViewController, ProductFilterViewModel>();

        // Out: the reset bar item; it came with the page-sheet base, which this (no bottom-sheet) view model cannot take.

        set.Bind(this).For(v => v.ExpandCellAnimation).To(vm => vm.ExpandCellAnimation);
        set.Bind(this).For(v => v.NavigationItemTitle).To(vm => vm.ViewTitle);

        // Sets the titles before binding so the buttons are not empty on first show.
        _anchorButton.SetTitle(ViewModel?.AnchorButtonTitle, UIControlState.Normal);
        _anchorResetButton.SetTitle(ViewModel?.ResetButtonTitle, UIControlState.Normal);

        set.Bind(_anchorButton).For("Title").To(vm => vm.AnchorButtonTitle);
        set.Bind(_anchorResetButton).For("Title").To(vm => vm.ResetButtonTitle);

        set.Bind(_anchorButton).For(v => v.BindTap()).To(vm => vm.AnchorButtonCommand);
        set.Bind(_anchorResetButton).For(v => v.BindTap()).To(vm => vm.ClearAllComand);


        // The reset button shows only when the converter accepts the reset title; the right bar
        // item uses the same rule.
        set.Bind(_anchorResetButton).For(v => v.BindVisible()).To(vm => vm.ResetButtonTitle).WithConversion(new ShowResetButtonValueConverter());

        set.Apply();
    }

    /// <summary>
    /// Flips the tapped section and reloads its row inside one table update. When the animation
    /// ends the table scrolls so row 0 of section 0 is in the middle, and the view model is told.
    /// </summary>
    private void ExpandCell(object? sender, MvxValueEventArgs<ExpandCellArgs> vargs)
    {
        var args = vargs.Value;

        Action updateAction = () =>
        {
            TableView.BeginUpdates();
            // Out: the cell's own expanded height; the args carry no cell, only its update (UpdateCell).
            var oldSize = TableView.ContentSize;

            // Out: the cell's Update(newHeight); the row's update and reload below do it.
            args.UpdateCell?.Invoke();
            TableView.ReloadRows(new[] { NSIndexPath.FromRowSection(args.Index, 0) }, UITableViewRowAnimation.Automatic);

            Action callback = () =>
            {
                TableView.ScrollToRow(NSIndexPath.FromRowSection(0, 0), UITableViewScrollPosition.Middle, true);
                args.Callback?.Invoke();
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
