/*
 * Shows one payment card as a selectable row: title, card number text, card type and expiry month
 * and year go to labels, and the edit button's selected state and caption follow the row's
 * SubscriptionPaymentMethodCellViewModel.
 */
using System;
using Foundation;
using UIKit;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using Ralmevik.Core.ViewModels.Orders;
using Ralmevik.Core.Models.Orders;
using Ralmevik.Models;
using MvvmCross.Binding.iOS.Views;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.Subscriptions;
using Ralmevik.Core;

namespace Ralmevik.iOS.Views.Cells
{
    public partial class SubscriptionPaymentMethodTableViewCell : View.Base.BaseTableViewCell
    {
        /// <summary>
        /// Binds card fields by name. The month label gets ExpirationMonthText and the year label gets
        /// ExpirationYearText.
        /// </summary>
        CellBinder world => new CellBinder(this);

        /// <summary>
        /// Every call reads world, which builds a new CellBinder on each access, so no binder
        /// instance is shared between calls.
        /// </summary>
        protected override void ApplyBindings()
        {
            world.Bind(TitleLabel, "Text", nameof(SubscriptionPaymentMethodCellViewModel.Title));
            world.Bind(CardNumberLabel, "Text", nameof(SubscriptionPaymentMethodCellViewModel.CardNumberText));
            world.Bind(CardTypeLabel, "Text", nameof(SubscriptionPaymentMethodCellViewModel.CardTypeText));
            world.Bind(ExpirationMonthLabel, "Text", nameof(SubscriptionPaymentMethodCellViewModel.ExpirationMonthText));
            world.Bind(ExpirationYearLabel, "Text", nameof(SubscriptionPaymentMethodCellViewModel.ExpirationYearText));
            world.Bind(EditButton, "Selected", nameof(SubscriptionPaymentMethodCellViewModel.Selected));
            // The caption path goes through the button's TitleLabel to its Text, unlike the
            // button-level Title used by the address cell.
            world.Bind(EditButton, "TitleLabel.Text", nameof(SubscriptionPaymentMethodCellViewModel.ButtonTitle));
        }
    }
}
