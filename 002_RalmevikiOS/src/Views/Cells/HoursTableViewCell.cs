/*
 * Opening-hours row that binds the day and hours text from HoursViewModel. The write-only IsBold
 * property switches both labels between the bold and medium weights of the Inter font.
 */
using CoreGraphics;
using MvvmCross.Platforms.Ios.Views;
using MvvmCross.Plugin.Color.Platforms.Ios;
using UIKit;
using Foundation;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Base;
using Ralmevik.iOS.Helpers;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("HoursTableViewCell")]
    public partial class HoursTableViewCell : BaseTableViewCell
    {
        #region DesignerOutlets

        [Outlet]
        private UILabel DayLabel { get; set; }

        [Outlet]
        private UILabel HourLabel { get; set; }

        #endregion DesignerOutlets

        static HoursTableViewCell() { }

        public bool IsBold
        {
            set => SetAttributedText(value);
        }

        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<HoursTableViewCell, Ralmevik.Core.ViewModels.Cells.HoursViewModel>();
            set.Bind(DayLabel).To(vm => vm.Day);
            set.Bind(HourLabel).To(vm => vm.Hours);
            // The binding names the property as a string because IsBold has only a setter, and a
            // lambda reading it would not compile.
            set.Bind(this).For(nameof(IsBold)).To(vm => vm.IsBold);
            set.Apply();
        }

        /// <summary>
        /// Both labels always get the same font at size 14: true gives Inter-Bold and false gives
        /// Inter-Medium. Both names must be fonts registered with the app for FromName to find
        /// them.
        /// </summary>
        private void SetAttributedText(bool isBold)
        {
            this.DayLabel.Font = UIFont.FromName(isBold ? "Inter-Bold" : "Inter-Medium", 14);
            this.HourLabel.Font = UIFont.FromName(isBold ? "Inter-Bold" : "Inter-Medium", 14);
        }

        #region DesignerOutlets
        void ReleaseDesignerOutlets()
        {
        }
        #endregion DesignerOutlets
    }
}
