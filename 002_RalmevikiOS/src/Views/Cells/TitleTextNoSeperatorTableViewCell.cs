using Foundation;
using Ralmevik.iOS.Extensions;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
	[Register ("TitleTextNoSeperatorTableViewCell")]
	public class TitleTextNoSeperatorTableViewCell : BaseTableViewCell
	{
		/// <summary>
		/// Same bindings as TitleTextTableViewCell but on a TitleTextModal, whose tap command is
		/// CloseView.
		/// </summary>
		protected override void ApplyBindings()
		{
			var set = this.CreateBindingSet<TitleTextNoSeperatorTableViewCell, Modals.TitleTextModal>();
			set.Bind(TitleLabel).To(vm => vm.TitleText);
			set.Bind(DescriptionLabel).To(vm => vm.DescriptionText);
			// A tap anywhere on the row runs CloseView.
			set.Bind(this).For(v => v.BindTap()).To(vm => vm.CloseView);
			set.Apply();
		}

		[Outlet]
		UIKit.UILabel DescriptionLabel { get; set; }

		[Outlet]
		UIKit.UILabel TitleLabel { get; set; }

		void ReleaseDesignerOutlets ()
		{
			if (DescriptionLabel != null) {
				DescriptionLabel.Dispose ();
				DescriptionLabel = null;
			}

			if (TitleLabel != null) {
				TitleLabel.Dispose ();
				TitleLabel = null;
			}
		}
	}
}
