/*
 * Full-screen sign-up form shown as a list of a header, text entries and password entries, with an
 * extra button laid over the table. The button's title, command and visibility come from the view
 * model. LoadView builds the button after the base has made the table the view, and ApplyBindings
 * wires it. The window tint is white while the screen is visible and is set back to the primary
 * color as it leaves.
 */
using System.Collections.Generic;
using CoreGraphics;
using UIKit;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.iOS.Helpers;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using MvvmCross.Platforms.Ios.Presenters.Attributes;

using static Ralmevik.iOS.Constants.Character;
using Ralmevik.Core.Tools.Constants;

namespace Ralmevik.iOS.Account;

[MvxModalPresentation(ModalPresentationStyle = UIModalPresentationStyle.FullScreen, WrapInNavigationController = true)]
public class CreateAccountViewController : BaseListViewController<CreateAccountViewModel>
{
    private UIButton _anchorButton;

    public CreateAccountViewController() { }

    public override IEnumerable<ICellMapping> ViewModelMappings => new ICellMapping[]
    {
        new CellMapping<Core.ViewModels.Cells.CreateAccountHeaderCellViewModel, Views.Cells.CreateAccountHeaderTableViewCell>(),
        new CellMapping<Core.ViewModels.Cells.EntryCellViewModel, Views.Cells.EntryTableViewCell>(),
        new CellMapping<Core.ViewModels.Cells.PasswordEntryCellViewModel, Views.Cells.PasswordEntryTableViewCell>(),
    };

    public override void LoadView()
    {
        base.LoadView();

        // On a screen 390 points wide this gives a 370-point button that starts 10 points left of
        // the view's edge and is one margin tall.
        _anchorButton = new UIButton(new CGRect(-10, 0, Platform.GetWidth() - 20, ApplicationHelper.Margin));

        // View is the table at this point, so the button becomes a subview of the table.
        View.AddSubview(_anchorButton);
    }

    protected override void ApplyBindings()
    {
        base.ApplyBindings();

        var set = this.CreateBindingSet<CreateAccountViewController, CreateAccountViewModel>();

        // The converter decides visibility from the list items and is given "Next" as its
        // parameter.
        set.Bind(_anchorButton).For(v => v.BindVisible()).To(vm => vm.ListItems).WithConversion<KeyboardVisibilityConverter>("Next");
        set.Bind(_anchorButton).For(v => v.BindTitle()).To(vm => vm.AnchorButtonTitle);
        set.Bind(_anchorButton).To(vm => vm.AnchorButtonCommand);

        set.Apply();
    }

    public override void ViewWillAppear(bool animated)
    {
        base.ViewWillAppear(animated);

        // The white tint is reset to the primary tint in ViewWillDisappear.
        Platform.GetCurrentUIWindow().TintColor = MvvmCross.Plugin.Color.Platforms.Ios.MvxColorExtensions.ToNativeColor(Colors.White);
    }

    public override void ViewWillDisappear(bool animated)
    {
        base.ViewWillDisappear(animated);

        Platform.GetCurrentUIWindow().TintColor = Constant.RalmevikGeorgianOne;
    }
}
