/*
 * Passes everything to BaseListViewController. Both constructors and all three overrides only call
 * the base, and nothing here assigns the two protected anchor fields.
 */
using Airship.Net;
using CoreGraphics;
using Foundation;
using Ralmevik.Core.Services;
using Ralmevik.Core.Tools;
using Ralmevik.Core.ViewModels;
using Ralmevik.iOS.Tools;
using Ralmevik.iOS.Tools.Bindings;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.Tools.Notifications;
using Ralmevik.iOS.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Core;
using UIKit;
using MvvmCross;
using MvvmCross.Platforms.Ios.Presenters;
using Ralmevik.iOS.Tools.Constraints;
using Ralmevik.iOS.Tools.Style;
using Ralmevik.iOS.View.Base;

namespace Ralmevik.iOS.Views.Base;

public abstract class BasePaymentMethodsViewController<TViewModel> : BaseListViewController<TViewModel> where TViewModel : BaseListViewModel
{
    protected UIButton _achorButton;
    protected UIView _achorView;

    protected BasePaymentMethodsViewController()
    {
    }

    /// <summary>
    /// Hands the nib name to the list base, while the parameterless constructor leaves the base's
    /// default.
    /// </summary>
    public BasePaymentMethodsViewController(string nibName) : base(nibName)
    {
    }

    public override void LoadView()
    {
        base.LoadView();
    }

    public override void ViewDidLoad()
    {
        base.ViewDidLoad();
    }

    /// <summary>
    /// This base binds only the list; subclasses add their own bindings.
    /// </summary>
    protected override void ApplyBindings()
    {
        base.ApplyBindings();
    }
}
