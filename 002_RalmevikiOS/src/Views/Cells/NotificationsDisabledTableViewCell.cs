/*
 * Cell with no styling or bindings of its own; it relies on BaseTableViewCell.
 */
using System;
using Foundation;
using Ralmevik.iOS.Base;
using Ralmevik.iOS.Helpers;
using Ralmevik.iOS.View.Base;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
	[Register("NotificationsDisabledTableViewCell")]
	public class NotificationsDisabledTableViewCell : BaseTableViewCell
	{
		static NotificationsDisabledTableViewCell()
		{
		}

		/// <summary>
		/// Handle constructor that the native runtime uses to create the managed cell under its
		/// registered name.
		/// </summary>
		protected NotificationsDisabledTableViewCell(IntPtr handle) : base(handle)
		{
		}

		private void ReleaseDesignerOutlets()
		{
		}
	}
}
