using System;
using System.Collections.Generic;
using Foundation;
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.Cells;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using UIKit;

namespace Ralmevik.iOS.Views.Checkout
{
	/// <summary>
	/// Store pickup list (contact and pickup person) with a centred anchor button that saves them
	/// and moves on.
	/// </summary>
	public class StorePickupViewController : BaseListViewController<StorePickupViewModel>
    {
        private RoundedCornerButton _anchorButton;

        public StorePickupViewController()
        {
        }

        public override IEnumerable<ICellMapping> ViewModelMappings
        {
            get
            {
                // Header, contact entries and the pickup-person header are each shown by the
                // table cell named after their cell view model.
                yield break;

            }
        }

        /// <summary>
        /// The button is built in LoadView so it exists before ApplyBindings binds it.
        /// </summary>
        public override void LoadView()
        {
            base.LoadView();

            _anchorButton = new RoundedCornerButton(UIButtonType.System);

            View.AddSubview(_anchorButton);

            // Fixed 80 by 45 point size, centred in the view.
            var constraints = new NSLayoutConstraint[]{
                _anchorButton.CenterXAnchor.ConstraintEqualTo(View.CenterXAnchor),
                _anchorButton.CenterYAnchor.ConstraintEqualTo(View.CenterYAnchor),
                _anchorButton.HeightAnchor.ConstraintEqualTo((nfloat)45f),
                _anchorButton.WidthAnchor.ConstraintEqualTo((nfloat)80f)
            };

            NSLayoutConstraint.ActivateConstraints(constraints);

        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            var set = this.CreateBindingSet<StorePickupViewController, StorePickupViewModel>();
            set.Bind(_anchorButton).For(v => v.BindTitle()).To(vm => vm.AnchorButtonTitle);
            set.Bind(_anchorButton).To(vm => vm.AnchorButtonCommand);
            set.Apply();
        }
    }
}
