/*
 * Modal screen that shows the progress of a BLE scan: three labels and a CircularProgressView are
 * bound to the view model's texts and its ScanProgress value. The back button is hidden and
 * replaced with a Cancel item whose tap runs the view model's BackCommand, so leaving the screen
 * goes through the view model.
 */
using System;
using CoreGraphics;
using Foundation;
using Ralmevik.Core.ViewModels.Base;
using Ralmevik.Core.ViewModels.MyPool;
using Ralmevik.iOS.Cells;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.WaterTesting.AccuBlue;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using UIKit;

namespace Ralmevik.iOS.Views.MyPool
{
    [MvxModalPresentation(WrapInNavigationController = true)]
    [Register("BleScanProgressViewController")]
    public class BleScanProgressViewController : BaseViewController<BleScanProgressViewModel>
    {
        #region Iboutlets

        [Outlet]
        UILabel ProgressValue { get; set; }

        [Outlet]
        CircularProgressView ProgressView { get; set; }

        [Outlet]
        UILabel ScanningForDeviceText { get; set; }

        [Outlet]
        UILabel StayNearText { get; set; }

        #endregion

        #region Properties

        /// <summary>
        /// Turns off the base controller's cart icon for this screen.
        /// </summary>
        protected override bool ShowCartIcon => false;

        #endregion

        #region Methods

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            // Hidden without animation, before the Cancel item takes its place on the left.
            this.NavigationItem.SetHidesBackButton(true, false);

            // The item's title is whatever _preferenceKit returns for the key "Cancel".
            // BarbuttonCancelClick handles the tap.
            var cancelButton = new UIBarButtonItem(
                _preferenceKit.GetValue("Cancel"),
                UIBarButtonItemStyle.Plain,
                this.BarbuttonCancelClick
            );

            this.NavigationItem.SetLeftBarButtonItem(cancelButton, true);
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            var set = this.CreateBindingSet<BleScanProgressViewController, BleScanProgressViewModel>();

            set.Bind(ScanningForDeviceText).To(o => o.ScanningText);
            set.Bind(StayNearText).To(o => o.PleaseStayNearText);
            set.Bind(ProgressValue).To(o => o.ScanProgressText);
            // For picks ProgressPercent as the property on the custom progress view that receives
            // ScanProgress.
            set.Bind(this.ProgressView).For(v => v.ProgressPercent).To(x => x.ScanProgress);
            set.Apply();
        }

        void ReleaseDesignerOutlets()
        {
            if (ProgressValue != null)
            {
                ProgressValue.Dispose();
                ProgressValue = null;
            }

            if (ProgressView != null)
            {
                ProgressView.Dispose();
                ProgressView = null;
            }

            if (ScanningForDeviceText != null)
            {
                ScanningForDeviceText.Dispose();
                ScanningForDeviceText = null;
            }

            if (StayNearText != null)
            {
                StayNearText.Dispose();
                StayNearText = null;
            }
        }

        /// <summary>
        /// Runs BackCommand with a null parameter; the sender and event args are ignored.
        /// </summary>
        private void BarbuttonCancelClick(object sender, EventArgs e)
        {
            ViewModel.BackCommand.Execute(null);
        }
        #endregion
    }
}
