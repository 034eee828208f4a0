using Foundation;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Extensions;
using Ralmevik.Core.ViewModels.Modal;
using UIKit;
using MvvmCross.Binding.BindingContext;
using MvvmCross;
using MvvmCross.Platforms.Ios.Binding;
using Ralmevik.Core.Extensions;

namespace Ralmevik.iOS.Views.Cells
{
	[Register ("TitleHeaderTableViewCell")]
	public class TitleHeaderTableViewCell : BaseTableViewCell
	{
		/// <summary>
		/// A tap anywhere on the cell runs the clicked command; the arrow shows with the icon flag
		/// and the container view is only laid out, never bound.
		/// </summary>
		protected override void ApplyBindings()
		{
			var set = this.CreateBindingSet<TitleHeaderTableViewCell, Ralmevik.Core.ViewModels.Cells.TitleHeaderCellViewModel>();
			set.Bind(Title).To(vm => vm.HeaderText);
			set.Bind(ArrowImageView).For(v => v.Hidden).To(vm => vm.IsIconVisible).WithConversion(new InvertedBoolConverter());
			// Binding to the cell itself rather than a subview makes its whole area the tap
			// target.
			set.Bind(this).For(v => v.BindTap()).To(vm => vm.OnClickedCommand);
			set.Apply();
		}

		[Outlet]
		UIKit.UIImageView ArrowImageView { get; set; }

		[Outlet]
		UIKit.UIView ContainerView { get; set; }

		[Outlet]
		UIKit.UILabel Title { get; set; }

		void ReleaseDesignerOutlets ()
		{
			if (ArrowImageView != null) {
				ArrowImageView.Dispose ();
				ArrowImageView = null;
			}

			if (ContainerView != null) {
				ContainerView.Dispose ();
				ContainerView = null;
			}

			if (Title != null) {
				Title.Dispose ();
				Title = null;
			}
		}
	}
}
