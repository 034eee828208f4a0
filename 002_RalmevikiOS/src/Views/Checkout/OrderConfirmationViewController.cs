/*
 * Shows the order confirmation as a table built from OrderConfirmationViewMappings, in a modal
 * navigation controller whose left bar item is a close button tied to the view model's
 * BackCommand.
 */
using System.Collections.Generic;
using Foundation;
using UIKit;
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.DTO.Salesforce;
using Ralmevik.iOS.Helpers;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.CustomControls;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using Ralmevik.iOS.View.Checkout.SectionDataSource;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.View.Base.Delegates;
using MvvmCross;
using Ralmevik.Core.Services.Interface;

namespace Ralmevik.iOS.Views.Checkout
{
	[MvxModalPresentation(WrapInNavigationController = true)]
	public class OrderConfirmationViewController : BaseListViewController<OrderConfirmationViewModel>
	{
		UIBarButtonItem _backButton;

		#region Constructors

		public OrderConfirmationViewController() : base()
		{
		}

		#endregion

		#region Properties

		public override void ViewWillAppear(bool animated)
		{
			base.ViewWillAppear(animated);

			// Replaces the default back item so closing always runs the view model's BackCommand;
			// set after the base has set the bar's items on appearing.
			_backButton = new CustomLeftCloseButton(delegate
			{
				ViewModel.BackCommand.Execute();
			});

			// A fresh close button replaces the previous one on each appearance, so the bar always
			// holds exactly this one item.
			NavigationItem.SetLeftBarButtonItems(new[] { _backButton }, false);
		}

		public override IEnumerable<ICellMapping> ViewModelMappings => OrderConfirmationViewMappings.Mappings;

		#endregion

	}
}
