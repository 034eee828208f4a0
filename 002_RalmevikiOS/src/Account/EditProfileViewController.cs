/*
 * Full-screen profile editor whose rows are all text entries. The rows are shown in the
 * ProfileTableView outlet rather than in a table made in code. Because TableView returns that
 * outlet, the base list controller finds a table already present and does not create its own.
 */
using System.Collections.Generic;
using Foundation;
using UIKit;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.iOS.Helpers;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using Ralmevik.Core.Tools.Constants;

namespace Ralmevik.iOS.Account;

[MvxModalPresentation(ModalPresentationStyle = UIModalPresentationStyle.FullScreen, WrapInNavigationController = true)]
[Register("EditProfileViewController")]
public class EditProfileViewController : BaseListViewController<EditProfileViewModel>
{
	public override UITableView TableView => ProfileTableView;

    public override IEnumerable<ICellMapping> ViewModelMappings => new ICellMapping[]
    {
        new CellMapping<Core.ViewModels.Cells.EntryCellViewModel, Views.Cells.EntryTableViewCell>()
    };

    public override void ViewWillAppear(bool animated)
    {
	    base.ViewWillAppear(animated);
	    
	    // Sets the tint for the whole window, not only for this screen.
	    Platform.GetCurrentUIWindow().TintColor = MvvmCross.Plugin.Color.Platforms.Ios.MvxColorExtensions.ToNativeColor(Colors.White);
    }

    [Outlet]
	private UITableView ProfileTableView { set; get; }

	private void ReleaseDesignerOutlets ()
	{
	}
}
