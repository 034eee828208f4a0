/*
 * Shows subscription management modally inside a navigation controller as a timeline. It has a
 * title row and timeline rows, each keyed by its view model's type name and shown with its own
 * nib.
 */
using Foundation;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.Core.ViewModels.Cells.Account;
using Ralmevik.DTO.Responses;
using Ralmevik.iOS.Tools.Extensions;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.UserControllers;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using MvvmCross.ViewModels;
using System.Collections.Generic;
using UIKit;

namespace Ralmevik.iOS.Views.Account
{
    [MvxModalPresentation(WrapInNavigationController = true)]
    public class SubscriptionManagementViewController : BaseListViewController<SubscriptionManagementViewModel>
    {
        public SubscriptionManagementViewController()
        {
        }

        public override IEnumerable<ICellMapping> ViewModelMappings
        {
            get
            {
                yield return new CellMapping<TimelineTitleCellViewModel>(nameof(TimelineTitleCellViewModel), UINib.FromName(nameof(TimelineTitleTableViewCell), NSBundle.MainBundle));
                yield return new CellMapping<TimelineCellViewModel>(nameof(TimelineCellViewModel), UINib.FromName(nameof(TimelineTableViewCell), NSBundle.MainBundle));
            }
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            // Runs after the base setup and turns off touch effects for timeline rows only, so
            // title rows keep theirs.
            this.TableView.RemoveItemTouchEffects<TimelineCellViewModel>();
        }
    }
}
