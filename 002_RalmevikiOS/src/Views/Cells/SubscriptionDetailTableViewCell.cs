using System.Collections.Generic;
using Foundation;
using UIKit;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using Ralmevik.Core.ViewModels.Orders;
using MvvmCross.Binding.iOS.Views;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.Subscriptions;
using Prisatix.MAUI.Callback;

namespace Ralmevik.iOS.Views.Cells
{
    public partial class SubscriptionDetailTableViewCell : View.Base.BaseTableViewCell
    {
        /// <summary>
        /// Write-only property, set by the Options binding below; each new value rebuilds the inner
        /// table's source.
        /// </summary>
        public IEnumerable<BaseCellViewModel> Options
        {
            set
            {

                // The inner table sits inside this cell and is sized by a height constraint, so it
                // must not scroll on its own.
                TableView.ScrollEnabled = false;
                this.TableView.RowHeight = 44;
                // The cast expects the returned source to be an MvxTableViewSource; the reload
                // only runs when a source is returned.
                Source = (MvxTableViewSource)this.TableView.ViewSource(value, RegisterCell, SetupCell);

                if (Source != null)
                {
                    Source.ReloadTableData();

                    // Layout runs before the reload, so the inner table's size is settled before
                    // its rows are drawn again.
                    TableView.LayoutIfNeeded();
                    TableView.ReloadData();
                }
            }
        }

        /// <summary>
        /// The edit tap runs the command from the bound view model, so DataContext must be a
        /// SubscriptionDetailViewModel when tapped. The cancel and skip taps send "cellWasTapped"
        /// up the responder chain.
        /// </summary>
        protected override void Setup()
        {
            base.Setup();
            UITapGestureRecognizer tapGesture = new UITapGestureRecognizer(() =>
            {
                this.Execute(((SubscriptionDetailViewModel)DataContext).EditDeliveryTappedCommand);
            });
            // UILabel ignores touches unless user interaction is enabled, so these gestures depend
            // on that flag in the layout.
            EditLabel.AddGestureRecognizer(tapGesture);
            UITapGestureRecognizer tap2Gesture = new UITapGestureRecognizer(() =>
            {
                SendAction(new ObjCRuntime.Selector("cellWasTapped"), new NSObject(), new NSObject());
            });
            CancelLabel.AddGestureRecognizer(tap2Gesture);
            UITapGestureRecognizer tap3Gesture = new UITapGestureRecognizer(() =>
            {
                SendAction(new ObjCRuntime.Selector("cellWasTapped"), new NSObject(), new NSObject());
            });
            SkipLabel.AddGestureRecognizer(tap3Gesture);
        }

        protected override void ApplyBindings()
        {
            // Many of these bind Hidden to a flag, so the label hides when the flag is true.
            world.Bind(NextRefillDateLabel, "Text", nameof(SubscriptionDetailViewModel.NextRefillDate));
            world.Bind(EditLabel, "Hidden", nameof(SubscriptionDetailViewModel.IsCoolingOff));
            // ActionLabel and CancelLabel both hide once cancellation is scheduled.
            world.Bind(ActionLabel, "Hidden", nameof(SubscriptionDetailViewModel.CancellationScheduled));
            // SkipLabel and SkippedDateLabel both hide while an order can still be skipped.
            world.Bind(SkipLabel, "Hidden", nameof(SubscriptionDetailViewModel.CanSkipOrder));
            world.Bind(CancelLabel, "Hidden", nameof(SubscriptionDetailViewModel.CancellationScheduled));
            world.Bind(SkippedDateLabel, "Hidden", nameof(SubscriptionDetailViewModel.CanSkipOrder));
            // The inner table's height comes from the view model, not from its content.
            world.Bind(TableViewHeight, "Constant", nameof(SubscriptionDetailViewModel.PaymentCellHeight));

            // "trigger" is a custom binding target name on the table.
            world.Bind(TableView, "trigger", nameof(SubscriptionDetailViewModel.OptionSelected));
            world.Bind(this, "Options", nameof(SubscriptionDetailViewModel.Options));
            world.Bind(SkippedDateLabel, "Text", nameof(SubscriptionDetailViewModel.CanBeSkippedUntilDate));

            world.Bind(CCExpirationTitleLabel, "Hidden", nameof(SubscriptionDetailViewModel.HasPaymentMethod));
            world.Bind(CCExpirationDateLabel, "Hidden", nameof(SubscriptionDetailViewModel.HasPaymentMethod));
            world.Bind(CCExpirationDateLabel, "Text", nameof(SubscriptionDetailViewModel.ExpirationDate));

            // StartDateLabel gets two Hidden and two Text bindings; whichever is applied last wins
            // when both change.
            world.Bind(StartTitleLabel, "Hidden", nameof(SubscriptionDetailViewModel.DeliveryPaused));
            world.Bind(StartDateLabel, "Hidden", nameof(SubscriptionDetailViewModel.DeliveryPaused));
            world.Bind(StartDateLabel, "Text", nameof(SubscriptionDetailViewModel.StartDate));

            // The normal refill labels and the paused labels use opposite flags, so only one set
            // shows.
            world.Bind(NextRefillTitleLabel, "Hidden", nameof(SubscriptionDetailViewModel.SubscriptionPaused));
            world.Bind(NextRefillDateLabel, "Hidden", nameof(SubscriptionDetailViewModel.SubscriptionPaused));

            world.Bind(MembershipPausedTitleLabel, "Hidden", nameof(SubscriptionDetailViewModel.SubscriptionNotPaused));
            world.Bind(MembershipPausedDateLabel, "Hidden", nameof(SubscriptionDetailViewModel.SubscriptionNotPaused));
            world.Bind(MembershipPausedDateLabel, "Text", nameof(SubscriptionDetailViewModel.PauseEndDate));

            world.Bind(StartDatePausedTitleLabel, "Hidden", nameof(SubscriptionDetailViewModel.DeliveryNotPaused));
            world.Bind(StartDateLabel, "Hidden", nameof(SubscriptionDetailViewModel.DeliveryNotPaused));
            world.Bind(StartDateLabel, "Text", nameof(SubscriptionDetailViewModel.DeliveryPauseEndDate));
        }
    }
}
