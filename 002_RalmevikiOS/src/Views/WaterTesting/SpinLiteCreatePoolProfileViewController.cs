using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.ViewModels.WaterTesting;
using Ralmevik.iOS.Extensions;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;
using MvvmCross.Commands;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using System;
using System.Collections.Generic;
using UIKit;

namespace Ralmevik.iOS.Views.WaterTesting
{
    /// <summary>
    /// Full-screen modal flow for creating a pool profile; its steps are shown as table cells.
    /// </summary>
    [MvvmCross.Platforms.Ios.Presenters.Attributes.MvxModalPresentation(ModalPresentationStyle = UIModalPresentationStyle.FullScreen, WrapInNavigationController = true)]
    public class SpinLiteCreatePoolProfileViewController : BaseListViewController<SpinLiteCreatePoolProfileViewModel>
    {
        public override IEnumerable<ICellMapping> ViewModelMappings
        {
            get
            {
                yield return new CellMapping<WaterTestDeviceRegistryCellViewModel, WaterTestDeviceRegistryCell>();
                yield return new CellMapping<WaterTestAccountCellViewModel, WaterTestAccountCell>();
                yield return new CellMapping<WaterTestPoolTypeCellViewModel, WaterTestPoolTypeCell>();
                yield return new CellMapping<WaterTestRegistry1CellViewModel, WaterTestRegistry1Cell>();
                yield return new CellMapping<AddPoolWaterTypeCellViewModel, AddPoolWaterTypeCell>();
                yield return new CellMapping<WaterTestRegistry2CellViewModel, WaterTestRegistry2Cell>();
                yield return new CellMapping<WaterTestServicesCellViewModel, WaterTestServicesCell>();
                yield return new CellMapping<WaterTestRegistry3CellViewModel, WaterTestRegistry3Cell>();
                yield return new CellMapping<WaterTestColesNetSoakingCellViewModel, WaterTestColesNetSoakingCell>();
                yield return new CellMapping<WaterTestRegistry4CellViewModel, WaterTestRegistry4Cell>();
                yield return new CellMapping<WaterTestFilterRecommendationCellViewModel, WaterTestFilterRecommendationCell>();
                yield return new CellMapping<WaterTestRegistry5CellViewModel, WaterTestRegistry5Cell>();
                yield return new CellMapping<WaterTestLabelCellViewModel, WaterTestLabelCell>();
                yield return new CellMapping<WaterTestComplaintTextSearchCellViewModel, WaterTestComplaintTextSearchCell>();
                yield return new CellMapping<WaterTestCaptionedInputCellViewModel, WaterTestCaptionedInputCell>();
                yield return new CellMapping<WaterTestTowelsCellViewModel, WaterTestTowelsCell>();
                yield return new CellMapping<WaterTestRegistry6CellViewModel, WaterTestRegistry6Cell>();
                yield return new CellMapping<WaterTestFilterChangeCellViewModel, WaterTestFilterChangeCell>();
            }
        }

        public SpinLiteCreatePoolProfileViewController()
        {
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            // Hooks the navigation bar button; the handler clears the data before closing.
            clearDataButton.TouchUpInside += CancelButton_TouchUpInside;
            this.SetTextForBarButtonItem(ViewModel.CancelDisplayText);
            NavigationItem.RightBarButtonItem = new UIBarButtonItem(clearDataButton);
            // The 48-point bottom inset keeps the last row from ending up under content at the
            // bottom edge.
            this.TableView.ContentInset = new UIEdgeInsets(0, 0, 48, 0);
            // Creating is turned off each time the view loads, so it can only be turned on again
            // later by the view model.
            ViewModel.CreatePoolProfileEnabled = false;
        }

        /// <summary>
        /// Order matters: the profile and customer data are cleared before the close command runs.
        /// </summary>
        private void CancelButton_TouchUpInside(object sender, EventArgs e)
        {
            ViewModel.ClearPoolProfile();
            ClearCustomer();
            ViewModel.ClosePoolProfile.Execute();
        }
    }
}
