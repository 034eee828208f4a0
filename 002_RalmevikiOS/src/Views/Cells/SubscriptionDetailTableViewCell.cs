/*
 * Shows one subscription's details: refill, start, pause, skip and card expiry dates, edit,
 * action, skip and cancel labels that run commands on tap, and an embedded non-scrolling table of
 * options. Setup attaches tap recognizers that read the SubscriptionDetailCellViewModel from
 * DataContext at tap time. ApplyBindings binds label text and visibility to that view model, and
 * each Options value it pushes runs the Options setter, which rebuilds the inner table's source.
 * The inner table's height comes from a bound constraint, not from its content.
 */
using System.Collections.Generic;
using Foundation;
using UIKit;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using Ralmevik.Core.ViewModels.Orders;
using MvvmCross.Binding.iOS.Views;
using MvvmCross.Platforms.Ios.Binding.Views;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.Subscriptions;
using Prisatix.MAUI.Callback;

namespace Ralmevik.iOS.Views.Cells
{
    public partial class SubscriptionDetailTableViewCell : View.Base.BaseTableViewCell
    {
        /// <summary>
        /// Write-only: each value rebuilds the inner table's source from the given rows, replacing
        /// the previous one.
        /// </summary>
        public IEnumerable<BaseCellViewModel> Options
        {
            set
            {

                // With scrolling off, only rows that fit the bound TableViewHeight are visible;
                // with fixed 44-point rows, three options need 132 points.
                TableView.ScrollEnabled = false;
                this.TableView.RowHeight = 44;
                // A plain cast: null passes through, but a source of any other type would throw
                // InvalidCastException.
                Source = (MvxTableViewSource)this.TableView.ViewSource(value, RegisterCell, SetupCell);

                if (Source != null)
                {
                    Source.ReloadTableData();

                    TableView.LayoutIfNeeded();
                    TableView.ReloadData();
                }
            }
        }

        /// <summary>
        /// The edit tap runs the command from the bound view model, so DataContext must be a
        /// SubscriptionDetailCellViewModel when tapped. The action, cancel and skip taps run the
        /// row's own commands.
        /// </summary>
        protected override void Setup()
        {
            base.Setup();
            // The cast runs at tap time, so a null DataContext throws NullReferenceException and
            // any other type throws InvalidCastException.
            UITapGestureRecognizer tapGesture = new UITapGestureRecognizer(() =>
            {
                this.Execute(((SubscriptionDetailCellViewModel)DataContext).EditDeliveryTappedCommand);
            });
            // UILabel ignores touches unless user interaction is enabled, so these gestures depend
            // on that flag, which the layout sets and is set here as well.
            EditLabel.UserInteractionEnabled = ActionLabel.UserInteractionEnabled = CancelLabel.UserInteractionEnabled = SkipLabel.UserInteractionEnabled = true;
            EditLabel.AddGestureRecognizer(tapGesture);
            // Each label gets its own recognizer because a UIKit gesture recognizer belongs to one
            // view at a time.
            ActionLabel.AddGestureRecognizer(new UITapGestureRecognizer(() => this.Execute(((SubscriptionDetailCellViewModel)DataContext).ActionCommand)));
            UITapGestureRecognizer tap2Gesture = new UITapGestureRecognizer(() =>
            {
                this.Execute(((SubscriptionDetailCellViewModel)DataContext).CancelCommand);
            });
            CancelLabel.AddGestureRecognizer(tap2Gesture);
            UITapGestureRecognizer tap3Gesture = new UITapGestureRecognizer(() =>
            {
                this.Execute(((SubscriptionDetailCellViewModel)DataContext).SkipCommand);
            });
            SkipLabel.AddGestureRecognizer(tap3Gesture);
        }

