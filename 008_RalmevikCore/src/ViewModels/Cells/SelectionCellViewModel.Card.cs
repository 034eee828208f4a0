using System;
using System.Threading.Tasks;
using MvvmCross.Commands;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.ViewModels.Cells
{
    /// <summary>
    /// The selection row of a saved card: tapping it runs the owner's callback; the row's title
    /// is the card's title, also given as its header's payment method.
    /// </summary>
    public partial class SelectionCellViewModel
    {
        private readonly Func<SelectionCellViewModel, Task> _onSelect;

        public SelectionCellViewModel(Func<SelectionCellViewModel, Task> onSelect, PaymentCard card)
            : this(card?.CardType.GetCardTitle(card.NumberLastDigits), false, card?.IsSelected ?? false)
        {
            _onSelect = onSelect;
        }

        /// <summary>A row without a card; reset sets its starting state.</summary>
        public SelectionCellViewModel(Action<SelectionCellViewModel> reset)
            : this(string.Empty, false, false)
        {
            reset?.Invoke(this);
        }

        public bool IsSelected
        {
            get => Selected;
            set => SetSelected(value);
        }

        public SelectionHeader HeaderCell => new SelectionHeader { checkoutSelectionPaymentConsumer = Title };

        private IMvxAsyncCommand _selectCommand;
        public IMvxAsyncCommand SelectCommand => _selectCommand ??= new MvxAsyncCommand(
            () => _onSelect != null ? _onSelect(this) : Task.CompletedTask);

        /// <summary>The payment method the customer picked on this row.</summary>
        public class SelectionHeader
        {
            public string checkoutSelectionPaymentConsumer { get; set; }
        }
    }
}
