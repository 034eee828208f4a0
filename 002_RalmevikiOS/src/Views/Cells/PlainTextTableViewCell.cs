/*
 * Shows the Title of a PlainTextCellViewModel in a single label outlet through an MvvmCross
 * binding set, and can dispose and clear that outlet.
 */
using Foundation;
using MvvmCross.Binding.BindingContext;
using UIKit;

using Ralmevik.iOS.View.Base;

namespace Ralmevik.iOS.Views.Cells
{
	[Register("PlainTextTableViewCell")]
	public class PlainTextTableViewCell : BaseTableViewCell
	{
		static PlainTextTableViewCell()
		{
		}

		protected override void ApplyBindings()
		{
            // Bindings described on the set take effect only once Apply runs, so Apply has to come
            // after every Bind call.
            var set = this.CreateBindingSet<PlainTextTableViewCell, Ralmevik.Core.ViewModels.Cells.PlainTextCellViewModel>();
            set.Bind(CustomTextLabel).To(vm => vm.Title);
            set.Apply();
        }

        [Outlet]
        UILabel CustomTextLabel { get; set; }

        void ReleaseDesignerOutlets()
        {
            if (CustomTextLabel != null)
            {
                CustomTextLabel.Dispose();
                CustomTextLabel = null;
            }
        }
    }
}
