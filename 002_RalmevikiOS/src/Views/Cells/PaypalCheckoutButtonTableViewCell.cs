/*
 * Checkout option cell bound to a CheckoutMethodSelectionViewModel as a whole. The button's
 * content, background and border colour, and the root view's background, each come from a named
 * value converter that receives the entire view model. A tap on the button runs
 * CheckoutTypeButtonClickCommand.
 */
using Ralmevik.Core.ViewModels.Cell;
using Ralmevik.iOS.View.Base;
using Foundation;
using Ralmevik.iOS.CustomControls;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("PaypalCheckoutButtonTableViewCell")]
    public class PaypalCheckoutButtonTableViewCell : BaseTableViewCell
    {
        static PaypalCheckoutButtonTableViewCell()
        {
        }

        protected override void Setup()
        {
            base.Setup();
            // A zero separator inset runs the separator line across the full width of the cell.
            SeparatorInset = UIEdgeInsets.Zero;
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();
            var bindingSet = this.CreateBindingSet<PaypalCheckoutButtonTableViewCell, CheckoutMethodSelectionViewModel>();
            // Binding To(x => x) hands the whole view model to the named converter rather than a
            // single property; the three colour bindings below use the same approach.
            bindingSet.Bind(PaypalCheckoutButton).To(x => x).WithConversion("CheckoutMethodSelection");
            bindingSet.Bind(PaypalCheckoutButton).For(x => x.TouchUpInsideCommand).To(x => x.CheckoutTypeButtonClickCommand);
            bindingSet.Bind(PaypalCheckoutButton).For(x => x.BackgroundColor).To(x => x).WithConversion("ButtonBackGround");
            bindingSet.Bind(PaypalCheckoutButton).For(x => x.BorderColor).To(x => x).WithConversion("ButtonBorderColor");
            bindingSet.Bind(RootView).For(x => x.BackgroundColor).To(x => x).WithConversion("ButtonRootBackGround");
            bindingSet.Apply();

            // The title is cleared after Apply, so the button shows no text title in its normal
            // state.
            PaypalCheckoutButton.SetTitle(null, UIControlState.Normal);
        }

        [Outlet]
        private RoundedCornerButton PaypalCheckoutButton { get; set; }

        [Outlet]
        private UIView RootView { get; set; }

        private void ReleaseDesignerOutlets()
        {
            if (PaypalCheckoutButton != null)
            {
                PaypalCheckoutButton.Dispose();
                PaypalCheckoutButton = null;
            }

            if (RootView != null)
            {
                RootView.Dispose();
                RootView = null;
            }
        }
    }
}
