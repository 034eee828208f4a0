using CoreGraphics;
using Ralmevik.Core.Models.Api.Models.Profile;
using Ralmevik.Core.ViewModels.MyPool;
using Ralmevik.iOS.Constants;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;
using System.Collections.Generic;
using UIKit;

namespace Ralmevik.iOS.Views
{
    /// <summary>
    /// List screen for visible pool problems: an add row, problem rows and section headers.
    /// </summary>
    public class SolveVisibleProblemsViewController : BaseListViewController<SolveVisibleProblemsViewModel>
    {
        public override IEnumerable<ICellMapping> ViewModelMappings
        {
            get
            {
                yield return new CellMapping<AddANewVisibleProblemCellViewModel, AddANewVisibleProblemCell>();
                yield return new CellMapping<VisibleProblemCellViewModel, VisibleProblemCell>();
                yield return new CellMapping<HomeTabSectionHeaderCellViewModel, HomeTabSectionHeaderCell>();
            }
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            // The loading header is dequeued by name, so it is registered once the table exists.
            TableView.RegisterNibForHeaderFooterViewReuse(nameof(LoadingSectionHeader));
        }
    }
}
