/*
 * Adds nothing to the generic payment method base, which it closes over AddPaymentMethodViewModel.
 */
using Ralmevik.Core.ViewModels;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;
using Ralmevik.Core.ViewModels.Account;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using Ralmevik.iOS.Views.Base;

namespace Ralmevik.iOS.Views.Account;

/// <summary>
/// MvvmCross presents this screen modally, wrapped in a navigation controller of its own.
/// </summary>
[MvxModalPresentation(WrapInNavigationController = true)]
public class AddPaymentMethodViewController : BaseAddPaymentMethodViewController<AddPaymentMethodViewModel>
{
}
