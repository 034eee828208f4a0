namespace Ralmevik.Core.ViewModels.Cells
{
    /// <summary>
    /// The PayPal option in checkout's payment list; its button runs the screen's PayPalCheckoutCommand.
    /// </summary>
    public class PayPalCheckoutCellViewModel : BaseCellViewModel
    {
    }
}
