/*
 * Load-more row whose selection highlight is inset from the cell edges and whose background colour
 * comes from its view model. Setup makes sure a SelectedBackgroundView exists. LayoutSubviews
 * resizes that view on every layout pass. ApplyBindings binds BackgroundColor through a colour
 * converter.
 */
using Foundation;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.View.Base;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("LoadMoreTableViewCell")]
    public class LoadMoreTableViewCell : BaseTableViewCell
    {
        /// <summary>The highlight's 10-point inset on each side.</summary>
        static class Constants { public const float LeftContainerMargin = 10; }

        protected override void Setup()
        {
            LayoutMarginsGuide.BottomAnchor.ConstraintEqualTo(ContentView.BottomAnchor);
            // The highlight LayoutSubviews insets.
            SelectedBackgroundView ??= new UIView();
        }

        public override void LayoutSubviews()
        {
            base.LayoutSubviews();
            // The frame is recomputed after base layout so it follows the content view's current
            // size. For example, a 375×60 content view gives x 10, width 375 − 20 = 355 and height
            // 60.
            SelectedBackgroundView.Frame = new CoreGraphics.CGRect(Constants.LeftContainerMargin, 0, ContentView.Bounds.Width - (Constants.LeftContainerMargin * 2), ContentView.Bounds.Height);
            // A clear border colour keeps any layer border on the highlight invisible.
            SelectedBackgroundView.Layer.BorderColor = UIColor.Clear.CGColor;
        }

        protected override void ApplyBindings()
        {
            var set = MvvmCross.Binding.BindingContext.MvxBindingContextOwnerExtensions.CreateBindingSet<LoadMoreTableViewCell, Ralmevik.Core.ViewModels.Cells.LoadMoreCellViewModel>(this);
            // MvxNativeColorValueConverter turns the view model's colour value into the UIColor
            // the cell's BackgroundColor needs.
            set.Bind(this).For(v => v.BackgroundColor).To(vm => vm.BackgroundColor).WithConversion<MvvmCross.Plugin.Color.Platforms.Ios.MvxNativeColorValueConverter>();
            set.Apply();
        }

        [Outlet]
        private UIActivityIndicatorView ActivityIndicator { get; set; }

        [Outlet]
        private RoundedCornerButton ButtonRoundedLoadMore { get; set; }

        private void ReleaseDesignerOutlets()
        {
            if (ActivityIndicator != null)
            {
                ActivityIndicator.Dispose();
                ActivityIndicator = null;
            }

            if (ButtonRoundedLoadMore != null)
            {
                ButtonRoundedLoadMore.Dispose();
                ButtonRoundedLoadMore = null;
            }
        }
    }
}
