using MvvmCross.Platforms.Ios.Binding;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// Binding target of the product cell's stock label: the label shows the stock text it is given.
    /// </summary>
    public static class ProductTableViewCellBindings
    {
        public static string BindInStockOnline(this UILabel label) => MvxIosPropertyBinding.UILabel_Text;
    }
}
