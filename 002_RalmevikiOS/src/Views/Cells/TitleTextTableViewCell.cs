/*
 * Fills a row's title and description labels from a TitleTextCellViewModel and turns a tap on the
 * row into its OnClick command; the outlets are native UIKit objects held through properties and
 * released in ReleaseDesignerOutlets.
 */
using Foundation;
using Ralmevik.iOS.Extensions;
using Ralmevik.iOS.Utilities;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;
using UIKit;
using MvvmCross.Platforms.Ios.Binding;

namespace Ralmevik.iOS.Views.Cells
{
	[Register ("TitleTextTableViewCell")]
	public class TitleTextTableViewCell : BaseTableViewCell
	{
		/// <summary>
		/// The data context must be a TitleTextCellViewModel; a tap anywhere on the row runs
		/// its OnClick.
		/// </summary>
		protected override void ApplyBindings()
		{
			var set = this.CreateBindingSet<TitleTextTableViewCell, Core.ViewModels.Cells.TitleTextCellViewModel>();
			set.Bind(TitleLabel).To(vm => vm.Title);
			// Text fills the second label on its own, independent of Title.
			set.Bind(DescriptionLabel).To(vm => vm.Text);
			set.Bind(this).For(v => v.BindTap()).To(vm => vm.OnClick);
			set.Apply();
		}

		[Outlet]
		UIKit.UILabel DescriptionLabel { get; set; }

		[Outlet]
		UIKit.UILabel TitleLabel { get; set; }

		/// <summary>
		/// Disposing releases each label's native handle; nulling it afterwards keeps a later call
		/// from disposing it twice.
		/// </summary>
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
