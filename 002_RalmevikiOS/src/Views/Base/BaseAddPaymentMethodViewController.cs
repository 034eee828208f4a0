/*
 * Base for add-payment-method screens that show a card form as a table and handle card scans. The
 * cell mappings pair the form's row view models with their cells, and LoadView adds a rounded save
 * button. ApplyBindings ties the button's title and command to the view model and pulls the view
 * model's CardScan interaction into this controller. When the view model raises a scan request,
 * the scan result becomes a CardScanInformation and is shown through a new CardScanViewModel that
 * also receives this controller.
 */
using System;
using System.Collections.Generic;

using UIKit;

using Foundation;

using MvvmCross.Binding.BindingContext;
using MvvmCross.ViewModels;

using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.iOS.Stores;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.BusinessLayer;
using Ralmevik.iOS.Events.Args.Account;
using Ralmevik.Core.Events.Messages.Account;
using Ralmevik.iOS.View.Base;
using System.Drawing;
using CoreGraphics;
using AVFoundation;
using AudioToolbox;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Helpers;
// The card form's rows under their names in Core and the cells that show them: the header, the
// card number with its scan button, the expiry and the name on the card.
using LeftLabelEntryRightButtonCellViewModel = Ralmevik.Core.ViewModels.Cells.EntryCardCellViewModel;
using LeftLabelEntryRightButtonViewCell = Ralmevik.iOS.Views.Cells.EntryCardTableViewCell;
using LeftLabelRightButtonCellViewModel = Ralmevik.Core.ViewModels.Cells.EntryCardCellViewModel;
using LeftLabelRightButtonCell = Ralmevik.iOS.Views.Cells.EntryCardTableViewCell;
using LeftLabelRightEntryCellViewModel = Ralmevik.Core.ViewModels.Cells.EntryCellViewModel;
using LeftLabelRightEntryTableViewCell = Ralmevik.iOS.Views.Cells.EntryTableViewCell;
using SingleLabelViewModel = Ralmevik.Core.ViewModels.Cells.TextHeaderCellViewModel;
using SingleLabelTableViewCell = Ralmevik.iOS.Views.Cells.TextHeaderTableViewCell;
using QuadCardEntryCellViewModel = Ralmevik.Core.ViewModels.Cells.EntryCardCellViewModel;
using QuadCardEntryCell = Ralmevik.iOS.Views.Cells.EntryCardTableViewCell;
using SingleLineEntryCellViewModel = Ralmevik.Core.ViewModels.Cells.EntryCellViewModel;
using SingleLineEntryTableViewCell = Ralmevik.iOS.Views.Cells.EntryTableViewCell;
using TripleEntryCellViewModel = Ralmevik.Core.ViewModels.Cells.EntryDatePickerCellViewModel;
using TripleEntryCell = Ralmevik.iOS.Views.Cells.EntryDatePickerTableViewCell;

namespace Ralmevik.iOS.Views.Base
{
    public abstract partial class BaseAddPaymentMethodViewController<TViewModel> : BaseListViewController<TViewModel> where TViewModel : AddPaymentMethodViewModel
    {
        /// <summary>
        /// Filled by the one-way CardScan binding; it stays null if the view model supplies no
        /// interaction.
        /// </summary>
        private IMvxInteraction<CardScanArgs> _cardScan;

        private UIButton _achorButton;

        /// <summary>
        /// Write-only so the binding engine can push the view model's interaction in; nothing reads
        /// it back through this property.
        /// </summary>
        public IMvxInteraction<CardScanArgs> CardScan { set => _cardScan = value; }

        public override IEnumerable<ICellMapping> ViewModelMappings
        {
            get
            {
                // Through the aliases above, these seven entries cover four pairs:
                // EntryCardCellViewModel with EntryCardTableViewCell three times,
                // EntryCellViewModel with EntryTableViewCell twice, plus the text header and the
                // date-picker entry.
                yield return new ViewModelToCellMapping<LeftLabelEntryRightButtonCellViewModel, LeftLabelEntryRightButtonViewCell>();

                yield return new ViewModelToCellMapping<LeftLabelRightButtonCellViewModel, LeftLabelRightButtonCell>();

                yield return new ViewModelToCellMapping<LeftLabelRightEntryCellViewModel, LeftLabelRightEntryTableViewCell>();

                yield return new ViewModelToCellMapping<SingleLabelViewModel, SingleLabelTableViewCell>();

                yield return new ViewModelToCellMapping<QuadCardEntryCellViewModel, QuadCardEntryCell>();

                yield return new ViewModelToCellMapping<SingleLineEntryCellViewModel, SingleLineEntryTableViewCell>();

                yield return new ViewModelToCellMapping<TripleEntryCellViewModel, TripleEntryCell>();
            }
        }

        protected BaseAddPaymentMethodViewController()
        {
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
        }

        public override void LoadView()
        {
            base.LoadView();

            // The save button under the form.
            _achorButton = new RoundedCornerButton();
            View.AddSubview(_achorButton);
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            var bindingSet = this.CreateBindingSet<BaseAddPaymentMethodViewController<TViewModel>, TViewModel>();
            bindingSet.Bind(this).For(nameof(CardScan)).To(nameof(CardScan)).OneWay();
            // The title binds by property name. The command binding below has no For, so it uses
            // the button's default event, its tap.
            bindingSet.Bind(_achorButton).For("Title").To(vm => vm.AnchorButtonTitle);
            bindingSet.Bind(_achorButton).To(vm => vm.AnchorButtonCommand);
            // Apply must run before the null check below, because the interaction only reaches
            // _cardScan when the binding sets CardScan.
            bindingSet.Apply();

            // Without an interaction there is nothing to subscribe to, and scan requests are not
            // handled.
            if (_cardScan == null)
                return;

            _cardScan.Requested += (sender, args) =>
            {
                // Month is ExipryMonth as text. When ExpiryPreGen13YearDigit is true, the year is
                // "20" followed by GetLast(2) of CopiedFormat; any other value uses ExipryYear as
                // is.
                var info = new CardScanInformation()
                {
                    CardNumber = args.Value.CardNumber,
                    Month = args.Value.ExipryMonth.ToString(),
                    Year = args.Value.ExpiryPreGen13YearDigit == true ? String.Format("20{0}", args.Value.CopiedFormat.GetLast(2)) : args.Value.ExipryYear.ToString(),
                    CVV = "000",
                    Image = (UIImage)args.Value.CardImage
                };

                // The new view model gets this controller as well as the scan data, and
                // ShowViewModel then presents it.
                var cardScanViewModel = new CardScanViewModel(this, info);

                ShowViewModel(cardScanViewModel);
            };
        }
    }
}
