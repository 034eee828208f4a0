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

namespace Ralmevik.iOS.Views.Base
{
    /// <summary>
    /// Base for add-card screens; a card scan request opens a review screen filled from the scan.
    /// </summary>
    public abstract class BaseAddPaymentMethodViewController<TViewModel> : BaseListViewController<TViewModel> where TViewModel : AddPaymentMethodViewModel
    {
        private IMvxInteraction<CardScanArgs> _cardScan;

        private UIButton _achorButton;

        public IMvxInteraction<CardScanArgs> CardScan { set => _cardScan = value; }

        public override IEnumerable<ICellMapping> ViewModelMappings
        {
            get
            {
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
        }

        protected override void ApplyBindings()
        {
            var bindingSet = this.CreateBindingSet<BaseAddPaymentMethodViewController<TViewModel>, TViewModel>();
            bindingSet.Bind(this).For(nameof(CardScan)).To(nameof(CardScan)).OneWay();
            bindingSet.Apply();

            // The interaction has to be bound before this point, or scan events are never hooked
            // up.
            if (_cardScan == null)
                return;

            _cardScan.Requested += (sender, args) =>
            {
                var info = new CardScanInformation()
                {
                    CardNumber = args.Value.CardNumber,
                    Month = args.Value.ExipryMonth.ToString(),
                    Year = args.Value.ExpiryPreGen13YearDigit == true ? String.Format("20{0}", args.Value.CopiedFormat.GetLast(2)) : args.Value.ExipryYear.ToString(),
                    CVV = "000",
                    Image = (UIImage)args.Value.CardImage
                };

                var cardScanViewModel = new CardScanViewModel(this, info);

                ShowViewModel(cardScanViewModel);
            };
        }
    }
}
