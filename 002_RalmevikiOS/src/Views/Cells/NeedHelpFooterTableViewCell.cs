/*
 * Footer cell with a help heading and description. Setup only sets fonts and a color,
 * ApplyBindings binds nothing, and TopMargin lets callers set the top constraint from code.
 */
using System.CodeDom.Compiler;

using Foundation;
using Ralmevik.Core.ResourceHelper;
using Ralmevik.iOS.Helpers;
using Ralmevik.iOS.View.Base;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
	[Register("NeedHelpFooterTableViewCell")]
	public class NeedHelpFooterTableViewCell : BaseTableViewCell
	{
		/// <summary>
		/// Write-only: TopMargin = 24 sets TopConstraint.Constant to 24 points, which needs the
		/// outlet already connected.
		/// </summary>
		public int TopMargin { set => TopConstraint.Constant = value; }

		static NeedHelpFooterTableViewCell()
		{
		}

		protected override void Setup()
		{
			base.Setup();


			NeedHelpLabel.Font        = FormHelpers.FontParagraphSemibold;
			NeedHelpLabel.TextColor   = FormHelpers.FormParagraphColor;
			HelpDescriptionLabel.Font = FormHelpers.FontParagraphNormal;

			UpdateConstraints();
			LayoutIfNeeded();
		}

		/// <summary>
		/// Empty override: no label here takes data from a view model.
		/// </summary>
		protected override void ApplyBindings()
		{
		}

		[Outlet]
		private UILabel HelpDescriptionLabel { get; set; }

		[Outlet]
		private UILabel NeedHelpLabel { get; set; }

		[Outlet]
		private UIView PoolAnimationView { get; set; }

		[Outlet]
		private NSLayoutConstraint TopConstraint { get; set; }

		private void ReleaseDesignerOutlets()
		{
		}
	}
}
