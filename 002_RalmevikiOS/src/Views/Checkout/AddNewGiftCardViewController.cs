using Foundation;
using System.Collections.Generic;
using UIKit;
using MvvmCross.Commands;
using Ralmevik.Core.Common.Constants;
using Ralmevik.Core.Common.Events;
using Ralmevik.Core.Common.Helpers;
using Ralmevik.Core.Common.Interfaces;
using Ralmevik.Core.ViewModels.Account.Wallet;
using Ralmevik.Core.ViewModels.Base;
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.Core.ViewModels.Menu;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Tools.Analytics;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.Tools.Utility;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.Base.Interfaces;
using Ralmevik.iOS.Views.Checkout.Cells;
using Ralmevik.iOS.Views.Menu.Cells;

namespace Ralmevik.iOS.Views.Checkout
{
    public class AddNewGiftCardViewController : BaseListViewController<AddNewGiftCardViewModel>
	{
		#region Fields

		/// <summary>
		/// These anchor button fields are not used anywhere in the code shown here.
		/// </summary>
		private UIButton _anchorButton;
		private RoundedCornerButton _anchorCancelButton;
		#endregion
		#region Properties

		/// <summary>
		/// Each GiftCardMenuItemViewModel row is shown with a GiftCardItemCell. A new list is built
		/// on every read.
		/// </summary>
		public override IEnumerable<ICellMapping> ViewModelMappings {
			get 
			{
				return new List<ICellMapping> {
					new CellMapping<PlainCell, GiftCardMenuItemViewModel, GiftCardItemCell>()				};
			}
		}
		#endregion
		#region Constructors

		public AddNewGiftCardViewController ()
		{
		}
		#endregion
		#region Methods

		public override void LoadView ()
		{
			base.LoadView ();
		}

		/// <summary>
		/// Binds nothing, so the list content comes only from the base list controller and the cell
		/// mapping.
		/// </summary>
		protected override void ApplyBindings()
		{
		}
		#endregion

	}
}
