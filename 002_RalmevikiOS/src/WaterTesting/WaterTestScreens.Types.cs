// Types the water-test form screens (WaterTestCreateAccount, WaterTestLogin,
// WaterTestingCreatePoolProfile) name in their cell mappings that the first commit declares nowhere.
namespace Ralmevik.iOS.WaterTesting
{
    /// <summary>A cell view model the water-test form screens map a cell to; Core's view models list their own cell view models instead.</summary>
    public class TextEntryCTAViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel { }
}

namespace Ralmevik.iOS.InputText
{
    /// <summary>The cell the water-test form screens name for their text-entry rows; it binds nothing.</summary>
    [Foundation.Register(nameof(TextEntryCTACell))]
    public class TextEntryCTACell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public TextEntryCTACell() { }
        public TextEntryCTACell(System.IntPtr handle) : base(handle) { }
    }
}
