using Foundation;
using UIKit;
using Ralmevik.iOS.DataSources;

namespace Ralmevik.iOS.Views.Checkout
{
    public partial class CheckoutPaymentViewController
    {
        /// <summary>The table's source the cell factory made in ViewDidLoad.</summary>
        private PolymorphicTableViewSource WrappedDataSource { get; set; }

        [Outlet]
        UIActivityIndicatorView Loader { get; set; }

        [Outlet]
        UIBarButtonItem BackButton { get; set; }
    }
}
