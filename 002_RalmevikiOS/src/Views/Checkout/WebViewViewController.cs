/*
 * Runs a web-based payment flow in a WKWebView that fills the view, with this controller as its
 * navigation delegate. Pages come from the view model's ApprovalUrl or from any
 * PostBackUrlsMessage. DecidePolicy sorts every navigation by URL prefix. The failure and success
 * URLs run their commands and stop loading, and the PayPal login post-back is checked through two
 * cookies. Other pages run WebViewLoginFinishedCommand and load. A passing cookie check sets
 * isPayPalLoginComplete, which the next DidFinishNavigation consumes. While the screen shows, the
 * toolbar is hidden through a mediator request.
 */
using System;
using System.Collections.Generic;
using Foundation;
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.iOS.Tools.Helpers;
using UIKit;
using WebKit;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Events.OperationResults;
using Ralmevik.iOS.Events.Requests;
using Ralmevik.Core.Events.Messages;
using Ralmevik.Core.Events.Messages.Checkout;
using System.Threading.Tasks;
using SingleLabelViewModel = Ralmevik.Core.ViewModels.Cells.TextHeaderCellViewModel;
using SingleLabelTableViewCell = Ralmevik.iOS.Views.Cells.TextHeaderTableViewCell;
using CartLoaderCellViewModel = Ralmevik.Core.ViewModels.Cells.LoadMoreCellViewModel;
using CartLoaderTableViewCell = Ralmevik.iOS.Views.Cells.LoadMoreTableViewCell;

namespace Ralmevik.iOS.Views.Checkout
{
    [Register("WebViewViewController")]
	public partial class WebViewViewController : BaseListViewController<WebViewViewModel>, IWKNavigationDelegate
	{
        /// <summary>
        /// Set once in InitializeWebView; ApplyBindings and the post-back message handler load
        /// pages into it.
        /// </summary>
        private WKWebView _webView;

        /// <summary>
        /// Set by the cookie check in DecidePolicy and reset by DidFinishNavigation after it runs
        /// the login-finished command, so each passing login fires that command once from there.
        /// </summary>
        private bool isPayPalLoginComplete = false;

        public override IEnumerable<ICellMapping> ViewModelMappings
        {
            get
            {
                yield return new ViewModelToCellMapping<SingleLabelViewModel, SingleLabelTableViewCell>();

                yield return new ViewModelToCellMapping<CartLoaderCellViewModel, CartLoaderTableViewCell>();
            }
        }

        public WebViewViewController()
        {

        }

        public override void ViewDidLoad()
		{
			base.ViewDidLoad();

            InitializeWebView();
        }

        private void InitializeWebView()
        {
            // The starting frame is replaced by the edge constraints below, because autoresizing
            // masks are turned off.
            _webView = new WKWebView(View.Frame, new WKWebViewConfiguration())
            {
                NavigationDelegate = this,
                TranslatesAutoresizingMaskIntoConstraints = false,
            };

            View.AddSubview(_webView);

            var constraints = new NSLayoutConstraint[]{
                _webView.TopAnchor.ConstraintEqualTo(View.TopAnchor),
                _webView.BottomAnchor.ConstraintEqualTo(View.BottomAnchor),
                _webView.LeadingAnchor.ConstraintEqualTo(View.LeadingAnchor),
                _webView.TrailingAnchor.ConstraintEqualTo(View.TrailingAnchor)
            };

            NSLayoutConstraint.ActivateConstraints(constraints);
        }

        [Export("webView:didStartProvisionalNavigation:")]
        public void DidStartProvisionalNavigation(WKWebView webView, WKNavigation navigation)
        {
           
        }

        [Export("webView:didFinishNavigation:")]
        public void DidFinishNavigation(WKWebView webView, WKNavigation navigation)
        {
            // Waits half a second on the calling thread before reading the flag that the cookie
            // callback may have set.
            Task.Delay(500).Wait();

            if (isPayPalLoginComplete)
            {
                DataContext.WebViewLoginFinishedCommand.Execute(null);

                isPayPalLoginComplete = false;
            }
        }

        [Export("webView:didFailNavigation:withError:")]
        public void DidFailNavigation(WKWebView webView, WKNavigation navigation, NSError error)
        {

        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            Subscriber.Subscribe<PostBackUrlsMessage>(message =>
            {
                // Each message loads its Url in place of the current page.
                _webView.LoadRequest(new NSUrlRequest(new NSUrl(message.Url)));
            });

            // The approval page the view model was opened with replaces whatever page is loaded.
            if (!string.IsNullOrEmpty(ViewModel.ApprovalUrl))
                _webView.LoadRequest(new NSUrlRequest(new NSUrl(ViewModel.ApprovalUrl)));
        }

