/*
 * Checkout's list of saved payment methods, built on the shared payment-methods base. LoadView
 * adds an extra rounded button to the root view. ApplyBindings then connects the button's title,
 * tap command and hidden state to CheckoutPaymentMethodsViewModel.
 */
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.iOS.Views.Base;
using MvvmCross.Binding.BindingContext;


namespace Ralmevik.iOS.Views.Checkout
{
    public class CheckoutPaymentMethodsViewController : BasePaymentMethodsViewController<CheckoutPaymentMethodsViewModel>
    {
        /// <summary>
        /// Below the saved cards, as on the account's list: the view model's add button.
        /// </summary>
        public override void LoadView()
        {
            // The base LoadView must run first so View exists before the button is added to it.
            base.LoadView();
            _achorButton = new Ralmevik.iOS.CustomControls.RoundedCornerButton();
            View.AddSubview(_achorButton);
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            var set = this.CreateBindingSet<CheckoutPaymentMethodsViewController, CheckoutPaymentMethodsViewModel>();
            set.Bind(_achorButton).For("Title").To(vm => vm.AnchorButtonTitle);
            set.Bind(_achorButton).To(vm => vm.AnchorButtonCommand);
            // The inverted converter flips the flag, so AnchorViewVisible true gives Hidden false
            // and the button shows. When the flag is false, the button is hidden.
            set.Bind(_achorButton).For(v => v.Hidden).To(vm => vm.AnchorViewVisible).WithConversion(new Ralmevik.iOS.Views.Cells.InvertedBoolConverter());
            set.Apply();
        }
    }
}
