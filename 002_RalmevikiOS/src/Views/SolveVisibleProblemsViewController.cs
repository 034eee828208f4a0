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
    /// List screen for visible pool problems: a description, problem rows, the store locator row
    /// and tip rows, each shown by the cell named after its cell view model.
    /// </summary>
    public class SolveVisibleProblemsViewController : BaseListViewController<SolveVisibleProblemsViewModel>
    {

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            // The loading header is dequeued by name, so it is registered once the table exists.
            TableView.RegisterNibForHeaderFooterViewReuse(nameof(LoadingSectionHeader));
        }
    }
}
