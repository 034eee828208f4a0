/*
 * Full-screen notification settings made of toggle rows and disabled-notification rows, in the
 * NotificationsTableView outlet with an image header outlet. base.ViewDidLoad applies the bindings
 * first, so ExpandTable runs with the header image before the table's spacing is set below.
 */
using System.Collections.Generic;
using CoreGraphics;
using Foundation;
using UIKit;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.iOS.Helpers;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;
using MvvmCross.Platforms.Ios.Presenters.Attributes;

namespace Ralmevik.iOS.Account;

[Register("NotificationSettingsViewController")]
[MvxModalPresentation(ModalPresentationStyle = UIModalPresentationStyle.FullScreen, WrapInNavigationController = true)]
public class NotificationSettingsViewController : BaseListViewController<NotificationSettingsViewModel>
{
    [Outlet]
    private UIImageView ImageHeader { set; get; }

    [Outlet]
    private UITableView NotificationsTableView { set; get; }

    public override void ViewDidLoad()
    {
        base.ViewDidLoad();

        // Removes the space under sections; the gaps come only from the blank header and footer
        // views.
        NotificationsTableView.SectionFooterHeight = 0;
        // UIKit widens table header and footer views to the table's width, so only the heights
        // matter: half a margin above the rows and a full margin below.
        NotificationsTableView.TableHeaderView = new UIView(new CGRect(0, 0, 0, ApplicationHelper.Margin / 2));
        NotificationsTableView.TableFooterView = new UIView(new CGRect(0, 0, 0, ApplicationHelper.Margin));
    }

    public override UITableView TableView => NotificationsTableView;

    protected override void ApplyBindings()
    {
        base.ApplyBindings();

        ((int)ImageHeader.Image.Size.Width).ExpandTable(ImageHeader);
    }

    public override IEnumerable<ICellMapping> ViewModelMappings => new ICellMapping[]
    {
        new CellMapping<Core.ViewModels.Cells.NotificationToggleCellViewModel, Views.Cells.NotificationToggleTableViewCell>(),
        new CellMapping<Core.ViewModels.Cells.NotificationDisabledCellViewModel, Views.Cells.NotificationsDisabledTableViewCell>()
    };

    private void ReleaseDesignerOutlets ()
	{
	}
}
