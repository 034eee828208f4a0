using Foundation;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.iOS.Tools.Helpers;
using UIKit;

// The cell mapping AddedToCartDialogViewController names.
namespace Ralmevik.iOS.Cells.Calculator
{
    /// <summary>The added-to-cart sheet's product rows: a product cell view model shown by the product cell.</summary>
    public class CalculatorProductTableViewCellMapping : CellMapping<ProductCellViewModel>
    {
        public CalculatorProductTableViewCellMapping() : base(nameof(ProductCellViewModel), UINib.FromName("ProductTableViewCell", NSBundle.MainBundle))
        {
        }
    }
}
