/*
 * Passes a title and text with their System.Drawing colors straight to TitleTextCellViewModel,
 * adding nothing of its own.
 */
using System.Drawing;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class OrderSummaryContactHeaderCellViewModel : TitleTextCellViewModel
    {
        public OrderSummaryContactHeaderCellViewModel(string title, Color titleColor, string text, Color textColor) :
            base(title, titleColor, text, textColor)
        {
        }
    }
}
