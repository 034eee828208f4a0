using Foundation;
using Ralmevik.iOS.Common.Extensions;
using Ralmevik.iOS.Common.Utilities;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.ViewModels;
using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// Card row rounded on both sides once, in Setup, not per binding.
    /// </summary>
    [Register("RoundedTitleTextTableViewCell")]
    public class RoundedTitleTextTableViewCell : BaseTableViewCell
    {
        static RoundedTitleTextTableViewCell()
        {
        }

        protected override void Setup()
        {
            // Root must already be connected from the layout file when Setup runs, or this call
            // has no view to shape.
            this.Root.Round(true, true, radius: (int)BaseDimensions.BoxCornerRadius, color: MaterialDesign.Tertiary20.ToPlatformColor());
        }

        protected override void ApplyBindings() { }

        [Outlet]
        private UILabel DescriptionLabel { get; set; }

        [Outlet]
        private UIView Root { get; set; }

        [Outlet]
        private UILabel TitleLabel { get; set; }

        #region Dispose
        private void ReleaseDesignerOutlets()
        {
        }
        #endregion
    }
}
