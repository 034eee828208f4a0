/*
 * Shows membership terms in a web view that every instance of this screen shares, framed by styled
 * buttons whose taps and a checkbox callback reach the view model through bindings. The web view
 * is created once, moved into each new screen's container on load, and each screen requests its
 * page on first appearance, after a readyState probe returns. Link taps inside the page are
 * cancelled and routed by URL: some go to view model actions, some open a Safari view, and
 * webview/call links go to GenericMethodCli. When the screen is really leaving, the shared view's
 * clickHandler script handler is removed.
 */
using CoreAnimation;
using CoreGraphics;
using ImageIO;
using Foundation;
using UIKit;
using MobileCoreServices;
using Ralmevik.iOS.Helpers;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.View.Base.Navigation;
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.Core.ViewModels.Navigation;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding.Views;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.CustomControls;
using WebKit;
using System;
using MvvmCross.Commands;
using Ralmevik.Core.ViewModels.Store;
using Microsoft.Extensions.Logging;
using Ralmevik.Core.Enumerations;

namespace Ralmevik.iOS.Views.Checkout
{
    /// <summary>
    /// Shown modally inside its own navigation controller; Register exposes the class to the
    /// Objective-C runtime under its C# name so the interface file can bind to it.
    /// </summary>
    [MvxModalPresentation(WrapInNavigationController = true)]
    [Register(nameof(MembershipConditionViewController))]
    public class MembershipConditionViewController : BaseViewController<MembershipConditionViewModel>, IWKNavigationDelegate, IWKScriptMessageHandler
    {

        #region Fields

        /// <summary>
        /// Guards ViewWillAppear so the page load and the subscribe or join prompt run once per
        /// instance, not on each later appearance.
        /// </summary>
        private bool _loadOnce;
        /// <summary>
        /// Set only through the binding to the view model's command; DidReceiveScriptMessage
        /// executes it, and while it is null script messages do nothing.
        /// </summary>
        private IMvxAsyncCommand<Tuple<string, bool>> _checkBoxClickCommand;
        private string sourceScript;

        #endregion

        #region Properties

        public IMvxAsyncCommand<Tuple<string, bool>> CheckBoxClickCommand
        {
            set => _checkBoxClickCommand = value;
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            // Rounds the container and clips the web view inside it to the 20-point corners.
            webViewContainer.Layer.CornerRadius = 20.0f;
            webViewContainer.Layer.MasksToBounds = true;

            // Hook the delegate
            GetGlobalWebView().NavigationDelegate = this;
            // Never stops the scroll view from adding safe-area insets, so the page lays out edge
            // to edge inside the rounded container.
            GetGlobalWebView().ScrollView.ContentInsetAdjustmentBehavior = UIScrollViewContentInsetAdjustmentBehavior.Never;
            // Disable long press on web view to get rid of magnifier
            foreach (var subview in GetGlobalWebView().ScrollView.Subviews)
            {
                // Turns off long-press recognizers on each scroll-view subview so the magnifier
                // never appears while the page content stays visible.
                foreach (var recognizer in subview.GestureRecognizers ?? new UIGestureRecognizer[0])
                    if (recognizer is UILongPressGestureRecognizer)
                        recognizer.Enabled = false;
            }
            // Adding the static web view here takes it out of any earlier screen's container,
            // since a view has one superview at a time.
            webViewContainer.Add(GetGlobalWebView());
            buttonCancel.StyleId = "Order_LightButton";
            buttonCancel.ApplyThemingForStyleId(buttonCancel.StyleId);
            buttonOk.StyleId = "Order_DarkButton";
            buttonOk.ApplyThemingForStyleId(buttonOk.StyleId);

    }

        public override void ViewWillAppear(bool animated)
        {
            base.ViewWillAppear(animated);

            if (_loadOnce)
                return;

            _loadOnce = true;

            // Load bundle file - set in BaseViewController
            GetGlobalWebView().EvaluateJavaScript("document.readyState", GlobalWebViewState);

            // Prompt but not until the UIHostingView is visible
            TriggerSubscribeOrJoinDialog();
        }

