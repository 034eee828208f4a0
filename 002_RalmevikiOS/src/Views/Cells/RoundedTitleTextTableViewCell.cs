/*
 * A card-style row showing a title and a description, each with a color taken from
 * RoundedTitleTextCellViewModel. The root view is rounded on both sides once in Setup. The
 * bindings then supply the texts and colors.
 */
using Foundation;
using Ralmevik.iOS.Common.Extensions;
using Ralmevik.iOS.Common.Utilities;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.ViewModels;
using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("RoundedTitleTextTableViewCell")]
    public class RoundedTitleTextTableViewCell : BaseTableViewCell
    {
        static RoundedTitleTextTableViewCell()
        {
        }

        protected override void Setup()
        {
            // The two positional trues round the left and right sides. The rounding is done in
            // Setup and not in a binding, so it does not depend on any view model value.
            this.Root.Round(true, true, radius: (int)BaseDimensions.BoxCornerRadius, color: MaterialDesign.Tertiary20.ToPlatformColor());
        }

        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<RoundedTitleTextTableViewCell, Ralmevik.Core.ViewModels.Cells.RoundedTitleTextCellViewModel>();
            set.Bind(TitleLabel).To(vm => vm.Title);
            // TitleColor goes through MvxNativeColorValueConverter, which turns the MvvmCross
            // color value into a UIColor that TextColor can take. The same is done for the
            // description color.
            set.Bind(TitleLabel).For(v => v.TextColor).To(vm => vm.TitleColor).WithConversion<MvvmCross.Plugin.Color.Platforms.Ios.MvxNativeColorValueConverter>();
            set.Bind(DescriptionLabel).To(vm => vm.Text);
            set.Bind(DescriptionLabel).For(v => v.TextColor).To(vm => vm.TextColor).WithConversion<MvvmCross.Plugin.Color.Platforms.Ios.MvxNativeColorValueConverter>();
            set.Apply();
        }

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
