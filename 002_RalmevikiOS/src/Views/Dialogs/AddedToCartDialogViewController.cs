/*
 * Shows AddedToCartDialogViewModel as a page-sheet modal inside a navigation controller, using the
 * base page-sheet list controller; the only cell mapping it gives is the calculator product cell.
 */
using System.Collections.Generic;
using Ralmevik.Core.ViewModels.Base;
using Ralmevik.Core.ViewModels.Dialog;
using Ralmevik.iOS.Cells.Calculator;
using Ralmevik.iOS.View.Base;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using UIKit;

namespace Ralmevik.iOS.Views.Dialogs
{
	[MvxModalPresentation(WrapInNavigationController = true, ModalPresentationStyle = UIModalPresentationStyle.PageSheet)]
	public class AddedToCartDialogViewController : BasePageSheetListViewController<AddedToCartDialogViewModel>
	{
		#region Properties

		public override IEnumerable<Tools.Helpers.ICellMapping> ViewModelMappings
		{
			get
			{
				yield return new CalculatorProductTableViewCellMapping();
			}
		}

		#endregion
	}
}
