// Types the water-test screens (WaterTestInput, TreatmentPlan, TreatmentPlanDetail,
// WaterTestChemicalInfo) name in their cell mappings that the first commit declares nowhere.
namespace Ralmevik.iOS.WaterTesting
{
    /// <summary>A cell view model the water-test screens map a cell to; Core's view models list their own cell view models instead.</summary>
    public class LabelCTAViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel { }

    /// <summary>The cell the water-test screens names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(LabelCTACell))]
    public class LabelCTACell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public LabelCTACell() { }
        public LabelCTACell(System.IntPtr handle) : base(handle) { }
    }

    /// <summary>A cell view model the water-test screens map a cell to; Core's view models list their own cell view models instead.</summary>
    public class LinksViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel { }

    /// <summary>The cell the water-test screens names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(LinksCell))]
    public class LinksCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public LinksCell() { }
        public LinksCell(System.IntPtr handle) : base(handle) { }
    }

    /// <summary>A cell view model the water-test screens map a cell to; Core's view models list their own cell view models instead.</summary>
    public class ChemicalItemViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel { }

    /// <summary>The cell the water-test screens names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(ChemicalsCell))]
    public class ChemicalsCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public ChemicalsCell() { }
        public ChemicalsCell(System.IntPtr handle) : base(handle) { }
    }

    /// <summary>A cell view model the water-test screens map a cell to; Core's view models list their own cell view models instead.</summary>
    public class ExpandListViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel { }

    /// <summary>The cell the water-test screens names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(ExpandListCell))]
    public class ExpandListCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public ExpandListCell() { }
        public ExpandListCell(System.IntPtr handle) : base(handle) { }
    }

    /// <summary>A cell view model the water-test screens map a cell to; Core's view models list their own cell view models instead.</summary>
    public class CheckBoxViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel { }

    /// <summary>The cell the water-test screens names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(CheckBoxCell))]
    public class CheckBoxCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public CheckBoxCell() { }
        public CheckBoxCell(System.IntPtr handle) : base(handle) { }
    }

    /// <summary>A cell view model the water-test screens map a cell to; Core's view models list their own cell view models instead.</summary>
    public class PickerCTAViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel { }

    /// <summary>The cell the water-test screens names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(PickerCTACell))]
    public class PickerCTACell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public PickerCTACell() { }
        public PickerCTACell(System.IntPtr handle) : base(handle) { }
    }

    /// <summary>A cell view model the water-test screens map a cell to; Core's view models list their own cell view models instead.</summary>
    public class TextCTAViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel { }

    /// <summary>The cell the water-test screens names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(TextCTACell))]
    public class TextCTACell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public TextCTACell() { }
        public TextCTACell(System.IntPtr handle) : base(handle) { }
    }

    /// <summary>A cell view model the water-test screens map a cell to; Core's view models list their own cell view models instead.</summary>
    public class WaterTestResultNotesViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel { }

    /// <summary>The cell the water-test screens names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(WaterTestResultNotesCell))]
    public class WaterTestResultNotesCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public WaterTestResultNotesCell() { }
        public WaterTestResultNotesCell(System.IntPtr handle) : base(handle) { }
    }

    /// <summary>A cell view model the water-test screens map a cell to; Core's view models list their own cell view models instead.</summary>
    public class TipViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel { }

    /// <summary>The cell the water-test screens names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(TipCell))]
    public class TipCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public TipCell() { }
        public TipCell(System.IntPtr handle) : base(handle) { }
    }

    /// <summary>A cell view model the water-test screens map a cell to; Core's view models list their own cell view models instead.</summary>
    public class InfoCTAViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel { }

    /// <summary>The cell the water-test screens names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(InfoCTACell))]
    public class InfoCTACell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public InfoCTACell() { }
        public InfoCTACell(System.IntPtr handle) : base(handle) { }
    }

    /// <summary>A cell view model the water-test screens map a cell to; Core's view models list their own cell view models instead.</summary>
    public class WaterTestChemicalTypeViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel { }

    /// <summary>A cell view model the water-test screens map a cell to; Core's view models list their own cell view models instead.</summary>
    public class WaterTestCellViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel { }

    /// <summary>A cell view model the water-test screens map a cell to; Core's view models list their own cell view models instead.</summary>
    public class WaterTestInputDateViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel { }
}

namespace Ralmevik.iOS.Contact
{
    /// <summary>The cell WaterTestChemicalInfoViewController names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(WaterTestResultChemicalTypesCell))]
    public class WaterTestResultChemicalTypesCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public WaterTestResultChemicalTypesCell() { }
        public WaterTestResultChemicalTypesCell(System.IntPtr handle) : base(handle) { }
    }

    /// <summary>The cell WaterTestChemicalInfoViewController names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(WaterTestResultCell))]
    public class WaterTestResultCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public WaterTestResultCell() { }
        public WaterTestResultCell(System.IntPtr handle) : base(handle) { }
    }
}

namespace Ralmevik.iOS.InputText
{
    /// <summary>The cell WaterTestInputViewController names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(WaterTestInputDateCell))]
    public class WaterTestInputDateCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public WaterTestInputDateCell() { }
        public WaterTestInputDateCell(System.IntPtr handle) : base(handle) { }
    }
}