        public override void ViewWillDisappear(bool animated)
        {
            // Returns early unless the screen is popped, dismissed, or inside a navigation
            // controller being dismissed; a screen merely covered by another presentation keeps
            // the handler.
            base.ViewWillDisappear(animated);

            // Close up or we can get a crash when choosing payment
            if (!IsMovingFromParentViewController && !IsBeingDismissed &&
                !(NavigationController?.IsBeingDismissed ?? false))
                return;

            // Remove the message handler to prevent retain cycle
            GetGlobalWebView().Configuration.UserContentController.RemoveScriptMessageHandler("clickHandler");
        }

        public override void ViewDidAppear(bool animated)
        {
            base.ViewDidAppear(animated);

        }

        protected override void ApplyBindings()
        {
            // Binds both buttons to view-model commands and hands the checkbox command to the
            // setter-only CheckBoxClickCommand property by name.
            var set = this.CreateBindingSet<MembershipConditionViewController, MembershipConditionViewModel>();

            set.Bind(UpdateButton).To(vm => vm.UpdateClickCommand);
            set.Bind(DismissButton).To(vm => vm.DismissConditionsCommand);
            set.Bind(this).For(nameof(CheckBoxClickCommand)).To(vm => vm.CheckBoxClickCommand);

            set.Apply();

        }


        #endregion

        #region Actions

        /// <summary>
        /// Export ties this method to the WKNavigationDelegate selector, so WebKit asks here before
        /// every navigation of the shared view while this screen is its delegate.
        /// </summary>
        [Export("webView:decidePolicyForNavigationAction:decisionHandler:")]
        public void DecidePolicy(WKWebView webView, WKNavigationAction navigationAction,
            Action<WKNavigationActionPolicy> decisionHandler)
        {
            try
            {
                // Only taps on links are intercepted; the initial page load and other navigations
                // go ahead untouched.
                if (navigationAction.NavigationType != WKNavigationType.LinkActivated)
                {
                    decisionHandler(WKNavigationActionPolicy.Allow);
                    return;
                }

                // The handler is answered once, before routing, so a throw in any branch below
                // still leaves the tap cancelled.
                decisionHandler(WKNavigationActionPolicy.Cancel);
                var file = navigationAction.Request.Url.ToString();
                // Matching is exact and case-sensitive, trailing slash included; a near miss such
                // as the same path without the final slash falls through to default.
                switch (file)
                {
                    case "ralmevikapp://membershipconditions/moreinfo/":
                        ViewModel.GoToMoreInfo();
                        break;
                    case "ralmevikapp://membershipconditions/moreinfo/subscription-program/":
                        var subFaqFile = _loginManager.GetAppLink(PageKey.SUBSCRIPTION_PROGRAM);
                        OpenWebView(subFaqFile);
                        break;
                    case "ralmevikapp://membershipconditions/moreinfo/subscription-agreement/":                        
                        var fileUrl = _loginManager.GetAppLink(PageKey.SUBSCRIPTION_SMS_TNC_FILE);
                        // The agreement link must parse as an absolute URI; otherwise the FAQ
                        // error shows and nothing opens.
                        if (!Uri.TryCreate(fileUrl, UriKind.Absolute, out Uri validatedUri))
                        {
                            ViewModel.ShowFAQError();
                            return;
                        }
                        var safariViewController = new SafariServices.SFSafariViewController(new NSUrl(fileUrl));
                        PresentViewController(safariViewController, true, null);
                        break;
                    case "ralmevikapp://webview/url/bonuspoints/":
                        // No need to launch WebView
                        break;
                    default:
                        // Links under the webview/call prefix go to GenericMethodCli with the name
                        // MembershipConditionViewControllerSet and the view model; every other
                        // link opens in a Safari view.
                        if (file.StartsWith("ralmevikapp://webview/call/"))
                        {
                            GenericMethodCli.InvokeGenericMethod(file, "MembershipConditionViewControllerSet", ViewModel);
                        }
                        else
                        {
                            OpenWebView(file);
                        }
                        break;
                }

                
            }
            catch (Exception ex)
            {
                // Failures are logged and shown to the user as the FAQ error.
                _logger.LogError(ex, "Error intercepting url hrefs");
                ViewModel.ShowFAQError();
            }
        }

