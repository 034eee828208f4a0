// Types AddressSuggestionViewController.cs names in its cell mappings that the first commit declares nowhere.
namespace Ralmevik.iOS.Account
{
    /// <summary>The cell AddressSuggestionViewController names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(AddressSuggestionCell))]
    public class AddressSuggestionCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public AddressSuggestionCell() { }
        public AddressSuggestionCell(System.IntPtr handle) : base(handle) { }
    }

    /// <summary>A cell view model AddressSuggestionViewController maps a cell to; Core's view model lists its own cell view models instead.</summary>
    public class AddressSuggestionCellModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel { }
}
