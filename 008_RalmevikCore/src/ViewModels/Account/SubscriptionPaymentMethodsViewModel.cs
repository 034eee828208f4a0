using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System.Collections.Generic;

namespace Ralmevik.Core.ViewModels.Account
{
    /// <summary>
    /// Payment card list for a subscription; the card passed in is the one in use now.
    /// </summary>
    public class SubscriptionPaymentMethodsViewModel : PaymentMethodsViewModel, IMvxViewModel<PaymentCard, PaymentCard>
    {
        private PaymentCard _currentPaymentCard;

        /// <summary>
        /// Selection marks show only when the page title equals SelectText.
        /// </summary>
        protected override bool ShowSelection => PageTitle == SelectText;
        public override bool HandleSelection => SelectPaymentCommand.CanExecute();

        public void Prepare(PaymentCard parameter)
        {
            _currentPaymentCard = parameter;
        }

        public override void AddDetailCells(List<BaseCellViewModel> items)
        {
            base.AddDetailCells(items);
            // Drops the footer cell that the base adds, matched by reference.
            items.RemoveAll(x => x == FooterDantv);
        }
    }
}
