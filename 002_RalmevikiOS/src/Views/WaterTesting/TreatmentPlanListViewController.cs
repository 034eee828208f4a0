using Foundation;
using Ralmevik.Core.Models.Api.Models.Profile;
using Ralmevik.Core.ViewModels;
using Ralmevik.Core.ViewModels.WaterTesting;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;
using System.Collections.Generic;
using UIKit;

namespace Ralmevik.iOS.Views.WaterTesting
{
    /// <summary>
    /// Child screen that lists treatment plans and related pool and spa cells inside a designer
    /// table.
    /// </summary>
    [Register("TreatmentPlanListViewController")]
    [MvvmCross.Platforms.Ios.Presenters.Attributes.MvxChildPresentation()]
    public class TreatmentPlanListViewController : BaseListViewController<TreatmentPlanListViewModel>
    {
        [Outlet]
        UIKit.UITableView PlanTableView { get; set; }

        public override UITableView TableView => PlanTableView;

        public override IEnumerable<ICellMapping> ViewModelMappings
        {
            get
            {
                yield return new CellMapping<PoolAndSpaChemicalManagerCellViewModel, PoolAndSpaChemicalManagerCell>();
                yield return new CellMapping<TreatmentPlanCellViewModel, TreatmentPlanCell>();
                yield return new CellMapping<TreatmentPlanContainerCellViewModel, TreatmentPlanContainerCell>();
                yield return new CellMapping<PoolAndSpaOpenPoolProfileCellViewModel, PoolAndSpaOpenPoolProfileCell>();
                yield return new CellMapping<WaterTestShareViewModel, WaterTestShare>();
                yield return new CellMapping<HtmlInformationalCellViewModel, HtmlInformationalCell>();
                yield return new CellMapping<HowTuCorrectCellViewModel, HowTuCorrectCell>();
                yield return new CellMapping<AnnouncementCellViewModel, AnnouncementCell>();
                yield return new CellMapping<WaterTestNewBalanceCellViewModel, WaterTestNewBalanceCell>();
                yield return new CellMapping<TreatmentDosageCellViewModel, TreatmentDosageCell>();
                yield return new CellMapping<SwitchPoolProfileOptionsCellViewModel, SwitchPoolProfileOptionCell>();
                yield return new CellMapping<PoolAndSpaViewAllCellViewModel, PoolAndSpaViewAllCell>();
                yield return new CellMapping<PoolAndSpaViewAllHeaderCellViewModel, PoolAndSpaViewAllHeaderCell>();
                yield return new CellMapping<DownloadVirtualColorMatchingGuideCellViewModel, DownloadVirtualColorMatchingGuideCell>();
                yield return new CellMapping<PoolCareSpinGolfWhiteCellViewModel, PoolCareSpinGolfWhiteCell>();
                yield return new CellMapping<PoolCareSpinGolfYellowCellViewModel, PoolCareSpinGolfYellowCell>();
                yield return new CellMapping<PoolCareSpinGolfGreenCellViewModel, PoolCareSpinGolfGreenCell>();
                yield return new CellMapping<AforeSubheadingWithBackgroundHeaderCellViewModel, AforeSubheadingWithBackgroundHeaderCell>();
                yield return new CellMapping<AforeTextCellViewModel, AforeTextCell>();
                yield return new CellMapping<AforeTextLinkCellViewModel, AforeTextLinkCell>();
            }
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();
            // These three header types are dequeued by name and must be registered before the
            // table asks for headers.
            TableView.RegisterNibForHeaderFooterViewReuse(nameof(WaterTestSectionHeader));
            TableView.RegisterNibForHeaderFooterViewReuse(nameof(LoadingSectionHeader));
            TableView.RegisterNibForHeaderFooterViewReuse(nameof(ValidationSectionHeader));

            // Loads each cell nib once and reads its first view, so nib loading happens here
            // rather than on first scroll. A mapping with no nib is skipped.
            foreach (var viewModelMapping in ViewModelMappings)
            {
                viewModelMapping.GetNib()?.GetItem<UIView>(0);
            }
        }

        private void ReleaseDesignerOutlets()
        {
            if (PlanTableView != null)
            {
                PlanTableView.Dispose();
                PlanTableView = null;
            }
        }
    }
}