        [Export("webView:decidePolicyForNavigationAction:decisionHandler:")]
        public void DecidePolicy(WebKit.WKWebView webView, WebKit.WKNavigationAction navigationAction, Action<WebKit.WKNavigationActionPolicy> decisionHandler)
        {
            // All prefix checks ignore case. They run in the order failure, success, login
            // post-back, so a URL that matches more than one prefix is handled by the first match.
            bool payPalLoginPostBack = navigationAction.Request.Url.AbsoluteString.StartsWith(Constants.PAYPAL_AJAX_CALL, StringComparison.OrdinalIgnoreCase);


            if (navigationAction.Request.Url.AbsoluteString.StartsWith(DataContext.FailureUrl, StringComparison.OrdinalIgnoreCase))
            {
                DataContext.WebViewFailedCommand.Execute(null);

                // Cancelling keeps the web view from loading the return page once the view model
                // has been told.
                decisionHandler(WKNavigationActionPolicy.Cancel);
            }
            else if (navigationAction.Request.Url.AbsoluteString.StartsWith(DataContext.SuccessUrl, StringComparison.OrdinalIgnoreCase))
            {
                DataContext.WebViewSuccessCommand.Execute(null);

                decisionHandler(WKNavigationActionPolicy.Cancel);
            }
            else if(payPalLoginPostBack)
            {
                // The decision is made inside the cookie callback, so WebKit waits for it. The
                // navigation is cancelled whatever the cookies hold.
                WKWebsiteDataStore.DefaultDataStore.HttpCookieStore.GetAllCookies(cookies =>
                {
                    var payPalLoginSuccessToken = cookies.GetCookieValue("phlogin");
                    var payPalLoginSuccessTime = cookies.GetCookieValue("ADRUM_BTa");

                    // Only whether each cookie has a value is logged, never the value itself.
                    Console.WriteLine($"PAYPALLOGINPWB present: {!string.IsNullOrEmpty(payPalLoginSuccessToken)}");
                    Console.WriteLine($"ADRUM_BTA present: {!string.IsNullOrEmpty(payPalLoginSuccessTime)}");

                    // If either value equals string.Empty, the login error command runs. Otherwise
                    // the flag is set, and the login-finished command waits for the next finished
                    // navigation.
                    if (payPalLoginSuccessToken == string.Empty || payPalLoginSuccessTime == string.Empty)
                    {
                        DataContext.PayPalLoginErrorCommand.Execute(null);
                    }
                    else
                    {
                        isPayPalLoginComplete = true;
                    }

                    decisionHandler(WKNavigationActionPolicy.Cancel);

                    return;
                });
            }
            else
            {
                // Every other page also runs the login-finished command before it is allowed to
                // load.
                DataContext.WebViewLoginFinishedCommand.Execute(null);

                decisionHandler(WKNavigationActionPolicy.Allow);
            }
        }

        public override void ViewWillAppear(bool animated)
        {
            base.ViewWillAppear(animated);

            // Hides the app toolbar while this screen shows; OperationResult receives the
            // mediator's answer.
            Mediator.Send(new HideToolbarRequest { HideToolbar = true, ResultHandler = OperationResult });
        }

        public override void ViewWillDisappear(bool animated)
        {
            base.ViewWillDisappear(animated);

            // Asks for the toolbar to be shown again as the screen leaves.
            Mediator.Send(new HideToolbarRequest { HideToolbar = false, ResultHandler = OperationResult });
        }

        void ClearPayPalCookies()
        {
            // Matching cookies are collected first and deleted afterwards; each deletion logs the
            // cookie name when it completes.
            WKWebsiteDataStore.DefaultDataStore.HttpCookieStore.GetAllCookies(cookies =>
            {
                var cookiesToDelete = new List<NSHttpCookie>();

                foreach (var obj in cookies)
                {
                    // Names are compared ignoring case under the current culture.
                    if (obj.Name.Equals("ADRUM_BTa", StringComparison.CurrentCultureIgnoreCase) || obj.Name.Equals("PAYPALLOGINPWB", StringComparison.CurrentCultureIgnoreCase))
                    {
                        cookiesToDelete.Add(obj);
                    }
                }

                foreach (var cookie in cookiesToDelete)
                {
                    WKWebsiteDataStore.DefaultDataStore.HttpCookieStore.DeleteCookie(cookie, () =>
                    {
                        System.Diagnostics.Debug.WriteLine("Cookie deleted: " + cookie.Name);
                    });
                }
            });
        }

        void ReleaseDesignerOutlets()
        {
        }
    }
}
