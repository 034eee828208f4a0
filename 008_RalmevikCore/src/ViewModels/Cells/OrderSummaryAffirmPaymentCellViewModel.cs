/*
 * Formats the pay-as-low line once from a localized template and the monthly payment; the template
 * decides how the number is rounded and shown.
 */
using Ralmevik.Core.Tools;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class OrderSummaryAffirmPaymentCellViewModel : BaseCellViewModel
    {
        public string PayAsLow { get; }
        public string SelectAffirm => Strings.SelectAffirmAsPaymentMethod;

        public OrderSummaryAffirmPaymentCellViewModel(double monthlyPayment)
        {
            PayAsLow = string.Format(Strings.PayAsLow, monthlyPayment);
        }
    }
}
