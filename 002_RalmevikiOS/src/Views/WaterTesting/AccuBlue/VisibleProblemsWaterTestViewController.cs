using Ralmevik.Core.ViewModels.Base;
using Ralmevik.Core.ViewModels.WaterTesting;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Tools;
using Ralmevik.iOS.Tools.Constants;
using Ralmevik.iOS.Tools.Extensions;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.Tools.Views.Cells;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.StoreLocator;
using Ralmevik.SAL.ClientFramework.Data.WaterTesting;
using MvvmCross.Platforms.Ios.Binding.Views;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using UIKit;
using MvvmCross.Binding.BindingContext;

namespace Ralmevik.iOS.Views.WaterTesting.AccuBlue;

/// <summary>
/// A table-driven screen. Each item type in the view model's list is shown by the cell named
/// after it (the mappings below name none).
/// </summary>
public partial class VisibleProblemsWaterTestViewController : BaseListViewController<VisibleProblemsWaterTestViewModel>
{
    /// <summary>
    /// The headers, the algae choice and the problem toggles, each shown by the cell named after
    /// its cell view model.
    /// </summary>
    public override IEnumerable<ICellMapping> ViewModelMappings => new List<ICellMapping>
        {
        };
    private RoundedCornerButton _anchorButton;

    public override void ViewDidLoad()
    {
        base.ViewDidLoad();

        SetupDefaultCloseBarButton();

        if (Parent is BaseMvxNavigationViewController navigation)
        {
            navigation.NavigationItem.RightBarButtonItem = _cartButton;
        }
        else
        {
            NavigationItem.RightBarButtonItem = _cartButton;
        }
    }

    public override void LoadView()
    {
        base.LoadView();

        TableView.SeparatorStyle = UIKit.UITableViewCellSeparatorStyle.None;
        TableView.BackgroundColor = UIColor.Clear;

        // Button 1 Layout
        _anchorButton = new RoundedCornerButton
        {
            TranslatesAutoresizingMaskIntoConstraints = false
        };
        // The button is anchored to the view before it is added as a subview. The constraints set
        // after that refer to View, so they require the button to already be in the hierarchy.
        _anchorButton.AnchorView(View, BoxesDirection.Horizontal);
        View.AddSubview(_anchorButton);

        _anchorButton.PinEdge(NSLayoutAttribute.Bottom, View, NSLayoutAttribute.Bottom, -HUD.PaddingMedium);
        _anchorButton.CenterInSuperview(View, RelativeDirection.Horizontal);
        // The width is half of View's width, kept in step with View through a proportional
        // constraint.
        _anchorButton.WidthAnchor.ConstraintEqualTo(View.WidthAnchor, 0.5f).Active = true;
        _anchorButton.SetMinHeight(HUD.HeightXXXXLarge);

        // TableView Layout
        TableView.PinEdge(NSLayoutAttribute.Top, View, NSLayoutAttribute.Top, 0);
        TableView.PinEdge(NSLayoutAttribute.Left, View, NSLayoutAttribute.Left, 0);
        TableView.PinEdge(NSLayoutAttribute.Right, View, NSLayoutAttribute.Right, 0);
        // The table bottom sits above the button by the medium padding, so the last rows are never
        // hidden behind the button.
        TableView.PinEdge(NSLayoutAttribute.Bottom, _anchorButton, NSLayoutAttribute.Top, -HUD.PaddingMedium);
    }

    protected override void ApplyBindings()
    {
        if (ViewModel is null) return;

        var bindingSet = CreateBindingSet();

        bindingSet.Bind(_anchorButton).For("Title").To(vm => vm.AnchorButtonTitle).OneWay();

        // The base list controller binds the rows.
        base.ApplyBindings();

        // The command runs on tap. The TouchUpInside handler attached below is empty, so the
        // command alone does the work.
        bindingSet.Bind(_anchorButton).To(vm => vm.AnchorButtonCommand);

        bindingSet.Apply();

        _anchorButton.TouchUpInside += _anchorButton_TouchUpInside;
    }

    private void _anchorButton_TouchUpInside(object sender, EventArgs e)
    {
    }
}
