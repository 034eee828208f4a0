/*
 * Renders one transaction row from a TransactionCellViewModel. Setup fixes the fonts of the id and
 * date labels, and ApplyBindings fills the id, status, total, date and item count labels plus an
 * optional subscription block. The status label and the subscription container go through
 * extension bindings, BindStatus and Visibility, while the other labels take their values as plain
 * text.
 */
using Foundation;
using Ralmevik.Core.Extensions;
using Ralmevik.iOS.Extensions;
using Ralmevik.iOS.Utilities;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.ViewModels.RowData;
using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
	[Register ("TransactionTableViewCell")]
	public class TransactionTableViewCell : BaseTableViewCell
	{
		protected override void Setup()
		{
			// Only these two labels get fonts set in code, bold 13 for the id and regular 13 for
			// the date; the rest keep whatever the layout gives them.
			TransactionIdLabel.Font = Fonts.AppFont(FontType.Bold, 13);
			TransactionDateLabel.Font = Fonts.AppFont(FontType.Regular, 13);
		}

		protected override void ApplyBindings()
		{
			var set = this.CreateBindingSet<TransactionTableViewCell, Core.ViewModels.Cells.TransactionCellViewModel>();
			set.Bind(TransactionIdLabel).To(vm => vm.TransactionId);
			// BindStatus targets the label itself, so TransactionStatus is handed to that
			// extension instead of being written to Text directly.
			set.Bind(TransactionStatusLabel).For(v => v.BindStatus()).To(vm => vm.TransactionStatus);
			set.Bind(TransactionTotalLabel).To(vm => vm.TransactionItemTotal);
			set.Bind(TransactionDateLabel).To(vm => vm.TransactionDate);
			set.Bind(ItemCountLabel).To(vm => vm.ItemCount);
			// BelongsToSubscription drives the Visibility binding on the stack view that holds the
			// subscription title, whose text comes separately from SubscriptionName.
			set.Bind(SubscriptionContainer).For(v => v.Visibility()).To(vm => vm.BelongsToSubscription);
			set.Bind(SubscriptionTitleLabel).To(vm => vm.SubscriptionName);
			set.Apply();
		}

		[Outlet]
		UIKit.UIView BorderView { get; set; }

		[Outlet]
		UIKit.UILabel ItemCountLabel { get; set; }

		[Outlet]
		UIKit.UIStackView SubscriptionContainer { get; set; }

		[Outlet]
		UIKit.UILabel SubscriptionTitleLabel { get; set; }

		[Outlet]
		UIKit.UILabel TransactionDateLabel { get; set; }

		[Outlet]
		UIKit.UILabel TransactionIdLabel { get; set; }

		[Outlet]
		UIKit.UILabel TransactionStatusLabel { get; set; }

		[Outlet]
		UIKit.UILabel TransactionTotalLabel { get; set; }

		void ReleaseDesignerOutlets ()
		{
			if (BorderView != null) {
				BorderView.Dispose ();
				BorderView = null;
			}

			if (ItemCountLabel != null) {
				ItemCountLabel.Dispose ();
				ItemCountLabel = null;
			}

			if (SubscriptionContainer != null) {
				SubscriptionContainer.Dispose ();
				SubscriptionContainer = null;
			}

			if (SubscriptionTitleLabel != null) {
				SubscriptionTitleLabel.Dispose ();
				SubscriptionTitleLabel = null;
			}

			if (TransactionDateLabel != null) {
				TransactionDateLabel.Dispose ();
				TransactionDateLabel = null;
			}

			if (TransactionIdLabel != null) {
				TransactionIdLabel.Dispose ();
				TransactionIdLabel = null;
			}

			if (TransactionStatusLabel != null) {
				TransactionStatusLabel.Dispose ();
				TransactionStatusLabel = null;
			}

			if (TransactionTotalLabel != null) {
				TransactionTotalLabel.Dispose ();
				TransactionTotalLabel = null;
			}
		}
	}
}
