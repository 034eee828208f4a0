/*
 * Header cell with title and subtitle labels. Its only logic is the NeedMargin setter, which moves
 * the leading and trailing constraints to inset the content or let it run edge to edge. It sets up
 * no bindings.
 */
using MvvmCross.Platforms.Ios.Views;
using MvvmCross.Plugin.Color.Platforms.Ios;
using UIKit;
using Foundation;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Base;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("HeaderTableViewCell")]
    public partial class HeaderTableViewCell : BaseTableViewCell
    {
        #region DesignerOutlets

        [Outlet]
        private NSLayoutConstraint LeadingConstraints { get; set; }

        [Outlet]
        private UIView MainView { get; set; }

        [Outlet]
        private UILabel SubTitleLabel { get; set; }

        [Outlet]
        private UILabel TitleLabel { get; set; }

        [Outlet]
        private NSLayoutConstraint TrailingConstraints { get; set; }

        #endregion DesignerOutlets

        static HeaderTableViewCell() { }

        protected override void Setup()
        {
        }

        /// <summary>
        /// Write-only and inverted: 0 means margins and any other value means none. NeedMargin = 0
        /// sets leading to 16 and trailing to -16; NeedMargin = 1 sets both to 0. The trailing
        /// constant always has the opposite sign of the leading one.
        /// </summary>
        public int NeedMargin
        {
            set
            {
                LeadingConstraints.Constant = value == 0 ? 16 : 0;
                TrailingConstraints.Constant = value == 0 ? -16 : 0;
            }
        }

        protected override void ApplyBindings()
        {
        }

        #region DesignerOutlets
        void ReleaseDesignerOutlets()
        {
        }
        #endregion DesignerOutlets

    }
}
