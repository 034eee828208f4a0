/*
 * Shows product details as HTML in a PDPWebView, from ProductDetailsCellViewModel. The view
 * model's ShowDetails flag collapses or expands the web view's description through the Expanded
 * setter. The cell is also the web view's navigation delegate and reloads its HTML string whenever
 * a navigation finishes.
 */
using Foundation;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Extensions;
using Ralmevik.iOS.ViewModels.Cells;
using Ralmevik.iOS.Views.Base;
using Ralmevik.Core.ViewModels.Cells;
using MvvmCross.Binding.BindingContext;
using System;
using UIKit;
using WebKit;


namespace Ralmevik.iOS.Views.Cells
{
    [Register("ProductDetailsTableViewCell")]
    public partial class ProductDetailsTableViewCell : BaseHtmlTableViewCell, IWKNavigationDelegate
    {
        public static readonly NSString Key = new NSString("ProductDetailsTableViewCell");
        public static readonly UINib Nib;

        /// <summary>
        /// Write-only. ShowDetails true passes false to CollapseDescription, so the description is
        /// expanded; the second argument is always false here.
        /// </summary>
        public bool Expanded
        {
            set
            {
                ProductDetailWebView.CollapseDescription(!value, false);
            }
        }

        static ProductDetailsTableViewCell()
        {
            Nib = UINib.FromName("ProductDetailsTableViewCell", NSBundle.MainBundle);
        }

        protected override void Setup()
        {
            base.Setup();
            // Makes this cell receive the web view's navigation callbacks, including
            // DidFinishNavigation below.
            ProductDetailWebView.NavigationDelegate = this;
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            var set = this.CreateBindingSet<ProductDetailsTableViewCell, ProductDetailsCellViewModel>();

            set.Bind(this).For(v => v.Html).To(vm => vm.ProductDescription);

            set.Bind(this).For(nameof(Expanded)).To(vm => vm.ShowDetails);

            set.Apply();
        }

        /// <summary>
        /// Export maps this method to the WebKit navigation-delegate selector, so WebKit calls it
        /// after each navigation completes.
        /// </summary>
        [Export("webView:didFinishNavigation:")]
        public void DidFinishNavigation(WKWebView webView, WKNavigation navigation)
        {
            // The load runs on the main thread; InvokeOnMainThread returns at the first await and
            // does not wait for the load to finish.
            InvokeOnMainThread(async () =>
            {
                await ProductDetailWebView.LoadHtmlString();
            });
        }

        /// <summary>
        /// ContainerView, DescriptionLabel and ExpandButton take no bindings in this cell; only
        /// ProductDetailWebView is bound.
        /// </summary>
        [Outlet]
        UIView ContainerView { get; set; }

        [Outlet]
        UILabel DescriptionLabel { get; set; }

        [Outlet]
        UIButton ExpandButton { get; set; }

        [Outlet]
        PDPWebView ProductDetailWebView { get; set; }

        /// <summary>
        /// Disposes each outlet that is still set and clears it.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (ContainerView != null)
            {
                ContainerView.Dispose();
                ContainerView = null;
            }

            if (DescriptionLabel != null)
            {
                DescriptionLabel.Dispose();
                DescriptionLabel = null;
            }

            if (ExpandButton != null)
            {
                ExpandButton.Dispose();
                ExpandButton = null;
            }

            if (ProductDetailWebView != null)
            {
                ProductDetailWebView.Dispose();
                ProductDetailWebView = null;
            }
        }
    }
}
