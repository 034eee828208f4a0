/*
 * A reward row with outlets for a title, issue and expiration dates, a used label, a chevron and a
 * selection container. ApplyBindings is empty, so this class binds nothing to them.
 */
using Foundation;
using Ralmevik.iOS.Common.Extensions;
using Ralmevik.iOS.Common.Utilities;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.View.Base;

using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("RewardListTableViewCell")]
    public class RewardListTableViewCell : BaseTableViewCell
    {
        static RewardListTableViewCell()
        {
        }

        protected override void ApplyBindings() { }

        /// <summary>
        /// This is an MvxLazyImageLoadingView, the same control the barcode detail cell fills
        /// through ImageUrl, so its picture is loaded from a path and does not come from the
        /// bundle.
        /// </summary>
        [Outlet]
        private MvxLazyImageLoadingView Check { get; set; }

        [Outlet]
        private UIImageView ChevronView { get; set; }

        [Outlet]
        private UILabel ExpirationDateLabel { get; set; }

        [Outlet]
        private UILabel issueDateLabel { get; set; }

        [Outlet]
        private UIView SelectedImageContainer { get; set; }

        [Outlet]
        private UILabel TitleLabel { get; set; }

        [Outlet]
        private UILabel UsedLabel { get; set; }

        #region Dispose
		private void ReleaseDesignerOutlets()
		{
        }
		#endregion
	}
}
