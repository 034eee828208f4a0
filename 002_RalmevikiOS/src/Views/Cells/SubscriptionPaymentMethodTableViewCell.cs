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
        /// Binds card fields by name. The month label gets ExpirationDate and the year label gets
        /// ExpirationYear.
        /// </summary>
        protected override void ApplyBindings()
        {
            world.Bind(TitleLabel, "Text", nameof(SelectPaymentCellViewModel.Title));
            world.Bind(CardNumberLabel, "Text", nameof(SelectPaymentCellViewModel.Number));
            world.Bind(CardTypeLabel, "Text", nameof(SelectPaymentCellViewModel.Type));
            world.Bind(ExpirationMonthLabel, "Text", nameof(SelectPaymentCellViewModel.ExpirationDate));
            world.Bind(ExpirationYearLabel, "Text", nameof(SelectPaymentCellViewModel.ExpirationYear));
            // The button's selected state and caption come from the row, like the address cell.
            world.Bind(EditButton, "Selected", nameof(SelectPaymentCellViewModel.Selected));
            world.Bind(EditButton, "TitleLabel.Text", nameof(SelectPaymentCellViewModel.OptionText));
        }
    }
}
