/*
 * Modal screen for choosing a device type: a table of rows that can't scroll, inside a bordered
 * container, and a button bound to SelectDeviceTypeCommand. The border is styled once when the
 * view loads, and scrolling is switched off each time the view is about to appear.
 */
using System.Collections.Generic;
using Foundation;
using Ralmevik.Core.ViewModels.Base;
using Ralmevik.Core.ViewModels.MyPool;
using Ralmevik.iOS.Cells;
using Ralmevik.iOS.Tools.Helpers;
using MvvmCross.Binding.BindingContext;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.View.Base;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using MvvmCross.ViewModels;
using UIKit;

namespace Ralmevik.iOS.Views.MyPool
{
	[MvxModalPresentation(WrapInNavigationController = true)]
	[Register("ChooseDeviceTypeViewController")]
	public class ChooseDeviceTypeViewController : BaseListViewController<ChooseDeviceTypeViewModel>
	{
		#region Iboutlets

		[Outlet]
		RoundedCornerButton AnchorButton { get; set; }

		[Outlet]
		DynamicHeightTableView AnchorTableView { get; set; }

		[Outlet]
		UIView TableViewBorder { get; set; }

		#endregion

		#region Properties

		public override UITableView TableView => AnchorTableView;

		public override IEnumerable<Tools.Helpers.ICellMapping> ViewModelMappings
		{
			get
			{
				yield return new CellMapping<LabelTableViewCell, IMvxNotifyPropertyChanged>();
			}
		}

		#endregion

		#region Methods

		public override void ViewDidLoad()
		{
			base.ViewDidLoad();

			// Gives the container a 1-point light grey (227, 227, 227) border. MasksToBounds clips
			// the table to the container's bounds.
			TableViewBorder.Layer.BorderColor = UIColor.FromRGB(227, 227, 227).CGColor;
			TableViewBorder.Layer.BorderWidth = 1.0f;
			TableViewBorder.Layer.MasksToBounds = true;

			// Runs any pending layout now, so the views have their frames right after loading.
			View.LayoutIfNeeded();
		}

		protected override void ApplyBindings()
		{
			base.ApplyBindings();

			var set = this.CreateBindingSet<ChooseDeviceTypeViewController, ChooseDeviceTypeViewModel>();

			set.Bind(AnchorButton).To(x => x.SelectDeviceTypeCommand);

			set.Apply();
		}

		public override void ViewWillAppear(bool animated)
		{
			base.ViewWillAppear(animated);

			// With scrolling off, a row is seen only if it fits inside the table's frame.
			this.AnchorTableView.ScrollEnabled = false;
		}

		void ReleaseDesignerOutlets()
		{
			if (AnchorButton != null)
			{
				AnchorButton.Dispose();
				AnchorButton = null;
			}

			if (AnchorTableView != null)
			{
				AnchorTableView.Dispose();
				AnchorTableView = null;
			}

			if (TableViewBorder != null)
			{
				TableViewBorder.Dispose();
				TableViewBorder = null;
			}
		}

		#endregion
	}
}
