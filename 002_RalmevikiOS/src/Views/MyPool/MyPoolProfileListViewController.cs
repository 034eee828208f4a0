/*
 * Screen that lists pool profiles; each row is a PoolProfileListCellViewModel drawn by
 * PoolProfilesTableViewCell. On each appearance it re-enables the view model's new button before
 * the base runs, and then makes sure the navigation bar is shown.
 */
using Ralmevik.Core.ViewModels.MyPool;
using System.Collections.Generic;
using Foundation;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.iOS.Views.Cells;
using Ralmevik.iOS.View.Base;
using UIKit;

namespace Ralmevik.iOS.Views.MyPool
{
	/// <summary>
	/// There is no presentation attribute, so MvvmCross's default presentation applies.
	/// </summary>
	[Register("MyPoolProfileListViewController")]
	public class MyPoolProfileListViewController : BaseListViewController<MyPoolProfileListViewModel>
	{
		#region Iboutlets

		[Outlet]
		UITableView PoolProfilesTableView { get; set; }

		#endregion

		#region Properties

		public override UITableView TableView => PoolProfilesTableView;

		public override IEnumerable<Tools.Helpers.ICellMapping> ViewModelMappings
		{
			get
			{
				yield return new Tools.Helpers.CellMapping<PoolProfileListCellViewModel, PoolProfilesTableViewCell>();
			}
		}
		#endregion

		#region Methods

		public override void ViewWillAppear(bool animated)
		{
			this.ViewModel.EnableNewButton();
			base.ViewWillAppear(animated);
			// Shown without animation. Nothing happens when the controller has no navigation
			// controller.
			this.NavigationController?.SetNavigationBarHidden(false, false);
		}

		public override void ViewWillDisappear(bool animated)
		{
			base.ViewWillDisappear(animated);
		}

		void ReleaseDesignerOutlets()
		{
			if (PoolProfilesTableView != null)
			{
				PoolProfilesTableView.Dispose();
				PoolProfilesTableView = null;
			}
		}
		#endregion
	}
}
