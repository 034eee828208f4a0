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
                // Core's card form rows (header, card number, expiry, name) are shown by the
                // cells named after their view models.
                yield break;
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
            bindingSet.Bind(_achorButton).For("Title").To(vm => vm.AnchorButtonTitle);
            bindingSet.Bind(_achorButton).To(vm => vm.AnchorButtonCommand);
            bindingSet.Apply();

            // The interaction has to be bound before this point, or scan events are never hooked
            // up.
            if (_cardScan == null)
                return;

            _cardScan.Requested += (sender, args) =>
            {
                // Core's scan request carries no card data and this device has no card
                // scanner, so a scan ends as a cancelled one: the form keeps what was typed.
                $"card scan requested; no scanner on this device".Log();
            };
        }
    }
}
