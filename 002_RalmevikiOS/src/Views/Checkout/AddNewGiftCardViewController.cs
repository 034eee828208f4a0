/*
 * List screen for entering a new gift card. The base list controller fills the table, and the
 * single cell mapping shows each entry view model in an entry cell. A system button placed as the
 * table footer takes its title and command from the view model. The footer button is created
 * inside ApplyBindings after the base bindings are applied, so it exists only once that method has
 * run.
 */
using Foundation;
using System.Collections.Generic;
using UIKit;
using MvvmCross.Commands;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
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
using PlainCell = Ralmevik.iOS.View.Base.BaseTableViewCell;
using GiftCardMenuItemViewModel = Ralmevik.Core.ViewModels.Cells.EntryCellViewModel;
using GiftCardItemCell = Ralmevik.iOS.Views.Cells.EntryTableViewCell;

namespace Ralmevik.iOS.Views.Checkout
{
    public class AddNewGiftCardViewController : BaseListViewController<AddNewGiftCardViewModel>
	{
		#region Fields

		/// <summary>
		/// The anchor (save) button under the list; the cancel button is not used.
		/// </summary>
		private UIButton _anchorButton;
		private RoundedCornerButton _anchorCancelButton;
		#endregion
		#region Properties

		/// <summary>
		/// A new list is built on each get, so two reads never return the same instance.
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
		/// The list content comes from the base list controller and the cell mapping; the anchor
		/// button under it saves the card.
		/// </summary>
		protected override void ApplyBindings()
		{
			base.ApplyBindings();

			_anchorButton = new UIButton(UIButtonType.System);
			TableView.TableFooterView = _anchorButton;

			var set = this.CreateBindingSet<AddNewGiftCardViewController, AddNewGiftCardViewModel>();
			// The title binding and the default tap binding share one set, and neither reaches the
			// view model until Apply runs.
			set.Bind(_anchorButton).For(v => v.BindTitle()).To(vm => vm.AnchorButtonTitle);
			set.Bind(_anchorButton).To(vm => vm.AnchorButtonCommand);
			set.Apply();
		}
		#endregion

	}
}
