/*
 * Backs one applied gift card row in a payment list. The constructor formats the card number,
 * remaining balance and applied amount into display strings once. The remove command passes the
 * row's payment instrument to the callback the creator supplied. The row removes nothing itself:
 * the creator decides what removal means, and the command awaits it.
 */
using System;
using System.Threading.Tasks;
using Ralmevik.Core.Tools;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class GiftCardDetailCellViewModel : BaseCellViewModel
    {
        private string _cardIssuer;
        private string _balance;
        private string _applied;
        private string _expirationDate;

        #region Properties 

        /// <summary>
        /// Supplied by the creator and called with this row's payment instrument whenever the
        /// remove command runs.
        /// </summary>
        private readonly Func<OrderPaymentInstrument, Task> _removeCalback;

        public string CardIssuer
        {
            get => _cardIssuer;
            set => SetProperty(ref _cardIssuer, value);
        }

        public string Balance
        {
            get => _balance;
            set => SetProperty(ref _balance, value);
        }

        public string Applied
        {
            get => _applied;
            set => SetProperty(ref _applied, value);
        }

        public string ExpirationDate
        {
            get => _expirationDate;
            set => SetProperty(ref _expirationDate, value);
        }

        public OrderPaymentInstrument PaymentInstrument { get; set; }

        public IMvxAsyncCommand RemoveCommand { get; private set; }
        
        public string RemoveTitle => Strings.Remove;

        // The names the gift-card row binds by: the remove button's content and the card's own
        // details, from what the row holds.
        public ButtonContent DeleteButtonContent => new ButtonContent(RemoveTitle);
        public GiftCardDetailCellViewModel GiftCardInfo => this;

        #endregion

        public GiftCardDetailCellViewModel(OrderPaymentInstrument paymentInstrument, double balance,
            Func<OrderPaymentInstrument, Task> removeCallback)
        {
            PaymentInstrument = paymentInstrument;
            CardIssuer = PaymentInstrument.GiftCardNumber;
            // The remaining balance is the passed balance minus the amount applied to this card,
            // formatted with "F". With a balance of 50 and an applied amount of 20, the text ends
            // in "$30.00" in a culture with two default decimal digits.
            Balance = Strings.RemainingBalance + " $" + (balance - paymentInstrument.Amount).ToString("F");
            Applied = Strings.Applied + " $" + PaymentInstrument.Amount.ToString("F");
            RemoveCommand = new MvxAsyncCommand(RemoveCard);
            _removeCalback = removeCallback;
        }

        private Task RemoveCard()
        {
            return _removeCalback.Invoke(PaymentInstrument);
        }
    }
}
