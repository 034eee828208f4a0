/*
 * Shows a title and a description from a TitleTextCellViewModel in a row that runs OnClick when
 * tapped; Register exposes the class to the Objective-C runtime under this name, which a nib or
 * storyboard uses to create the cell.
 */
using Foundation;
using Ralmevik.iOS.Extensions;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using UIKit;
using MvvmCross.Platforms.Ios.Binding;

namespace Ralmevik.iOS.Views.Cells
{
	[Register ("TitleTextNoSeperatorTableViewCell")]
	public class TitleTextNoSeperatorTableViewCell : BaseTableViewCell
	{
		/// <summary>
		/// Same bindings as TitleTextTableViewCell, on the same TitleTextCellViewModel, without the
		/// separator.
		/// </summary>
		protected override void ApplyBindings()
		{
			var set = this.CreateBindingSet<TitleTextNoSeperatorTableViewCell, Core.ViewModels.Cells.TitleTextCellViewModel>();
			set.Bind(TitleLabel).To(vm => vm.Title);
			set.Bind(DescriptionLabel).To(vm => vm.Text);
			// A tap anywhere on the row runs OnClick.
			set.Bind(this).For(v => v.BindTap()).To(vm => vm.OnClick);
			set.Apply();
		}

		[Outlet]
		UIKit.UILabel DescriptionLabel { get; set; }

		[Outlet]
		UIKit.UILabel TitleLabel { get; set; }

		/// <summary>
		/// Frees both designer labels; each is disposed before being set to null, and the null
		/// checks make a repeated call do nothing.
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
