/*
 * Modal login screen for the water test flow whose rows are heading, subheading, text and input
 * cells.
 */
using Ralmevik.Core.ViewModels.WaterTesting;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;
using System.Collections.Generic;
using UIKit;

namespace Ralmevik.iOS.Views.WaterTesting
{
    /// <summary>
    /// Login screen used in the water test.
    /// </summary>
    [MvvmCross.Platforms.Ios.Presenters.Attributes.MvxModalPresentation(WrapInNavigationController = true)]
    public class SpinLiteWaterTestLoginViewController : BaseListViewController<SpinLiteWaterTestLoginViewModel>
    {
        public SpinLiteWaterTestLoginViewController()
        {
        }

        /// <summary>
        /// Each of the four row view model types maps to its own cell class.
        /// </summary>
        public override IEnumerable<ICellMapping> ViewModelMappings
        {
            get
            {
                yield return new CellMapping<AforeHeadingCellViewModel, AforeHeadingCell>();
                yield return new CellMapping<AforeSubheadingCellViewModel, AforeSubheadingCell>();
                yield return new CellMapping<AforeTextCellViewModel, AforeTextCell>();
                yield return new CellMapping<AforeInputCellViewModel, AforeTextInputCell>();
            }
        }
    }
}
