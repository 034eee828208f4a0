/*
 * A header cell whose Info is a fixed English notice that signing in is required for the
 * subscription area.
 */
namespace Ralmevik.Core.ViewModels.Cells
{
    public class SubscriptionLoginHeaderCellViewModel : BaseCellViewModel
    {
        public string Info
        {
            get => "You are required to be signed into Ralmevik to access the Subscription Center";
        }
    }
}
