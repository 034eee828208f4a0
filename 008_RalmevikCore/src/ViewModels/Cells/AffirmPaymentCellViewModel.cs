/*
 * Adds one bindable string to a payment-method cell. The second constructor fits a checkout
 * command to the base cell's shape. The base's card-delete callback runs the checkout command
 * instead, whatever identifier it receives. The selection test always answers false, and the
 * selected marker is hidden.
 */
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.ViewModels.Dialog;
using MvvmCross.Commands;
using MvvmCross.Navigation;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class AffirmPaymentCellViewModel : PaymentMethodCellViewModel
    {
        private string _affirmProp;

        public string AffirmProp { get => _affirmProp; set => RaiseAndSetIfChanged(ref _affirmProp, value); }

        /// <summary>
        /// Passes every argument through to the base unchanged.
        /// </summary>
        public AffirmPaymentCellViewModel(Ralmevik.DTO.Salesforce.CustomerPaymentInstrument paymentInstrument,
                                          System.Func<string, System.Threading.Tasks.Task> deleteCardFunction,
                                          System.Func<Ralmevik.DTO.Salesforce.PaymentCard, bool> isSelectedPaymentMethod,
                                          bool selectedPaymentmethodVisible)
            : base(paymentInstrument, deleteCardFunction, isSelectedPaymentMethod, selectedPaymentmethodVisible)
        {
        }

        /// <summary>The Affirm option checkout lists: choosing it runs the checkout command.</summary>
        public AffirmPaymentCellViewModel(Ralmevik.DTO.Salesforce.CustomerPaymentInstrument paymentInstrument, IMvxAsyncCommand checkoutCommand)
            : this(paymentInstrument, _ => checkoutCommand.ExecuteAsync(), _ => false, false)
        {
        }
    }
}
