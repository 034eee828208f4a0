/*
 * Table cell that shows one message string inside an outlined box: Setup styles the border view
 * and label once, and ApplyBindings ties the label text to Message on MessageCellViewModel.
 */
using System.CodeDom.Compiler;

using Foundation;
using MvvmCross.Binding.BindingContext;
using UIKit;
using Ralmevik.iOS.Helpers;
using Ralmevik.iOS.View.Base;
using Ralmevik.Core.ViewModels.Items;
using Ralmevik.Core.ViewModels.Cells;

namespace Ralmevik.iOS.Views.Cells
{
	/// <summary>
	/// The Register name exposes the class to the Objective-C runtime, so nibs and storyboards can
	/// create it under this exact name.
	/// </summary>
	[Register("MessageTableViewCell")]
	public class MessageTableViewCell : BaseTableViewCell
	{
		static MessageTableViewCell()
		{
		}

		protected override void Setup()
		{
			base.Setup();
			// A clear background leaves only the layer border to draw the box outline.
			BorderView.BackgroundColor   = UIColor.Clear;
			BorderView.Layer.BorderWidth = FormHelpers.FieldBorderThickness;
			BorderView.Layer.BorderColor = FormHelpers.FormFieldBorderColor;
			BorderView.Layer.CornerRadius = 6;
			// Only three corners are rounded; the bottom-left corner (MinX, MaxY) is left out of
			// the mask and stays square.
			BorderView.Layer.MaskedCorners = CoreAnimation.CACornerMask.MinXMinYCorner | CoreAnimation.CACornerMask.MaxXMinYCorner |
											 CoreAnimation.CACornerMask.MaxXMaxYCorner;

			MessageLabel.Font = FormHelpers.FormFieldsFont;
			UpdateConstraints();
			LayoutIfNeeded();
		}

		protected override void ApplyBindings()
		{
			var set = this.CreateBindingSet<MessageTableViewCell, MessageCellViewModel>();
			set.Bind(MessageLabel).To(vm => vm.Message);
			set.Apply();
		}

		[Outlet]
		private UIView BorderView { get; set; }

		[Outlet]
		private UILabel MessageLabel { get; set; }

		private void ReleaseDesignerOutlets()
		{
		}
	}
}
