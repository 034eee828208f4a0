// Types the shipping-address dialog (ShippingAddressDialogViewController) names in its cell
// mappings.
namespace Ralmevik.iOS.WaterTesting
{
    /// <summary>A cell view model the shipping-address dialog maps a cell to; Core lists its own cell view models instead.</summary>
    public class CheckBoxViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel { }

    /// <summary>The cell the shipping-address dialog names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(CheckBoxCell))]
    public class CheckBoxCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public CheckBoxCell() { }
        public CheckBoxCell(System.IntPtr handle) : base(handle) { }
    }
}
