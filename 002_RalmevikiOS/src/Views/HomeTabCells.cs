// The cells and cell view models HomeTabViewController.cs maps.
namespace Ralmevik.iOS.Views
{
    /// <summary>A cell view model HomeTabViewController maps a cell to; it holds nothing the screen reads.</summary>
    public class AdviceCellViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel
    {
    }

    /// <summary>The cell HomeTabViewController names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(AdviceCell))]
    public class AdviceCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public AdviceCell()
        {
        }

        public AdviceCell(System.IntPtr handle) : base(handle)
        {
        }
    }

    /// <summary>A cell view model HomeTabViewController maps a cell to; it holds nothing the screen reads.</summary>
    public class OfflineMessageCellViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel
    {
    }

    /// <summary>The cell HomeTabViewController names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(OfflineMessageCell))]
    public class OfflineMessageCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public OfflineMessageCell()
        {
        }

        public OfflineMessageCell(System.IntPtr handle) : base(handle)
        {
        }
    }

    /// <summary>A cell view model HomeTabViewController maps a cell to; it holds nothing the screen reads.</summary>
    public class AnnouncementCellViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel
    {
    }

    /// <summary>The cell HomeTabViewController names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(AnnouncementCell))]
    public class AnnouncementCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public AnnouncementCell()
        {
        }

        public AnnouncementCell(System.IntPtr handle) : base(handle)
        {
        }
    }

    /// <summary>A cell view model HomeTabViewController maps a cell to; it holds nothing the screen reads.</summary>
    public class OneActionCellViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel
    {
    }

    /// <summary>The cell HomeTabViewController names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(OneActionCell))]
    public class OneActionCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public OneActionCell()
        {
        }

        public OneActionCell(System.IntPtr handle) : base(handle)
        {
        }
    }

    /// <summary>A cell view model HomeTabViewController maps a cell to; it holds nothing the screen reads.</summary>
    public class TwoActionCellViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel
    {
    }

    /// <summary>The cell HomeTabViewController names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(TwoActionCell))]
    public class TwoActionCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public TwoActionCell()
        {
        }

        public TwoActionCell(System.IntPtr handle) : base(handle)
        {
        }
    }

    /// <summary>A cell view model HomeTabViewController maps a cell to; it holds nothing the screen reads.</summary>
    public class SwitchPoolProfileOptionsCellViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel
    {
    }

    /// <summary>The cell HomeTabViewController names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(SwitchPoolProfileOptionCell))]
    public class SwitchPoolProfileOptionCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public SwitchPoolProfileOptionCell()
        {
        }

        public SwitchPoolProfileOptionCell(System.IntPtr handle) : base(handle)
        {
        }
    }

    /// <summary>A cell view model HomeTabViewController maps a cell to; it holds nothing the screen reads.</summary>
    public class PoolAndSpaManagerSingleChemicalCellViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel
    {
    }

    /// <summary>The cell HomeTabViewController names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(PoolAndSpaChemicalManagerCell))]
    public class PoolAndSpaChemicalManagerCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public PoolAndSpaChemicalManagerCell()
        {
        }

        public PoolAndSpaChemicalManagerCell(System.IntPtr handle) : base(handle)
        {
        }
    }

    /// <summary>A cell view model HomeTabViewController maps a cell to; it holds nothing the screen reads.</summary>
    public class CorrectBalanceLabelCellViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel
    {
    }

    /// <summary>The cell HomeTabViewController names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(CorrectBalanceLabelCell))]
    public class CorrectBalanceLabelCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public CorrectBalanceLabelCell()
        {
        }

        public CorrectBalanceLabelCell(System.IntPtr handle) : base(handle)
        {
        }
    }

    /// <summary>A cell view model HomeTabViewController maps a cell to; it holds nothing the screen reads.</summary>
    public class CorrectBalanceTabsCellViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel
    {
    }

    /// <summary>The cell HomeTabViewController names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(CorrectBalanceTabsCell))]
    public class CorrectBalanceTabsCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public CorrectBalanceTabsCell()
        {
        }

        public CorrectBalanceTabsCell(System.IntPtr handle) : base(handle)
        {
        }
    }

    /// <summary>A cell view model HomeTabViewController maps a cell to; it holds nothing the screen reads.</summary>
    public class CorrectBalanceHowToCellViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel
    {
    }

    /// <summary>The cell HomeTabViewController names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(CorrectBalanceHowToCell))]
    public class CorrectBalanceHowToCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public CorrectBalanceHowToCell()
        {
        }

        public CorrectBalanceHowToCell(System.IntPtr handle) : base(handle)
        {
        }
    }

    /// <summary>A cell view model HomeTabViewController maps a cell to; it holds nothing the screen reads.</summary>
    public class CaptionedHeaderCellViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel
    {
    }

    /// <summary>The cell HomeTabViewController names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(CaptionedHeaderCell))]
    public class CaptionedHeaderCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public CaptionedHeaderCell()
        {
        }

        public CaptionedHeaderCell(System.IntPtr handle) : base(handle)
        {
        }
    }

    /// <summary>A cell view model HomeTabViewController maps a cell to; it holds nothing the screen reads.</summary>
    public class SectionedPoolProfileCellViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel
    {
    }

    /// <summary>The cell HomeTabViewController names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(SectionedPoolProfileCell))]
    public class SectionedPoolProfileCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public SectionedPoolProfileCell()
        {
        }

        public SectionedPoolProfileCell(System.IntPtr handle) : base(handle)
        {
        }
    }

    /// <summary>A cell view model HomeTabViewController maps a cell to; it holds nothing the screen reads.</summary>
    public class PreWorkoutHeaderCellViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel
    {
    }

    /// <summary>The cell HomeTabViewController names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(PreWorkoutHeaderCell))]
    public class PreWorkoutHeaderCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public PreWorkoutHeaderCell()
        {
        }

        public PreWorkoutHeaderCell(System.IntPtr handle) : base(handle)
        {
        }
    }

    /// <summary>A cell view model HomeTabViewController maps a cell to; it holds nothing the screen reads.</summary>
    public class PostWorkoutHeaderCellViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel
    {
    }

    /// <summary>The cell HomeTabViewController names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(PostWorkoutHeaderCell))]
    public class PostWorkoutHeaderCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public PostWorkoutHeaderCell()
        {
        }

        public PostWorkoutHeaderCell(System.IntPtr handle) : base(handle)
        {
        }
    }

    /// <summary>A cell view model HomeTabViewController maps a cell to; it holds nothing the screen reads.</summary>
    public class HowToPostWorkoutCellViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel
    {
    }

    /// <summary>The cell HomeTabViewController names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(HowToPostWorkoutCell))]
    public class HowToPostWorkoutCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public HowToPostWorkoutCell()
        {
        }

        public HowToPostWorkoutCell(System.IntPtr handle) : base(handle)
        {
        }
    }

    /// <summary>A cell view model HomeTabViewController maps a cell to; it holds nothing the screen reads.</summary>
    public class WorkoutHeaderCellViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel
    {
    }

    /// <summary>The cell HomeTabViewController names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(WorkoutHeaderCell))]
    public class WorkoutHeaderCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public WorkoutHeaderCell()
        {
        }

        public WorkoutHeaderCell(System.IntPtr handle) : base(handle)
        {
        }
    }

    /// <summary>A cell view model HomeTabViewController maps a cell to; it holds nothing the screen reads.</summary>
    public class ApplyStepCellViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel
    {
    }

    /// <summary>The cell HomeTabViewController names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(ApplyStepCell))]
    public class ApplyStepCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public ApplyStepCell()
        {
        }

        public ApplyStepCell(System.IntPtr handle) : base(handle)
        {
        }
    }

    /// <summary>A cell view model HomeTabViewController maps a cell to; it holds nothing the screen reads.</summary>
    public class ProductAndRatioCellViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel
    {
    }

    /// <summary>The cell HomeTabViewController names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(ProductAndRatioCell))]
    public class ProductAndRatioCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public ProductAndRatioCell()
        {
        }

        public ProductAndRatioCell(System.IntPtr handle) : base(handle)
        {
        }
    }

    /// <summary>A cell view model HomeTabViewController maps a cell to; it holds nothing the screen reads.</summary>
    public class ChemicalCellViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel
    {
    }

    /// <summary>The cell HomeTabViewController names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(SpinLiteChemicalListCell))]
    public class SpinLiteChemicalListCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public SpinLiteChemicalListCell()
        {
        }

        public SpinLiteChemicalListCell(System.IntPtr handle) : base(handle)
        {
        }
    }

    /// <summary>A cell view model HomeTabViewController maps a cell to; it holds nothing the screen reads.</summary>
    public class WaterTestRangeCellViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel
    {
    }

    /// <summary>The cell HomeTabViewController names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(WaterTestRangeCell))]
    public class WaterTestRangeCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public WaterTestRangeCell()
        {
        }

        public WaterTestRangeCell(System.IntPtr handle) : base(handle)
        {
        }
    }

    /// <summary>A cell view model HomeTabViewController maps a cell to; it holds nothing the screen reads.</summary>
    public class PreWorkoutCellViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel
    {
    }

    /// <summary>The cell HomeTabViewController names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(PreWorkoutCell))]
    public class PreWorkoutCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public PreWorkoutCell()
        {
        }

        public PreWorkoutCell(System.IntPtr handle) : base(handle)
        {
        }
    }

    /// <summary>A cell view model HomeTabViewController maps a cell to; it holds nothing the screen reads.</summary>
    public class WorkoutCellViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel
    {
    }

    /// <summary>The cell HomeTabViewController names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(WorkoutCell))]
    public class WorkoutCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public WorkoutCell()
        {
        }

        public WorkoutCell(System.IntPtr handle) : base(handle)
        {
        }
    }

    /// <summary>A cell view model HomeTabViewController maps a cell to; it holds nothing the screen reads.</summary>
    public class WaterTestingRecommendationCellViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel
    {
    }

    /// <summary>The cell HomeTabViewController names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(WaterTestingRecommendationCell))]
    public class WaterTestingRecommendationCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public WaterTestingRecommendationCell()
        {
        }

        public WaterTestingRecommendationCell(System.IntPtr handle) : base(handle)
        {
        }
    }

    /// <summary>A cell view model HomeTabViewController maps a cell to; it holds nothing the screen reads.</summary>
    public class DownloadVirtualColorMatchingGuideCellViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel
    {
    }

    /// <summary>The cell HomeTabViewController names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(DownloadVirtualColorMatchingGuideCell))]
    public class DownloadVirtualColorMatchingGuideCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public DownloadVirtualColorMatchingGuideCell()
        {
        }

        public DownloadVirtualColorMatchingGuideCell(System.IntPtr handle) : base(handle)
        {
        }
    }

    /// <summary>A cell view model HomeTabViewController maps a cell to; it holds nothing the screen reads.</summary>
    public class TabPromptCellViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel
    {
    }

    /// <summary>The cell HomeTabViewController names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(TabPromptCell))]
    public class TabPromptCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public TabPromptCell()
        {
        }

        public TabPromptCell(System.IntPtr handle) : base(handle)
        {
        }
    }

    /// <summary>A cell view model HomeTabViewController maps a cell to; it holds nothing the screen reads.</summary>
    public class SortByArrowCellViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel
    {
    }

    /// <summary>The cell HomeTabViewController names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(SortByArrowCell))]
    public class SortByArrowCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public SortByArrowCell()
        {
        }

        public SortByArrowCell(System.IntPtr handle) : base(handle)
        {
        }
    }

    /// <summary>The cell HomeTabViewController names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(WorkoutHomeSectionHeader))]
    public class WorkoutHomeSectionHeader : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public WorkoutHomeSectionHeader()
        {
        }

        public WorkoutHomeSectionHeader(System.IntPtr handle) : base(handle)
        {
        }
    }
}
