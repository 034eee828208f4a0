/*
 * A registered table view cell that shows a header string, binding its label to HeaderText on a
 * TextHeaderCellViewModel.
 */
using Foundation;
using MvvmCross.Binding.BindingContext;
using UIKit;
using MvvmCross.Platforms.Ios.Binding.Views;
using Ralmevik.iOS.View.Base;

namespace Ralmevik.iOS.Views.Cells
{
	[Register ("TextHeaderTableViewCell")]
	public class TextHeaderTableViewCell : BaseTableViewCell
	{
		#region ViewLifecycle

		protected override void ApplyBindings ()
		{
			var set = this.CreateBindingSet<TextHeaderTableViewCell, Ralmevik.Core.ViewModels.Cells.TextHeaderCellViewModel>();
			// No For clause is given, so the label's default MvvmCross binding target, its Text,
			// receives HeaderText.
			set.Bind(HeaderTextLabel).To(vm => vm.HeaderText);
			set.Apply();
                                   }

		#endregion

		[Outlet]
		UIKit.UILabel HeaderTextLabel { get; set; }

		void ReleaseDesignerOutlets ()
		{
		}
	}
}
