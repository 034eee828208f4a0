/*
 * A table cell with label outlets for a name, a reward description and a subtitle, registered
 * under its class name. Its ApplyBindings override is empty, so this class sends no data to the
 * three labels.
 */
using Foundation;
using Ralmevik.iOS.Common.Extensions;
using Ralmevik.iOS.Common.Utilities;
using Ralmevik.iOS.View.Base;

using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("RewardBarcodeInfoTableViewCell")]
    public class RewardBarcodeInfoTableViewCell : BaseTableViewCell
    {
		static RewardBarcodeInfoTableViewCell()
        {
        }

		protected override void ApplyBindings() { }

        [Outlet]
        private UILabel NameLabel { get; set; }

        [Outlet]
        private UILabel RewardDescriptionLabel { get; set; }

        [Outlet]
        private UILabel SubTitleLabel { get; set; }

		#region Dispose
		private void ReleaseDesignerOutlets()
		{
		}
		#endregion
	}
}
