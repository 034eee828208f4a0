/*
 * Collection card summarising one water test type's history. It shows a colour bar, the type
 * title, a graph, and either an ideal icon and range label or a not-ideal icon and label.
 * AreAllTestResultsIdeal drives four visibility bindings, two through the plain converter and two
 * through the inverted one: true shows the ideal pair, and false shows the not-ideal pair.
 * LayoutSubviews repaints the fixed colours and rounds both icons on every layout pass, and a tap
 * anywhere on the card runs NavigateCommand. It binds to WaterTestCardCellViewModel, the same view
 * model type the summary card cell uses.
 */
using CoreAnimation;
using CoreGraphics;
using Foundation;
using Ralmevik.Core.Extensions;
using Ralmevik.Core.Strings;
using Ralmevik.Core.ViewModel.WaterTest;
using Ralmevik.Core.ViewModels.Cells;
using MvvmCross.Plugin.Visibility;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Extensions;
using Ralmevik.iOS.Resources;
using Ralmevik.iOS.Reusable;
using Ralmevik.iOS.ViewModels;
using Ralmevik.iOS.Views.Base;
using MvvmCross.Commands;
using UIKit;
using Prisatix.MAUI.Abstractions;
using MvvmCross.Binding.BindingContext;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("WaterTestHistoryListCollectionViewCell")]
    public class WaterTestHistoryListCollectionViewCell : BaseCardCollectionViewCell
    {
        #region Static Methods

        /// <summary>
        /// Runs once, the first time the type is used, and only writes a debug trace.
        /// </summary>
        static WaterTestHistoryListCollectionViewCell()
        {

            System.Diagnostics.Debug.WriteLine("WaterTestHistoryListCollectionViewCell registered");
        }

        #endregion
        #region Layout
        /// <summary>
        /// Colours and radii are set here rather than in Setup, so the radii use the icon frames
        /// after layout has sized them; this runs again on each layout pass.
        /// </summary>
        public override void LayoutSubviews()
        {
            base.LayoutSubviews();
            SeeDetailsView.BackgroundColor = ColorUtil.HexToColor(ColorUtil.Concrete);
            NotIdealIconView.BackgroundColor = ColorUtil.HexToColor(ColorUtil.Monarch);
            IdealIconView.BackgroundColor = ColorUtil.HexToColor(ColorUtil.Aqua);

            // Half the height makes the icon a circle: a 12-point-tall icon gets radius 6.
            // MasksToBounds then clips the background colour to that circle.
            NotIdealIconView.Layer.CornerRadius = NotIdealIconView.Frame.Height / 2;
            NotIdealIconView.Layer.MasksToBounds = true;

            IdealIconView.Layer.CornerRadius = IdealIconView.Frame.Height / 2;
            IdealIconView.Layer.MasksToBounds = true;
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            var set = this.CreateBindingSet<WaterTestHistoryListCollectionViewCell, WaterTestCardCellViewModel>();

            // The tap gesture covers the whole cell, not just the See Details view.
            set.Bind(this).For(b => b.BindTapGesture()).To(vm => vm.NavigateCommand);
            set.Bind(ColorBar).For("BackgroundColor").To(vm => vm.WaterTestGraphVM.WaterTestTypeColor).WithConversion(new BackgroundCodeRiskColorValueConverter());
            set.Bind(WaterTestTypeLabel).For("Text").To(vm => vm.WaterTestGraphVM.WaterTestTypeTitle);
            // MvxVisibilityValueConverter maps true to visible, so the ideal icon shows only when
            // every result is ideal.
            set.Bind(IdealIconView).For("Visibility").To(vm => vm.AreAllTestResultsIdeal).WithConversion(new MvxVisibilityValueConverter());
            // The inverted converter maps true to hidden, so this icon shows only when at least
            // one result is not ideal.
            set.Bind(NotIdealIconView).For("Visibility").To(vm => vm.AreAllTestResultsIdeal).WithConversion(new MvxInvertedVisibilityValueConverter());
            // The range label follows the ideal icon, and the not-ideal label below follows the
            // not-ideal icon.
            set.Bind(IdealRangeLabel).For("Visibility").To(vm => vm.AreAllTestResultsIdeal).WithConversion(new MvxVisibilityValueConverter());
            set.Bind(NotIdealLabel).For("Visibility").To(vm => vm.AreAllTestResultsIdeal).WithConversion(new MvxInvertedVisibilityValueConverter());
            // The graph receives the month's graph: its ranges, labels and data points.
            set.Bind(WaterTestGraph).For("Source").To(vm => vm.WaterTestGraphVM);

            set.Apply();
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Disposes the eight outlets and sets each to null, so a second call finds nothing to
        /// release.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if(ColorBar != null)
            {
                ColorBar.Dispose();
                ColorBar = null;
            }
            if(IdealIconView != null)
            {
                IdealIconView.Dispose();
                IdealIconView = null;
            }
            if(IdealRangeLabel != null)
            {
                IdealRangeLabel.Dispose();
                IdealRangeLabel = null;
            }
            if(NotIdealIconView != null)
            {
                NotIdealIconView.Dispose();
                NotIdealIconView = null;
            }
            if(NotIdealLabel != null)
            {
                NotIdealLabel.Dispose();
                NotIdealLabel = null;
            }
            if(SeeDetailsView != null)
            {
                SeeDetailsView.Dispose();
                SeeDetailsView = null;
            }
            if(WaterTestGraph != null)
            {
                WaterTestGraph.Dispose();
                WaterTestGraph = null;
            }
            if(WaterTestTypeLabel != null)
            {
                WaterTestTypeLabel.Dispose();
                WaterTestTypeLabel = null;
            }
        }
        [Outlet]
        UILabel WaterTestTypeLabel {get;set;}
        [Outlet]
        WaterTestHistoryGraphView WaterTestGraph {get;set;}
        [Outlet]
        UIView SeeDetailsView {get;set;}
        [Outlet]
        UILabel NotIdealLabel {get;set;}
        [Outlet]
        UIView NotIdealIconView {get;set;}
        [Outlet]
        UILabel IdealRangeLabel {get;set;}
        [Outlet]
        UIView IdealIconView {get;set;}
        [Outlet]
        UIView ColorBar {get;set;}
        #endregion
    }
}
