using System.Collections.Generic;
using Ralmevik.iOS.Tools.Helpers;

namespace Ralmevik.iOS.View.Checkout.SectionDataSource { }

namespace Ralmevik.iOS.Views.Checkout
{
    /// <summary>
    /// The modify-subscription dialog's rows whose cell is not named after their cell view model:
    /// none, every row is shown by the table cell of its view model's name.
    /// </summary>
    public static class ModifySubscriptionViewMappings
    {
        public static IEnumerable<ICellMapping> Mappings => new ICellMapping[0];
    }
}
