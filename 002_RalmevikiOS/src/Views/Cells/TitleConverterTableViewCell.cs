using Foundation;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
	/// <summary>
	/// Registered under this name so the storyboard or nib can create the cell by class name;
	/// renaming one side breaks the link.
	/// </summary>
	[Register ("TitleConverterTableViewCell")]
	public class TitleConverterTableViewCell : BaseTableViewCell
	{
		/// <summary>
		/// The data context must be a TitleConverterCellViewModel, or the Title path finds nothing to
		/// show.
		/// </summary>
		protected override void ApplyBindings()
		{
			var set = this.CreateBindingSet<TitleConverterTableViewCell, Core.ViewModels.Cells.TitleConverterCellViewModel>();
			set.Bind(TitleLabel).To(vm => vm.Title);
			set.Apply();
		}

		[Outlet]
		UIKit.UILabel TitleLabel { get; set; }

		void ReleaseDesignerOutlets ()
		{
			if (TitleLabel != null) {
				TitleLabel.Dispose ();
				TitleLabel = null;
			}
		}
	}
}
