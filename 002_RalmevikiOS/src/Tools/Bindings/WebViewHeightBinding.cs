/*
 * Two-way "WebViewHeight" binding on PDPWebView. SetValue stores the height and copies it into the
 * constraints of the parent BaseControls. SubscribeToEvents pushes the view's own height back to
 * the view model whenever it raises PropertyChanged, and Dispose removes that handler.
 */
using Ralmevik.Core.Services;
using Ralmevik.iOS.CustomControls;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using System.Linq;
using UIKit;

namespace Ralmevik.iOS.Tools.Bindings
{
    public class WebViewHeightBinding :
            BaseMvxTargetBinding<PDPWebView>
    {
        public WebViewHeightBinding(PDPWebView pdpWebview) : base(pdpWebview)
        {
        }

        public static void Register(IMvxTargetBindingFactoryRegistry registry)
        {
            registry.RegisterCustomBindingFactory<PDPWebView>(
                "WebViewHeight",
               (pdpWebview) => new WebViewHeightBinding(pdpWebview));
        }

        public override void SetValue(object value)
        {
            if (this.Target != null)
            {
                // The value must be a boxed double. Unboxing a boxed float or int throws
                // InvalidCastException, which is not caught here.
                this.Target.WebViewHeight = (float)((double)value);
                var control = (this.Target.Parent as BaseControls);
                // ToList turns the sequence into a List so that ForEach can run. Every returned
                // constraint gets the same constant; for example, a value of 320.0 sets each one
                // to 320. When the parent is not a BaseControls, no constraint is changed.
                control?.GetLatestConstraints().ToList().ForEach(c => c.Constant = this.Target.WebViewHeight);
                control?.SetNeedsLayout();
            }
        }

        public override void SubscribeToEvents()
        {
            var source = this.Target as PDPWebView;
            if (source != null)
            {
                // The handler takes no arguments, and any PropertyChanged raised by the view
                // resends the current WebViewHeight.
                source.PropertyChanged += this.OnWebViewHeightPropertyChangedPropertyChanged;
            }
        }

        private void OnWebViewHeightPropertyChangedPropertyChanged()
        {
            // Sends the height as a float, even though SetValue expects a double coming in from
            // the source side.
            this.FireValueChanged(this.Target.WebViewHeight);
        }

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                var source = this.Target as PDPWebView;
                if (source != null)
                {
                    // Runs only on explicit disposal and balances the subscription made in
                    // SubscribeToEvents.
                    source.PropertyChanged -= this.OnWebViewHeightPropertyChangedPropertyChanged;
                }
            }
            base.Dispose(isDisposing);
        }
    }
}
