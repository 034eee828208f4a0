/*
 * Child-presented list of treatment plans bound to the PlanTableView outlet. The cell mappings
 * cover icon cards, announcements, profile switch options, the colour matching guide and text
 * rows. ApplyBindings registers the water test, loading and validation section headers, then loads
 * each mapped cell's nib once.
 */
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
    [Register("TreatmentPlanListViewController")]
    [MvvmCross.Platforms.Ios.Presenters.Attributes.MvxChildPresentation()]
    public class TreatmentPlanListViewController : BaseListViewController<TreatmentPlanListViewModel>
    {
        [Outlet]
        UIKit.UITableView PlanTableView { get; set; }

        /// <summary>
        /// The storyboard outlet is the table the base list code uses.
        /// </summary>
        public override UITableView TableView => PlanTableView;

        public override IEnumerable<ICellMapping> ViewModelMappings
        {
            get
            {
                // A plan of the month shows as an icon card (IconCardCellViewModel); the month
                // picker (DateDropdownCellViewModel) finds its cell by name.
                yield return new CellMapping<Ralmevik.Core.ViewModels.Cells.IconCardCellViewModel, Ralmevik.iOS.Views.Cells.IconCardTableViewCell>();
                yield return new CellMapping<AnnouncementCellViewModel, AnnouncementCell>();
                yield return new CellMapping<SwitchPoolProfileOptionsCellViewModel, SwitchPoolProfileOptionCell>();
                yield return new CellMapping<DownloadVirtualColorMatchingGuideCellViewModel, DownloadVirtualColorMatchingGuideCell>();
                yield return new CellMapping<AforeTextCellViewModel, AforeTextCell>();
            }
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();
            // All three header nibs are registered under their type names before the table asks
            // for section headers.
            TableView.RegisterNibForHeaderFooterViewReuse(nameof(WaterTestSectionHeader));
            TableView.RegisterNibForHeaderFooterViewReuse(nameof(LoadingSectionHeader));
            TableView.RegisterNibForHeaderFooterViewReuse(nameof(ValidationSectionHeader));

            // Loads each mapping's nib and reads its first view, then discards the result, so only
            // the loading has an effect. A mapping without a nib is skipped.
            foreach (var viewModelMapping in ViewModelMappings)
            {
                viewModelMapping.GetNib()?.GetItem<UIView>(0);
            }
        }

        /// <summary>
        /// Disposes the table outlet and clears the property when it is set.
        /// </summary>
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
