using System.Collections.Generic;
using CoreGraphics;
using Foundation;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.MyPool;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.Views.Cells;
using Ralmevik.iOS.View.Base;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using UIKit;
using MvvmCross.Binding.BindingContext;

namespace Ralmevik.iOS.Views.MyPool
{
	[MvxModalPresentation(WrapInNavigationController = true, ModalPresentationStyle = UIModalPresentationStyle.FullScreen)]
	[Register("MaintenanceRemindersViewController")]
	public class MaintenanceRemindersViewController : BaseListViewController<MaintenanceRemindersViewModel>
	{
		#region Iboutlets

		[Outlet]
		UIView ButtonContainer { get; set; }

		[Outlet]
		UIImageView ImageHeader { get; set; }

		[Outlet]
		UITableView RemindersTableView { get; set; }

		[Outlet]
		UIButton SetRemindersButton { get; set; }

		#endregion

		#region Properties

		public override UITableView TableView => RemindersTableView;

		#endregion

		#region Methods

		protected override void ApplyBindings()
		{
			base.ApplyBindings();

			// The header image comes from _preferenceKit; the button's title is the view model's.
			ImageHeader.Image = _preferenceKit.GetUIImage("icon_remind_large");
			ImageHeader.ContentMode = UIViewContentMode.ScaleAspectFill;

			SetRemindersButton.SetTitle(ViewModel.SubmitButtonTitle, UIControlState.Normal);

			var set = this.CreateBindingSet<MaintenanceRemindersViewController, MaintenanceRemindersViewModel>();
			set.Bind(SetRemindersButton).To(o => o.SubmitCommand);
			set.Apply();
		}

		public override IEnumerable<Tools.Helpers.ICellMapping> ViewModelMappings
		{
			get
			{
				yield return new CellMapping<RemindersHeaderCellViewModel, RemindersHeaderTableViewCell>();
				yield return new CellMapping<ReminderNotificationSettingsCellViewModel, ReminderNotificationSettingsTableViewCell>();
				yield return new CellMapping<NotificationDisabledCellViewModel, NotificationsDisabledTableViewCell>();
			}
		}

		public override void ViewDidLoad()
		{
			base.ViewDidLoad();
			Title = ViewModel.ViewTitle;

			// The base list controller makes the table the whole view, so the button that sets the
			// reminders is shown below the rows, as the table's footer.
			ButtonContainer.AddSubview(SetRemindersButton);
			TableView.TableFooterView = ButtonContainer;

			UIImageView logo = new UIImageView(UIImage.FromBundle("logo"))
			{
				Frame = new CoreGraphics.CGRect(0, 0, 60, 40),
				ContentMode = UIViewContentMode.ScaleAspectFit
			};

			// Close runs the view model's close, which asks about unsaved changes and closes the
			// modal through the presenter (a dismissal behind its back leaves it presenting from
			// a closed screen).
			var closeButton = new UIBarButtonItem(UIBarButtonSystemItem.Close);
			closeButton.EnableAppThemeColour();

			closeButton.Clicked += (sender, e) =>
			{
				ViewModel.CloseCommand.Execute(null);
			};

			this.NavigationItem.SetLeftBarButtonItem(new UIBarButtonItem(logo), true);
			this.NavigationItem.SetRightBarButtonItem(closeButton, false);
		}

		public override void ViewWillAppear(bool animated)
		{
			// The base puts its own bar buttons on at every appearance; this screen keeps its logo and Close.
			var (left, right) = (NavigationItem.LeftBarButtonItem, NavigationItem.RightBarButtonItem);
			base.ViewWillAppear(animated);
			NavigationItem.SetLeftBarButtonItem(left, false);
			NavigationItem.SetRightBarButtonItem(right, false);
		}

		void ReleaseDesignerOutlets()
		{
			if (ButtonContainer != null)
			{
				ButtonContainer.Dispose();
				ButtonContainer = null;
			}

			if (ImageHeader != null)
			{
				ImageHeader.Dispose();
				ImageHeader = null;
			}

			if (RemindersTableView != null)
			{
				RemindersTableView.Dispose();
				RemindersTableView = null;
			}

			if (SetRemindersButton != null)
			{
				SetRemindersButton.Dispose();
				SetRemindersButton = null;
			}
		}
		#endregion
	}
}
