/*
 * A registered collection view cell that binds the Text of its label to HeaderText on a
 * TextHeaderCellViewModel through an MvvmCross binding set.
 */
using Foundation;
using UIKit;
using MvvmCross.Platforms.Ios.Binding.Views;
using MvvmCross.Binding.BindingContext;
using Ralmevik.iOS.Views.Base;

namespace Ralmevik.iOS.Views.Cells
{
	[Register ("TextHeaderCollectionViewCell")]
	public class TextHeaderCollectionViewCell : BaseCollectionViewCell
	{
		#region ViewLifecycle

		protected override void ApplyBindings ()
		{
			var set = this.CreateBindingSet<TextHeaderCollectionViewCell, Ralmevik.Core.ViewModels.Cells.TextHeaderCellViewModel> ();
			set.Bind (TextHeaderLabel).For (v => v.Text).To (vm => vm.HeaderText);
			// Apply activates the bindings collected above; without it the label would not follow
			// the view model.
			set.Apply ();
		}

		#endregion

		[Outlet]
		UIKit.UILabel TextHeaderLabel { get; set; }

		void ReleaseDesignerOutlets ()
		{
		}
	}
}