        public void DidReceiveScriptMessage(WKUserContentController userContentController, WKScriptMessage message)
        {
            if (message == null)
            {
                return;
            }

            // A message body of any type is passed as its string form, always paired with true.
            _checkBoxClickCommand?.Execute(new Tuple<string, bool>(message.Body.ToString(), true));
        }

        #endregion

        #region Helpers

        // Trigger subscribe only happens when coming from Subscribe button in cart or my account
        private void TriggerSubscribeOrJoinDialog()
        {
            // Any other condition shows no prompt; for Subscribe and Join the alert command runs
            // with an empty string and true.
            if (_viewModel.Condition != MembershipConditionType.Subscribe &&
                _viewModel.Condition != MembershipConditionType.Join) return;
            _viewModel.ShowAlertCommand.Execute(new Tuple<string, bool>("", true));          
        }
        #endregion

        #region Shared web view

        /// <summary>
        /// Static, so one web view and its loaded page outlive each screen and are reused by the
        /// next instance.
        /// </summary>
        static WKWebView _globalWebView;

        readonly AppLinks _loginManager = new AppLinks();

        MembershipConditionViewModel _viewModel => ViewModel;

        /// <summary>
        /// Resolved from the IoC container on each access, not cached.
        /// </summary>
        ILogger _logger => MvvmCross.Mvx.IoCProvider.Resolve<ILogger>();

        /// <summary>
        /// The one web view the terms screens share, made on first use.
        /// </summary>
        WKWebView GetGlobalWebView() => _globalWebView ??= new WKWebView(CGRect.Empty, new WKWebViewConfiguration());

        /// <summary>
        /// Once the shared web view reports its state, it loads the terms page.
        /// </summary>
        void GlobalWebViewState(NSObject result, NSError error)
        {
            // Result and error are not checked, so this load runs whatever the readyState probe
            // returned; a null WebPageUrl falls back to the subscription program link.
            GetGlobalWebView().LoadRequest(new NSUrlRequest(new NSUrl(ViewModel.WebPageUrl ?? _loginManager.GetAppLink(PageKey.SUBSCRIPTION_PROGRAM))));
        }

        /// <summary>Shows the page in a Safari view over this screen.</summary>
        void OpenWebView(string url)
        {
            PresentViewController(new SafariServices.SFSafariViewController(new NSUrl(url)), true, null);
        }

        #endregion

        #region Outlets

        [Outlet]
        private UIView actionViewContainer { get; set; }

        [Outlet]
        private CompactRoundedButton buttonCancel { get; set; }

        [Outlet]
        private CompactRoundedButton buttonOk { get; set; }

        [Outlet]
        private RoundedCornerButton DismissButton { get; set; }

        [Outlet]
        private RoundedCornerButton UpdateButton { get; set; }

        [Outlet]
        private UIView webViewContainer { get; set; }

        /// <summary>
        /// Disposes each outlet that is set and nulls it, so a second call finds nothing left to
        /// release.
        /// </summary>
        private void ReleaseDesignerOutlets()
        {
            if (actionViewContainer != null)
            {
                actionViewContainer.Dispose();
                actionViewContainer = null;
            }

            if (buttonCancel != null)
            {
                buttonCancel.Dispose();
                buttonCancel = null;
            }

            if (buttonOk != null)
            {
                buttonOk.Dispose();
                buttonOk = null;
            }

            if (DismissButton != null)
            {
                DismissButton.Dispose();
                DismissButton = null;
            }

            if (UpdateButton != null)
            {
                UpdateButton.Dispose();
                UpdateButton = null;
            }

            if (webViewContainer != null)
            {
                webViewContainer.Dispose();
                webViewContainer = null;
            }
        }

        #endregion
    }
}
