/*
 * Shows one selectable address row: title, name and two address lines go to labels, and the edit
 * button takes its caption and selected state from the row's SelectAddressCellViewModel.
 */
using Foundation;
using UIKit;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using Ralmevik.Core.ViewModels.Subscriptions;
using Ralmevik.iOS.Constants;

namespace Ralmevik.iOS.Views.Cells
{
    public partial class SubscriptionAddressTableViewCell : View.Base.BaseTableViewCell
    {
        protected override void ApplyBindings()
        {
            // Target names are plain strings and source names use nameof, so only the source side
            // is compile-checked.
            world.Bind(TitleLabel, "Text", nameof(SelectAddressCellViewModel.Title));
            world.Bind(AddressNameLabel, "Text", nameof(SelectAddressCellViewModel.Name));
            world.Bind(AddressLine1Label, "Text", nameof(SelectAddressCellViewModel.Line1));
            world.Bind(AddressLine2Label, "Text", nameof(SelectAddressCellViewModel.Line2));
            // Binding the button's title lets the row supply the button caption.
            world.Bind(EditButton, "Title", nameof(SelectAddressCellViewModel.OptionText));
            world.Bind(EditButton, "Selected", nameof(SelectAddressCellViewModel.Selected));
        }
    }
}
