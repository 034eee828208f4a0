/*
 * A registered table view cell for a suggestion row that binds its title label to the Title of a
 * SuggestionCellViewModel, and also exposes a detail image outlet.
 */
using Foundation;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using Ralmevik.iOS.View.Base;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
	[Register ("SuggestionTableViewCell")]
	public class SuggestionTableViewCell : BaseTableViewCell
	{

		#region ViewLifecycle

		protected override void Setup ()
		{
		}

		protected override void ApplyBindings()
		{
			var set = this.CreateBindingSet<SuggestionTableViewCell, Ralmevik.Core.ViewModels.Cells.SuggestionCellViewModel>();
			set.Bind(TitleLabel).To(vm => vm.Title);
			// Bindings declared on the set take effect only once Apply runs, so any new Bind call
			// must come before it.
			set.Apply();
                                   }

		#endregion

		[Outlet]
		UIKit.UIImageView DetailImage { get; set; }

		[Outlet]
		UIKit.UILabel TitleLabel { get; set; }

		void ReleaseDesignerOutlets ()
		{
		}
	}
}
