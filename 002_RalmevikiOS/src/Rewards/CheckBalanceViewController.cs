/*
 * Full-screen balance check form of text and password entries, with a button laid over the table.
 * The button's title, command and visibility come from the view model. LoadView builds the button
 * once the base has made the table the view, and ApplyBindings wires it to the view model.
 */
using System.Collections.Generic;
using CoreGraphics;
using UIKit;
using Ralmevik.Core.ViewModels.Rewards;
using Ralmevik.iOS.Helpers;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using static Ralmevik.iOS.Constants.Character;
using Ralmevik.iOS.Account;

namespace Ralmevik.iOS.Rewards;

[MvxModalPresentation(ModalPresentationStyle = UIModalPresentationStyle.FullScreen, WrapInNavigationController = true)]
public class CheckBalanceViewController : BaseListViewController<CheckBalanceViewModel>
{
    private UIButton _anchorButton;

    public CheckBalanceViewController() { }

    public override IEnumerable<ICellMapping> ViewModelMappings => new ICellMapping[]
    {
        new CellMapping<Core.ViewModels.Cells.EntryCellViewModel, Views.Cells.EntryTableViewCell>(),
        new CellMapping<Core.ViewModels.Cells.PasswordEntryCellViewModel, Views.Cells.PasswordEntryTableViewCell>()
    };

    public override void LoadView()
    {
        base.LoadView();

        // Same frame as on the sign-up form: it starts 10 points left of the edge, is 20 points
        // narrower than the screen, and is one margin tall.
        _anchorButton = new UIButton(new CGRect(-10, 0, Platform.GetWidth() - 20, ApplicationHelper.Margin));

        View.AddSubview(_anchorButton);
    }

    protected override void ApplyBindings()
    {
        base.ApplyBindings();

        var set = this.CreateBindingSet<CheckBalanceViewController, CheckBalanceViewModel>();

        // The converter decides visibility from the list items, here with "Submit" as its
        // parameter.
        set.Bind(_anchorButton).For(v => v.BindVisible()).To(vm => vm.ListItems).WithConversion<KeyboardVisibilityConverter>("Submit");
        set.Bind(_anchorButton).For(v => v.BindTitle()).To(vm => vm.AnchorButtonTitle);
        set.Bind(_anchorButton).To(vm => vm.AnchorButtonCommand);

        set.Apply();
    }
}
