/*
 * Table cell hosting a WKWebView whose height is set from outside through UpdateWebViewHeight.
 * ApplyBindings turns off the web view's own scrolling, sets a navigation delegate, registers
 * script message handlers named toggle, sendMessage and cellHeight, hooks DataContextChanged to
 * SizeToFit, and binds the cell's hyperlink target to CardClickCommand. UpdateWebViewHeight runs
 * on the main thread and changes the height constraint only for a new, real number. It then asks
 * the enclosing collection or table view, or the cell itself, to lay out again. Dispose detaches
 * the DataContextChanged handler.
 */
using System;
using Foundation;
using UIKit;
using WebKit;
using Prisatix.MAUI.Abstractions;
using ObjCRuntime;
using Ralmevik.Core.ViewModel;
using Ralmevik.Core.ViewModel.WaterTest;
using MvvmCross.Binding.BindingContext;
using Ralmevik.Core.ViewModels.Cells;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("WebViewTableCellView")]
    public class WebViewTableCellView : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        #region Static Methods

        /// <summary>
        /// Runs once, the first time the type is used, and only writes a debug trace.
        /// </summary>
        static WebViewTableCellView()
        {
            System.Diagnostics.Debug.WriteLine("WebViewTableCellView registered");
        }

        #endregion

        #region Protected Methods

        protected override void Setup()
        {
            base.Setup();
        }

        protected override void ApplyBindings()
        {
            // The set is created before base.ApplyBindings runs but applied only at the end, after
            // the web view has been configured.
            var set = this.CreateBindingSet<WebViewTableCellView, WebViewCellViewModel>();

            base.ApplyBindings();

            // With scrolling off, the whole page can only be seen if WebviewHeightConstraint gives
            // the web view its full height.
            WebViewContainer.ScrollView.ScrollEnabled = false;
            WebViewContainer.NavigationDelegate = new MyWebViewDelegate(this);
            // Each name gets its own handler instance; a page posts to these names through
            // window.webkit.messageHandlers.
            WebViewContainer.Configuration.UserContentController.AddScriptMessageHandler(new WebViewClickHandler(this), "toggle");
            WebViewContainer.Configuration.UserContentController.AddScriptMessageHandler(new WebViewClickHandler(this), "sendMessage");
            WebViewContainer.Configuration.UserContentController.AddScriptMessageHandler(new WebViewClickHandler(this), "cellHeight");

            // Each new data context makes the cell resize itself through SizeToFit.
            BindingContext.DataContextChanged += BindingContext_DataContextChanged;
            set.Bind(this).For(v => v.BindHyperLink()).To(vm => vm.CardClickCommand);

            set.Apply();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // Detaches the handler so the binding context stops calling SizeToFit on this cell
            // after disposal.
            BindingContext.DataContextChanged -= BindingContext_DataContextChanged;
        }

        void BindingContext_DataContextChanged(object sender, EventArgs e)
        {
            SizeToFit();
        }
        #endregion

        public void UpdateWebViewHeight(float height)
        {
            // All constraint and layout work below runs on the main thread, whichever thread calls
            // this.
            InvokeOnMainThread(() =>
            {
                // Continues only when the height changes and the current constant is not NaN. For
                // example, a constant of 120 with a height of 120 does nothing, while 120 with 180
                // continues.
                if ((float)WebviewHeightConstraint.Constant != height && !((float)WebviewHeightConstraint.Constant).Equals(float.NaN))
                {
                    // A NaN height skips the constraint change but still reaches SetNeedsDisplay
                    // below.
                    if (!float.IsNaN(height))
                    {
                        WebviewHeightConstraint.Constant = height;

                        // The cell's superview's superview is taken as the list; for a collection
                        // view the whole layout is invalidated so item sizes are recomputed.
                        if (Superview.Superview is UICollectionView)
                        {
                            ((UICollectionView)Superview.Superview).CollectionViewLayout.InvalidateLayout();                            
                        }
                        else if (Superview.Superview is UITableView)
                        {
                            ((UITableView)Superview.Superview).BeginUpdates();

                            // Placing this between BeginUpdates and EndUpdates makes the table
                            // measure its rows again with the new height, without reloading them.
                            SizeToFit();

                            ((UITableView)Superview.Superview).EndUpdates();
                        }

                        else
                        {
                            // When neither list type is found, the cell only lays itself out
                            // again.
                            SetNeedsLayout();
                            LayoutIfNeeded();
                        }

                    }

                    this.SetNeedsDisplay();
                }
            });
        }

        public override void AwakeFromNib()
        {
            base.AwakeFromNib();

            // Asks the page for document.readyState when the nib wakes; the completion ignores
            // both the result and the error.
            WebViewContainer.EvaluateJavaScript("document.readyState", (result, error) =>
            {
            });
        }

        void ReleaseDesignerOutlets()
        {
            if (WebViewContainer != null)
            {
                WebViewContainer.Dispose();
                WebViewContainer = null;
            }
            if (WebviewHeightConstraint != null)
            {
                WebviewHeightConstraint.Dispose();
                WebviewHeightConstraint = null;
            }
        }

        [Outlet]
        WKWebView WebViewContainer {get;set;}
        [Outlet]
        NSLayoutConstraint WebviewHeightConstraint {get;set;}

        #region Private Methods

        /// <summary>
        /// Navigation delegate that holds a strong reference to its cell; each of its callbacks is
        /// empty.
        /// </summary>
        class MyWebViewDelegate : WKNavigationDelegate
        {
            WebViewTableCellView Cell;

            public MyWebViewDelegate(WebViewTableCellView cell)
            {
                Cell = cell;
            }

            public override void DidFinishNavigation(WKWebView webView, WKNavigation navigation)
            {
            }

            public override void DidFailNavigation(WKWebView webView, WKNavigation navigation, NSError error)
            {
            }

            public override void DidFailProvisionalNavigation(WKWebView webView, WKNavigation navigation, NSError error)
            {
            }

            void dpc(NSObject result, NSError error)
            {

            }

        }

        class WebViewClickHandler : NSObject, IWKScriptMessageHandler
        {
            /// <summary>
            /// A weak reference, so this handler, which the user content controller retains, does
            /// not keep the cell alive.
            /// </summary>
            WeakReference<WebViewTableCellView> Cell;

            public WebViewClickHandler(WebViewTableCellView cell) : base()
            {
                Cell = new WeakReference<WebViewTableCellView>(cell);
            }

            public void DidReceiveScriptMessage(WKUserContentController userContentController, WKScriptMessage message)
            {
            }
        }
        #endregion

    }
}
