using Foundation;
using Ralmevik.Core.Constants;
using Ralmevik.Core.Services.Interfaces;
using Ralmevik.Core.Tools;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.DTO.Models;
using Ralmevik.iOS.Tools.Extensions;
using Ralmevik.iOS.Views.Base;
using Ralmevik.iOS.Views.Cells;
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

            TableView.KeyboardDismissMode = UIScrollViewKeyboardDismissMode.Interactive;

            // The title is the view model's (bound by the base); Core keeps no payment error flag.

            nibCell = UINib.FromName(nameof(ButtonTableViewCell), NSBundle.MainBundle);
            this.TableView.RegisterNibForCellReuse(nibCell, nameof(ButtonTableViewCell));

            // The empty-state row (Core's) prompts the user to add a payment method when the list
            // has no rows; the add button below the list does the same otherwise.
            _achorButton = new Ralmevik.iOS.CustomControls.RoundedCornerButton();
            View.AddSubview(_achorButton);
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            var set = this.CreateBindingSet<PaymentMethodsViewController, PaymentMethodsViewModel>();
            set.Bind(_achorButton).For("Title").To(vm => vm.AnchorButtonTitle);
            set.Bind(_achorButton).To(vm => vm.AnchorButtonCommand);
            set.Bind(_achorButton).For(v => v.Hidden).To(vm => vm.AnchorViewVisible).WithConversion(new Ralmevik.iOS.Views.Cells.InvertedBoolConverter());
            set.Apply();
        }
    }
}
