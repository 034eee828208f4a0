/*
 * Full-screen modal list that shows a device's details, with Cancel and Save buttons, a logo on
 * the left of the navigation bar and a help item on the right. ViewDidLoad, ViewWillAppear and
 * ViewWillDisappear each wrap their work in try/catch and log any exception at information level,
 * so no exception passes out of them. Each time the view is about to disappear, it also runs
 * DismissModalCommand.
 */
using Ralmevik.Core.ViewModels.MyPool;
using System;
using System.Collections.Generic;
using Foundation;
using Ralmevik.Core.ViewModels.Base;
using Ralmevik.Core.ViewModels.MyPool;
using Ralmevik.iOS.Cells;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.iOS.Views.Cells;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.View.Base;
using Microsoft.Extensions.Logging;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using UIKit;

namespace Ralmevik.iOS.Views.MyPool
{
	[MvxModalPresentation(WrapInNavigationController = true, ModalPresentationStyle = UIModalPresentationStyle.FullScreen)]
	[Register("DeviceDetailViewController")]
	public partial class DeviceDetailViewController : BaseListViewController<DeviceDetailViewModel>
	{
		#region Fields

		protected readonly UIBarButtonItem _rightButton;
		#endregion

		#region Iboutlets

		[Outlet]
		RoundedCornerButton CancelButton { get; set; }

		[Outlet]
		UITableView DeviceDetailTableView { get; set; }

		[Outlet]
		RoundedCornerButton SaveButton { get; set; }

		#endregion

		#region Properties

		public override UITableView TableView => DeviceDetailTableView;

		public override IEnumerable<Tools.Helpers.ICellMapping> ViewModelMappings
		{
			get
			{
				// DeviceInfoItemViewModel and StringViewModel each appear in two of these six
				// mappings, each time with a different cell.
				yield return new CellMapping<ImageLabelTableViewCell, DeviceInfoItemViewModel>();
				yield return new CellMapping<HyperlinkTableViewCell, StringViewModel>();
				yield return new CellMapping<PoolNameAndHyperLinkTableViewCell, DeviceInfoItemViewModel>();
				yield return new CellMapping<RadioButtonTableViewCell, RadioButtonCellViewModel>();
				yield return new CellMapping<DeviceOrientationHorizontalTableViewCell, DeviceOrientationViewModel>();
				yield return new CellMapping<DeviceOrientationReadOnlyTableViewCell, StringViewModel>();
			}
		}

		#endregion

		#region Methods

		public override void ViewWillAppear(bool animated)
		{
			try
			{
				base.ViewWillAppear(animated);
			}
			catch (Exception ex)
			{
				AppSettings.Logger.LogInformation("Device Detail Close Error", ex);
			}
		}

		public override void ViewWillDisappear(bool animated)
		{
			try
			{
				base.ViewWillDisappear(animated);
				// Runs on every disappearance, not only when the screen closes. If
				// base.ViewWillDisappear throws, this command is skipped because both calls share
				// the same try.
				this.ViewModel.DismissModalCommand.Execute(null);
			}
			catch (Exception ex)
			{
				AppSettings.Logger.LogInformation("Device Detail Close Error", ex);
			}
		}

		public override void ViewDidLoad()
		{
			try
			{
				base.ViewDidLoad();

				this.ClearBackgroundColorSections = true;

				this.View.BackgroundColor = UIColor.FromRGB(228, 242, 251);

				// The title is empty, so the bar shows only the logo on the left and the help item
				// on the right.
				this.Title = "";

				// The logo gets a 60 × 40 frame and is scaled to fit without distortion, then used
				// as the custom view of the left bar item.
				UIImageView logo = new UIImageView(UIImage.FromBundle("logo"))
				{
					Frame = new CoreGraphics.CGRect(0, 0, 60, 40),
					ContentMode = UIViewContentMode.ScaleAspectFit
				};

				this.NavigationItem.SetLeftBarButtonItem(new UIBarButtonItem(logo), true);
				// The help item's title comes from _preferenceKit under "HelpTextiOS". A tap
				// passes AppSettings.HelpURL to PopDownModalCommand.
				this.NavigationItem.SetRightBarButtonItem
				(
					 new UIBarButtonItem(this._preferenceKit.GetValue("HelpTextiOS"), UIBarButtonItemStyle.Plain, (_, e) => ViewModel.PopDownModalCommand.Execute(AppSettings.HelpURL)),
					 false
				);
			}
			catch (Exception ex)
			{
				AppSettings.Logger.LogInformation("Device Detail Load Error", ex);
			}
		}

		protected override void ApplyBindings()
		{
			base.ApplyBindings();

			var bindingSet = this.CreateBindingSet();

			bindingSet.Bind(this.CancelButton).To(p => p.CancelCommand);
			bindingSet.Bind(this.SaveButton).To(p => p.SaveNewPool);
			bindingSet.Apply();
		}

		/// <summary>
		/// Disposes each outlet that is still set and then nulls it, so calling this again does
		/// nothing more.
		/// </summary>
		void ReleaseDesignerOutlets()
		{
			if (CancelButton != null)
			{
				CancelButton.Dispose();
				CancelButton = null;
			}

			if (DeviceDetailTableView != null)
			{
				DeviceDetailTableView.Dispose();
				DeviceDetailTableView = null;
			}

			if (SaveButton != null)
			{
				SaveButton.Dispose();
				SaveButton = null;
			}
		}
		#endregion
	}
}
