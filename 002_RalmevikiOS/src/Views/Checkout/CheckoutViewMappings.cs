using System.Collections.Generic;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.Views.Cells;

namespace Ralmevik.iOS.Views.Checkout
{
    /// <summary>
    /// The order summary's rows whose cell is not named after their cell view model; every other
    /// row is shown by the table cell of its view model's name.
    /// </summary>
    public static class OrderSummaryViewMappings
    {
        public static IEnumerable<ICellMapping> Mappings => new ICellMapping[]
        {
            new CellMapping<CustomHorizontalSeparatorViewModel, CheckoutHorizontalSeparatorTableViewCell>(),
        };
    }

    /// <summary>
    /// The order confirmation's rows whose cell is not named after their cell view model: the
    /// payment and address details share one detail cell.
    /// </summary>
    public static class OrderConfirmationViewMappings
    {
        public static IEnumerable<ICellMapping> Mappings => new ICellMapping[]
        {
            new CellMapping<CustomHorizontalSeparatorViewModel, CheckoutHorizontalSeparatorTableViewCell>(),
            new CellMapping<OrderConfirmationDetailCellViewModel, OrderConfirmationDetailTableViewCell>(),
        };
    }
}
