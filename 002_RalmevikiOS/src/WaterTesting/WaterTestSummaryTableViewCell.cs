/*
 * Shows a water-test reading as a graph by hosting a WaterTestSummaryView, loaded from its own
 * nib, inside the SummaryViewHolder outlet. The view is created along with the cell, added to the
 * holder in Setup and resized to the holder's bounds on every layout pass. ApplyBindings passes
 * the view to BindGraph, a static helper that binds it to the GraphViewModel of the set's view
 * model, so any binding set whose source exposes GraphViewModel can use it.
 */
using Prisatix.MAUI.Abstraction;
using Foundation;
using Ralmevik.Core;
using Ralmevik.Core.ViewModels;
using Ralmevik.iOS.Interfaces;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views;
using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.WaterTesting
{
    [Register("WaterTestSummaryTableViewCell")]
    public class WaterTestSummaryTableViewCell : BaseTableViewCell, ISummaryGraphTableViewCell
    {
        /// <summary>
        /// Made from its nib with the cell, so its outlets are connected and Setup can add it to the
        /// holder view before any layout pass runs.
        /// </summary>
        public WaterTestSummaryView SummaryView { get; private set; } = (WaterTestSummaryView)UINib.FromName(nameof(WaterTestSummaryView), null).Instantiate(null, null)[0];

        static WaterTestSummaryTableViewCell()
        {
        }

        protected override void Setup()
        {
            // The view is added only here and its frame is left to LayoutSubviews; because Setup
            // runs from AwakeFromNib, it is added once.
            SummaryViewHolder.AddSubview(SummaryView);
        }

        public override void LayoutSubviews()
        {
            base.LayoutSubviews();
            // Example: a holder of 320 by 120 points gives the view the frame (0, 0, 320, 120), so
            // it fills the holder whatever height the cell takes.
            SummaryView.Frame = SummaryViewHolder.Bounds;
        }

        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<WaterTestSummaryTableViewCell, Ralmevik.Core.ViewModels.Cells.WaterTestSummaryCellViewModel>();
            BindGraph(set, SummaryView);
            set.Apply();
        }

        /// <summary>
        /// Binds a summary view to the GraphViewModel of the set's view model: the model goes in
        /// before the sample value, which is placed on the model's scale.
        /// </summary>
        internal static void BindGraph<TOwner, TSource>(MvxFluentBindingDescriptionSet<TOwner, TSource> set, WaterTestSummaryView view) where TOwner : class, IMvxBindingContextOwner
        {
            // These string paths are resolved at run time, so a misspelt or missing property under
            // GraphViewModel is not caught at compile time, unlike the lambda target here.
            set.Bind(view).For(v => v.WaterTestingModel).To("GraphViewModel.WaterTestingModel");
            set.Bind(view).For(nameof(WaterTestSummaryView.GradientBeginingColor)).To("GraphViewModel.GradientBeginingColor");
            set.Bind(view).For(nameof(WaterTestSummaryView.GradientEndColor)).To("GraphViewModel.GradientEndColor");
            set.Bind(view).For(nameof(WaterTestSummaryView.InfoIconVisible)).To("GraphViewModel.InfoIconVisible");
            set.Bind(view).For(nameof(WaterTestSummaryView.SampleValue)).To("GraphViewModel.WaterTestingModel.CurrentValue");
            set.Bind(view.MyAbbreviationLabel).For(v => v.Text).To("GraphViewModel.Abbreviation");
            set.Bind(view.MyIdealLabel).For(v => v.Text).To("GraphViewModel.IdealText");
            set.Bind(view.MyMinRangeLabel).For(v => v.Text).To("GraphViewModel.MinRange");
            set.Bind(view.MyMaxRangeLabel).For(v => v.Text).To("GraphViewModel.MaxRange");
            set.Bind(view.MyNotEnteredLabel).For(v => v.Text).To("GraphViewModel.NotEnteredText");
            // Visible is a target named by a string, so the label's text and its visibility come
            // separately from NotEnteredText and NotEnteredVisible.
            set.Bind(view.MyNotEnteredLabel).For("Visible").To("GraphViewModel.NotEnteredVisible");
        }

        #region Outlets
#pragma warning disable 0169, 0414, 0649
        /// <summary>
        /// The holder comes from the cell's nib; SummaryView is placed inside it rather than
        /// replacing it.
        /// </summary>
        [Outlet]
        UIView SummaryViewHolder { get; set; }
#pragma warning restore 0169, 0414, 0649
        #endregion

        void ReleaseDesignerOutlets()
        {
        }
    }
}