        protected override void ApplyBindings()
        {
            world.Bind(NextRefillDateLabel, "Text", nameof(SubscriptionDetailCellViewModel.NextRefillDate));
            // The row's action texts: edit, pause or reactivate, skip and cancel.
            world.Bind(EditLabel, "Text", nameof(SubscriptionDetailCellViewModel.EditTitle));
            world.Bind(ActionLabel, "Text", nameof(SubscriptionDetailCellViewModel.ActionTitle));
            world.Bind(SkipLabel, "Text", nameof(SubscriptionDetailCellViewModel.SkipTitle));
            world.Bind(CancelLabel, "Text", nameof(SubscriptionDetailCellViewModel.CancelTitle));
            // Hidden follows the flag directly: EditLabel disappears while IsCoolingOff is true.
            world.Bind(EditLabel, "Hidden", nameof(SubscriptionDetailCellViewModel.IsCoolingOff));
            // ActionLabel and CancelLabel both hide while CancellationScheduled is true.
            world.Bind(ActionLabel, "Hidden", nameof(SubscriptionDetailCellViewModel.CancellationScheduled));
            // SkipLabel and SkippedDateLabel both hide while CanSkipOrder is true and show when it
            // is false.
            world.Bind(SkipLabel, "Hidden", nameof(SubscriptionDetailCellViewModel.CanSkipOrder));
            world.Bind(CancelLabel, "Hidden", nameof(SubscriptionDetailCellViewModel.CancellationScheduled));
            world.Bind(SkippedDateLabel, "Hidden", nameof(SubscriptionDetailCellViewModel.CanSkipOrder));
            // The constant is the inner table's height in points, so PaymentCellHeight decides how
            // many option rows are visible.
            world.Bind(TableViewHeight, "Constant", nameof(SubscriptionDetailCellViewModel.PaymentCellHeight));

            world.Bind(TableView, "trigger", nameof(SubscriptionDetailCellViewModel.OptionSelected));
            // Binding the cell's own Options property means each new Options value from the view
            // model runs the setter above and rebuilds the inner table.
            world.Bind(this, "Options", nameof(SubscriptionDetailCellViewModel.Options));
            world.Bind(SkippedDateLabel, "Text", nameof(SubscriptionDetailCellViewModel.CanBeSkippedUntilDate));

            // Both expiry labels hide while HasPaymentMethod is true.
            world.Bind(CCExpirationTitleLabel, "Hidden", nameof(SubscriptionDetailCellViewModel.HasPaymentMethod));
            world.Bind(CCExpirationDateLabel, "Hidden", nameof(SubscriptionDetailCellViewModel.HasPaymentMethod));
            world.Bind(CCExpirationDateLabel, "Text", nameof(SubscriptionDetailCellViewModel.ExpirationDate));

            // The start title and date hide while delivery is paused; the paused title shows then,
            // and the pause end date shows in the membership paused labels.
            world.Bind(StartTitleLabel, "Hidden", nameof(SubscriptionDetailCellViewModel.DeliveryPaused));
            world.Bind(StartDateLabel, "Hidden", nameof(SubscriptionDetailCellViewModel.DeliveryPaused));
            world.Bind(StartDateLabel, "Text", nameof(SubscriptionDetailCellViewModel.StartDate));

            // The next-refill title and date hide while SubscriptionPaused is true, whereas the
            // membership-paused pair below hides on SubscriptionNotPaused.
            world.Bind(NextRefillTitleLabel, "Hidden", nameof(SubscriptionDetailCellViewModel.SubscriptionPaused));
            world.Bind(NextRefillDateLabel, "Hidden", nameof(SubscriptionDetailCellViewModel.SubscriptionPaused));

            world.Bind(MembershipPausedTitleLabel, "Hidden", nameof(SubscriptionDetailCellViewModel.SubscriptionNotPaused));
            world.Bind(MembershipPausedDateLabel, "Hidden", nameof(SubscriptionDetailCellViewModel.SubscriptionNotPaused));
            world.Bind(MembershipPausedDateLabel, "Text", nameof(SubscriptionDetailCellViewModel.PauseEndDate));

            world.Bind(StartDatePausedTitleLabel, "Hidden", nameof(SubscriptionDetailCellViewModel.DeliveryNotPaused));
        }
    }
}
