/*
 * Modal list screen for adding a BLE device: the table shows the view model's rows, and a bottom
 * bar holds Save and Cancel, which are bound to view model commands. The view model's
 * DeviceSelected value is bound to the DeviceSelected setter. That setter enables Save and moves
 * the bottom bar's constraint, and it animates only on the first change to selected.
 */
using System.Collections.Generic;
using CoreGraphics;
using Foundation;
using Ralmevik.Core.Extensions;
using Ralmevik.Core.ViewModels.Base;
using Ralmevik.Core.ViewModels.MyPool;
using Ralmevik.iOS.Cells;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.Cells;
using Ralmevik.Core.ViewModels.Cells;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using MvvmCross.ViewModels;
using UIKit;

namespace Ralmevik.iOS.Views.MyPool
{
	[MvxModalPresentation(WrapInNavigationController = true)]
	[Register("AddBleDeviceViewController")]
	public class AddBleDeviceViewController : BaseListViewController<AddBleDeviceViewModel>
	{
		#region Members

		bool _deviceSelected;

		#endregion

		#region Iboutlets

		[Outlet]
		UITableView AddNewDeviceTableView { get; set; }

		[Outlet]
		UIView BottomButtonView { get; set; }

		[Outlet]
		NSLayoutConstraint BottomButtonViewBottomConstraint { get; set; }

		[Outlet]
		RoundedCornerButton CancelButton { get; set; }

		[Outlet]
		RoundedCornerButton SaveButton { get; set; }

		#endregion

		#region Properties

		public override UITableView TableView => AddNewDeviceTableView;

		/// <summary>
		/// Set-only. The binding in ApplyBindings finds it by name, so it must stay public and keep
		/// this name.
		/// </summary>
		public bool DeviceSelected
		{
			set
			{
				_deviceSelected = value;
				SaveButton.Enabled = value;

				// Deselecting sets the constraint to 0 at once, with no animation. The table's
				// content inset set in the other branch is left as it was.
				if (!_deviceSelected)
				{
					this.BottomButtonViewBottomConstraint.Constant = 0;
					this.View.LayoutIfNeeded();
				}
				else
				{
					// Acts only while the constraint is still 0, so repeated true values don't
					// animate again. For example, true, true sets 111 once, while true, false,
					// true animates twice.
					if (BottomButtonViewBottomConstraint.Constant == 0)
					{
						this.BottomButtonViewBottomConstraint.Constant = 111;
						// The bottom inset grows with screen height. On an 844-point screen it is
						// 844 × 0.3 + 23 = 276.2 points of extra space below the last rows.
						AddNewDeviceTableView.ContentInset = new UIEdgeInsets(0, 0, UIScreen.MainScreen.Bounds.Height * .3f + 23, 0);
						UIView.Animate(.3, 0, UIViewAnimationOptions.CurveEaseInOut, () =>
						{
							this.View.LayoutIfNeeded();
						}, null);
					}
				}
			}
		}

		/// <summary>
		/// The prompt and header rows; entry and error rows are shown by the cells named after
		/// their view models.
		/// </summary>
		public override IEnumerable<ICellMapping> ViewModelMappings
		{
			get
			{
				yield return new CellMapping<LocalizedTextCellViewModel, PlainTextTableViewCell>();
				yield return new CellMapping<HeaderCellViewModel, TextHeaderTableViewCell>();
			}
		}

		#endregion

		#region Methods

		protected override void ApplyBindings()
		{
			base.ApplyBindings();

			var set = this.CreateBindingSet<AddBleDeviceViewController, AddBleDeviceViewModel>();

            // For names the target property because the controller itself is the binding target.
            set.Bind(this).For(nameof(DeviceSelected)).To(p => p.DeviceSelected);
			set.Bind(SaveButton).To(p => p.SaveButtonCommand);
			set.Bind(CancelButton).To(p => p.CancelButtonCommand);
			set.Apply();

		}

		void ReleaseDesignerOutlets()
		{
			if (AddNewDeviceTableView != null)
			{
				AddNewDeviceTableView.Dispose();
				AddNewDeviceTableView = null;
			}

			if (BottomButtonView != null)
			{
				BottomButtonView.Dispose();
				BottomButtonView = null;
			}

			if (BottomButtonViewBottomConstraint != null)
			{
				BottomButtonViewBottomConstraint.Dispose();
				BottomButtonViewBottomConstraint = null;
			}

			if (CancelButton != null)
			{
				CancelButton.Dispose();
				CancelButton = null;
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
