// The reuse key and CVV switch the card cell sets on its header rows.
using Foundation;

namespace Ralmevik.iOS.Views.Cells
{
    public partial class CreditCardHeaderTableViewCell
    {
        public static readonly NSString Key = new NSString(nameof(CreditCardHeaderTableViewCell));

        /// <summary>Whether header rows show the CVV entry; one value for every header row.</summary>
        public static bool ShowCvvField { get; set; }
    }
}
