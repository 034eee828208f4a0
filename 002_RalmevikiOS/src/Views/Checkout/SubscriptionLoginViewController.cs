/*
 * Modal login step for subscriptions, shown in a navigation controller and listing entry rows. The
 * navigation toolbar is hidden as this screen appears and shown again as it leaves.
 */
using System.Collections.Generic;

using Foundation;
using MvvmCross.Platforms.Ios.Presenters.Attributes;

using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.iOS.Views.Cells;
using Ralmevik.iOS.Views.Cells.Checkout;
using Ralmevik.Core.Events.Messages;
using Ralmevik.Core.Events.Messages.Account;
using Ralmevik.iOS.Events.OperationResults;
using Ralmevik.iOS.Events.Requests;
using Ralmevik.Events.Messages.Checkout;
using Ralmevik.Core.Tools.Global;
using Ralmevik.iOS.Tools;

namespace Ralmevik.iOS.Views.Checkout
{
    [MvxModalPresentationAttribute(WrapInNavigationController = true)]
    public class SubscriptionLoginViewController : BaseListViewController<SubscriptionLoginViewModel>
    {
        public SubscriptionLoginViewController()
        {
        }

        public override IEnumerable<ICellMapping> ViewModelMappings
        {
            get
            {
                yield return new ViewModelToCellMapping<Core.ViewModels.Cells.EntryCellViewModel, EntryTableViewCell>();
            }
        }

        public override void ViewWillAppear(bool animated)
        {
            base.ViewWillAppear(animated);

            // The null-conditional call skips the toolbar change when the screen has no navigation
            // controller.
            NavigationController?.SetToolbarHidden(true, animated);
        }

        public override void ViewWillDisappear(bool animated)
        {
            base.ViewWillDisappear(animated);

            // Turns the toolbar back on when leaving, whatever state it had before this screen
            // appeared.
            NavigationController?.SetToolbarHidden(false, animated);
        }
    }
}
