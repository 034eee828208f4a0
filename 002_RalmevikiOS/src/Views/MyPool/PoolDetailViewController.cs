/*
 * Modal list screen for a pool: a description header and one row per device. The device list is
 * reloaded through RefreshDeviceListCommand each time the view is about to appear.
 */
using Ralmevik.Core.ViewModels.MyPool;
using System.Collections.Generic;
using Foundation;
using Ralmevik.Core.ViewModels.Base;
using Ralmevik.Core.ViewModels.MyPool;
using Ralmevik.iOS.Cells;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.iOS.View.Base;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using UIKit;

namespace Ralmevik.iOS.Views.MyPool
{
	[MvxModalPresentation(WrapInNavigationController = true)]
	[Register("PoolDetailViewController")]
	public class PoolDetailViewController : BaseListViewController<PoolDetailViewModel>
	{
		#region Iboutlets

		[Outlet]
		UITableView PoolDetailTableView { get; set; }

		#endregion

		#region Properties

		public override UITableView TableView => PoolDetailTableView;

		public override IEnumerable<Tools.Helpers.ICellMapping> ViewModelMappings
		{
			get
			{
				yield return new CellMapping<ImageLabelTableViewCell, DeviceListItemViewModel>();
				// The header row's cell binds to PoolDetailViewModel itself, the same type as the
				// screen's own view model.
				yield return new CellMapping<PoolDescriptionHeaderTableViewCell, PoolDetailViewModel>();
			}
		}
		#endregion

		#region Methods

		public override void ViewWillAppear(bool animated)
		{
			base.ViewWillAppear(animated);
			// Runs after the base on every appearance, so coming back from another screen reloads
			// the device list.
			this.ViewModel.RefreshDeviceListCommand.Execute(null);
		}

		/// <summary>
		/// Does nothing beyond the base call.
		/// </summary>
		public override void ViewWillDisappear(bool animated)
		{
			base.ViewWillDisappear(animated);
		}

		void ReleaseDesignerOutlets()
		{
			if (PoolDetailTableView != null)
			{
				PoolDetailTableView.Dispose();
				PoolDetailTableView = null;
			}
		}
		#endregion
	}
}
