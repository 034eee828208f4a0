/*
 * Help cell pairing a title and subtext with a store locator button. Setup applies heading and
 * hint styles plus the button's default design. ApplyBindings fills both labels and wires the
 * button from NeedHelpCellViewModel.
 */
using System.CodeDom.Compiler;

using Foundation;
using Ralmevik.Core.ViewModels.Settings;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Helpers;
using Ralmevik.iOS.View.Base;

using MvvmCross.Binding.BindingContext;
using UIKit;
using Ralmevik.Core.ViewModels.Cells;

namespace Ralmevik.iOS.Views.Cells
{
	[Register("NeedHelpTableViewCell")]
	public class NeedHelpTableViewCell : BaseTableViewCell
	{
		static NeedHelpTableViewCell()
		{
		}

		protected override void Setup()
		{
			base.Setup();

			TitleLabel.Font = FormHelpers.FontHeadings;
			TitleLabel.TextColor = FormHelpers.FormTitleColor;

			// Grey and the hint font set the subtext apart from the heading-styled title.
			SubtextLabel.TextColor = FormHelpers.GreyColor;
			SubtextLabel.Font = FormHelpers.FontHints;

			StoreLocatorButton.SetUpDefaultDesigns();



			UpdateConstraints();
			LayoutIfNeeded();
		}

		protected override void ApplyBindings()
		{
			var set = this.CreateBindingSet<NeedHelpTableViewCell, NeedHelpCellViewModel>();
			set.Bind(TitleLabel).To(vm => vm.TitleLabelText);
			set.Bind(SubtextLabel).To(vm => vm.SubTitleLabelText);
			// Taps run StoreLocatorCommand, and the command's CanExecute can enable or disable the
			// button.
			set.Bind(StoreLocatorButton).To(vm => vm.StoreLocatorCommand);

			set.Apply();
		}

		[Outlet]
		private RoundedCornerButton StoreLocatorButton { get; set; }

		[Outlet]
		private UILabel SubtextLabel { get; set; }

		[Outlet]
		private UILabel TitleLabel { get; set; }

		private void ReleaseDesignerOutlets()
		{
		}
	}
}
