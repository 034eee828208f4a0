/*
 * Reuses the payment-methods list to pick a card for a subscription: Prepare takes the card in
 * use, and the select command closes the screen returning that same card. Selection marks show
 * only when ViewTitle equals Strings.Select.
 */
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System.Collections.Generic;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools;

namespace Ralmevik.Core.ViewModels.Account
{
    public class SubscriptionPaymentMethodsViewModel : PaymentMethodsViewModel, IMvxViewModel<PaymentCard, PaymentCard>
    {
        private PaymentCard _currentPaymentCard;
        private IMvxAsyncCommand _selectPaymentCommand;

        public SubscriptionPaymentMethodsViewModel(IAggregatedServices aggregatesServices) : base(aggregatesServices) { }

        /// <summary>
        /// Closes the screen with the card in use as its result.
        /// </summary>
        public IMvxAsyncCommand SelectPaymentCommand => _selectPaymentCommand ??= new MvxAsyncCommand(() => NavigationService.Close<PaymentCard>(this, _currentPaymentCard));
        /// <summary>
        /// Always null, so the RemoveAll in AddDetailCells drops every null entry from the list
        /// once the base cells are added.
        /// </summary>
        private BaseCellViewModel FooterDantv => null;

        protected override bool ShowSelection => ViewTitle == Strings.Select;
        public override bool HandleSelection => SelectPaymentCommand.CanExecute();

        /// <summary>
        /// If Prepare is never called, the select command closes with a null card.
        /// </summary>
        public void Prepare(PaymentCard parameter)
        {
            _currentPaymentCard = parameter;
        }

        public override void AddDetailCells(List<BaseCellViewModel> items)
        {
            base.AddDetailCells(items);
            items.RemoveAll(x => x == FooterDantv);
        }
    }
}
