using Foundation;
using Ralmevik.Core.Constants;
using Ralmevik.Core.Services.Interfaces;
using Ralmevik.Core.Tools;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.DTO.Models;
using Ralmevik.iOS.Tools.Extensions;
using Ralmevik.iOS.Views.Base;
using MvvmCross.Binding.BindingContext;
using Shiny;
using UIKit;

namespace Ralmevik.iOS.Views.Account
{
    /// <summary>
    /// Payment methods list, with the title flagging when a payment error needs action.
    /// </summary>
    public class PaymentMethodsViewController : BasePaymentMethodsViewController<PaymentMethodsViewModel>
    {

        private UILabel? _anchorMessageLabel;
        public override void LoadView()
        {
            UINib nibCell;
            base.LoadView();

            NavigationItem.LeftBarButtonItem = null;

            ScrollView.KeyboardDismissMode = UIScrollViewKeyboardDismissMode.Interactive;

            // The title is chosen once, when the view loads, so a later change to the payment
            // error flag does not update it.
            NavigationItem.Title = GlobalSetting.Instance.Entitlements.PaymentError ? "Payment Methods (Action Required)" : "Payment Methods";

            nibCell = UINib.FromName(nameof(ButtonTableViewCell), NSBundle.MainBundle);
            this.TableView.RegisterNibForCellReuse(nibCell, nameof(ButtonTableViewCell));

            nibCell = UINib.FromName(nameof(SubHeaderTableViewCell), NSBundle.MainBundle);
            this.TableView.RegisterNibForCellReuse(nibCell, nameof(SubHeaderTableViewCell));
            // The empty view prompts the user to add a payment method when the list has no rows.
            this.EmptyView.AnchorMessageLabel.Text = CoreConstants.EmptyListMessages.AddPaymentMethod;
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            var set = this.CreateBindingSet<PaymentMethodsViewController, PaymentMethodsViewModel>();
            set.Apply();
        }
    }
}
