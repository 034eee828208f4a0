/*
 * An address list screen that adds nothing to its generic list base. Its LoadView and
 * ApplyBindings overrides only call the base, so layout, cells and the list binding all come from
 * BaseAddressListViewController.
 */
using MvvmCross.Binding.BindingContext;
using UIKit;
using Ralmevik.iOS.Utilities;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Services;
using Ralmevik.Core.Services.Localization;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.Base;
using Foundation;
using Ralmevik.iOS.Tools.Helpers;
namespace Ralmevik.iOS.Views.Account;

public class AddressListViewController : BaseAddressListViewController<AddressListViewModel>
{
    UILabel _anchorMessageLabel;

    public override void LoadView()
    {
        base.LoadView();
    }

    /// <summary>
    /// This screen adds no bindings of its own.
    /// </summary>
    protected override void ApplyBindings()
    {
        base.ApplyBindings();
    }
}
