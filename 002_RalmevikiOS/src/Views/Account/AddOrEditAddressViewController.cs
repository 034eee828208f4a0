/*
 * Adds no behaviour of its own. The generic address base supplies everything, closed here over
 * AddOrEditAddressViewModel and the CustomerAddress DTO type.
 */
using Ralmevik.Core.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using Ralmevik.iOS.Tools;
using Ralmevik.iOS.View.Base;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.iOS.Views.Base;

namespace Ralmevik.iOS.Views.Account;

public class AddOrEditAddressViewController : BaseAddOrEditAddressViewController<AddOrEditAddressViewModel, Ralmevik.DTO.Salesforce.CustomerAddress>
{
}
