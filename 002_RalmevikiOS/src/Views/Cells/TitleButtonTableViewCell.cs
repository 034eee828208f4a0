/*
 * A registered table view cell that binds a label to LabelText, and a button both to Title and to
 * ActionCommand, on a LabelButtonCellViewModel.
 */
using Foundation;
using UIKit;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using MvvmCross.Platforms.Ios.Binding.Views;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.iOS.View.Base;

namespace Ralmevik.iOS.Views.Cells
{
	[Register ("TitleButtonTableViewCell")]
	public class TitleButtonTableViewCell : BaseTableViewCell
	{
		#region ViewLifecycle


		protected override void ApplyBindings ()
		{
			var set = this.CreateBindingSet<TitleButtonTableViewCell, LabelButtonCellViewModel>();
			set.Bind(Title).To(vm => vm.LabelText);
			// BindTitle targets the button's title text. The command binding on the next line has
			// no For clause, so it uses the button's default MvvmCross target, its touch-up-inside
			// event.
			set.Bind(Button).For(v => v.BindTitle()).To(vm => vm.Title);
			set.Bind(Button).To(vm => vm.ActionCommand);
			set.Apply();
                                   }


		#endregion

		[Outlet]
		UIKit.UIButton Button { get; set; }

		[Outlet]
		UIKit.UILabel Title { get; set; }

		void ReleaseDesignerOutlets ()
		{
		}
	}
}
