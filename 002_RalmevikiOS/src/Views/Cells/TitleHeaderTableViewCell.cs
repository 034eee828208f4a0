using Foundation;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Extensions;
using Ralmevik.Core.ViewModels.Modal;
using UIKit;
using MvvmCross.Binding.BindingContext;
using MvvmCross;
using Ralmevik.Core.Extensions;

namespace Ralmevik.iOS.Views.Cells
{
	[Register ("TitleHeaderTableViewCell")]
	public class TitleHeaderTableViewCell : BaseTableViewCell
	{
		/// <summary>
		/// A tap anywhere on the cell runs CloseView; the arrow and container views are only laid
		/// out, never bound.
		/// </summary>
		protected override void ApplyBindings()
		{
			var set = this.CreateBindingSet<TitleHeaderTableViewCell, TitleHeaderModal>();
			set.Bind(Title).To(vm => vm.Title);
			// Binding to the cell itself rather than a subview makes its whole area the tap
			// target.
			set.Bind(this).For(v => v.BindTap()).To(vm => vm.CloseView);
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
