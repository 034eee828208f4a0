/*
 * Shows one water test summary card. Setup, which the base runs when the nib wakes, whitens the
 * cell, makes the image wrapper round and gives the ideal caption a translated default.
 * ApplyBindings then ties the outlets to the view model. A tap runs NavigateCommand, the colour
 * bar takes the test type colour through a converter, and the graph view gets the whole graph view
 * model as its Source. ReleaseDesignerOutlets disposes each outlet.
 */
using CoreAnimation;
using Prisatix.MAUI.Abstractions;
using Foundation;
using Ralmevik.Core.Extensions;
using Ralmevik.Core.Strings;
using Ralmevik.Core.ViewModel.WaterTest;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Extensions;
using Ralmevik.iOS.Resources;
using Ralmevik.iOS.Reusable;
using Ralmevik.iOS.ViewModels;
using Ralmevik.iOS.Views.Base;
using MvvmCross.Commands;
using UIKit;
using MvvmCross.Binding.BindingContext;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// Collection cell for a water test summary card, bound to a WaterTestCardCellViewModel; the drop
    /// shadow comes from BaseCardCollectionViewCell.
    /// </summary>
    [Register("WaterTestCardCollectionViewCell")]
    public class WaterTestCardCollectionViewCell : BaseCardCollectionViewCell
    {
        #region Static Methods

        /// <summary>
        /// Runs once, the first time the type is used, and only writes a debug trace.
        /// </summary>
        static WaterTestCardCollectionViewCell()
        {

            System.Diagnostics.Debug.WriteLine("WaterTestCardCollectionViewCell registered");
        }

        #endregion

        #region Protected Methods

        protected override void Setup()
        {
            base.Setup();

            BackgroundColor = UIColor.White;

            // A corner radius of half the width turns a square wrapper into a circle: a
            // 40-point-wide wrapper gets radius 20. The frame is read once, at Setup, so a later
            // resize does not update the radius.
            ImageWrapper.Layer.CornerRadius = ImageWrapper.Frame.Width / 2;

            // This translated text is only a starting value; ApplyBindings binds the same label to
            // the graph view model's IdealLabel.
            IdealLabel.Text = "YourReadingIdealText".Translate();
            IdealLabel.TextColor = ColorUtil.HexToColor(ColorUtil.Graphite);
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            var set = this.CreateBindingSet<WaterTestCardCollectionViewCell, WaterTestCardCellViewModel>();

            // The tap gesture is bound on the whole cell, so a tap anywhere on the card runs
            // NavigateCommand.
            set.Bind(this).For(b => b.BindTapGesture()).To(vm => vm.NavigateCommand);
            set.Bind(ColorBar).For("BackgroundColor").To(vm => vm.WaterTestGraphVM.WaterTestTypeColor).WithConversion(new BackgroundCodeRiskColorValueConverter());
            set.Bind(IdealLabel).For("Text").To(vm => vm.WaterTestGraphVM.IdealLabel);
            // WithFallback(0) gives the binding a value of 0 to use when MonthRange cannot be
            // resolved; the pool title below does the same.
            set.Bind(MonthRangeLabel).For("Text").To(vm => vm.MonthRange).WithFallback(0);
            set.Bind(PoolIdLabel).For("Text").To(vm => vm.PoolNameTitle).WithFallback(0);
            set.Bind(TestTypeLabel).For("Text").To(vm => vm.WaterTestGraphVM.WaterTestTypeTitle);
            // Source receives the whole graph view model, not single values, so the graph view
            // reads what it needs from that object.
            set.Bind(WaterTestGraph).For("Source").To(vm => vm.WaterTestGraphVM);

            set.Apply();
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Disposes each outlet and clears it so a second call does nothing. StaticTitle is
        /// released but never bound here.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if(ColorBar != null)
            {
                ColorBar.Dispose();
                ColorBar = null;
            }
            if(IdealLabel != null)
            {
                IdealLabel.Dispose();
                IdealLabel = null;
            }
            if(ImageWrapper != null)
            {
                ImageWrapper.Dispose();
                ImageWrapper = null;
            }
            if(MonthRangeLabel != null)
            {
                MonthRangeLabel.Dispose();
                MonthRangeLabel = null;
            }
            if(PoolIdLabel != null)
            {
                PoolIdLabel.Dispose();
                PoolIdLabel = null;
            }
            if(TestTypeLabel != null)
            {
                TestTypeLabel.Dispose();
                TestTypeLabel = null;
            }
            if(StaticTitle != null)
            {
                StaticTitle.Dispose();
                StaticTitle = null;
            }
            if(WaterTestGraph != null)
            {
                WaterTestGraph.Dispose();
                WaterTestGraph = null;
            }
        }
        [Outlet]
        UILabel TestTypeLabel {get;set;}
        [Outlet]
        UILabel StaticTitle {get;set;}
        [Outlet]
        WaterTestHistoryGraphView WaterTestGraph {get;set;}
        [Outlet]
        UILabel IdealLabel {get;set;}
        [Outlet]
        UILabel PoolIdLabel {get;set;}
        [Outlet]
        UILabel MonthRangeLabel {get;set;}
        [Outlet]
        UIView ImageWrapper {get;set;}
        [Outlet]
        UIView ColorBar {get;set;}
        #endregion
    }
}
