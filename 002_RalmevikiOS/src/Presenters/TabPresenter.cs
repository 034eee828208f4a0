/*
 * A view presenter that routes the app's iOS lifecycle events into the core messenger and maps
 * view types to their presentation attributes. ConfigureApplicationLifecycleCallbacks creates the
 * lifecycle callbacks and forwards each state change as an ApplicationStateChangedMessage. It also
 * subscribes to that message, so a state change ends by refreshing location settings in
 * ZenravexAppManager.config. OnLifecycleReady runs this setup with the hub from the MvvmCross
 * container. Separate helpers reset the window's keyboard appearance to Default, once or on every
 * return to the foreground.
 */
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools.Messages;
using Ralmevik.Core.ViewModels.AgeVerification;
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.Core.ViewModels.Dashboard;
using Ralmevik.Core.ViewModels.ErrorReport;
using Ralmevik.Core.ViewModels.LocationPermission;
using Ralmevik.Core.ViewModels.Login;
using Ralmevik.Core.ViewModels.Menu;
using Ralmevik.Core.ViewModels.OrderReceipt;
using Ralmevik.Core.ViewModels.SignIn;
using Ralmevik.Core.ViewModels.Start;
using Ralmevik.Core.ViewModels.StaticPage;
using Ralmevik.iOS.Callbacks;
using Ralmevik.iOS.Helpers;
using MvvmCross;
using MvvmCross.Platforms.Ios.Presenters;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using MvvmCross.Plugin.Messenger;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using UIKit;

namespace Ralmevik.iOS.Presenters
{
    public class TabPresenter : MvxIosViewPresenter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ConfigureApplicationLifecycleCallbacks(IMessageHub messenger)
        {
            // The callbacks are built on the shared application instance and must be configured
            // before they can raise OnStateChange.
            var applicationCallbacks = new ApplicationLifecycleCallbacks(UIApplication.SharedApplication);
            applicationCallbacks.ConfigureApplicationCallbacks();

            // Subscribe to app state change function to publish state change into messenger.
            // Note this can be done in other ways, for example we could avoid the need to publish a message and simply handle this in Presenter.
            // However this shows how you can hook into the iOS application codes and then tunnel that into an IMessenger.
            // Then it can be handled anywhere within the core app much the same as a normal event.
            ApplicationLifecycleCallbacks.OnStateChange += (state, isFirstActivation) => {
                // The message carries this presenter as sender, plus the new state and whether
                // this is the first activation.
                messenger.Publish(new ApplicationStateChangedMessage(this, state, isFirstActivation));
            };

            // OnStateChange is static, so each call of this method adds another forwarding handler
            // and another subscription. Calling it twice publishes and handles every state change
            // twice.
            messenger.Subscribe<ApplicationStateChangedMessage>(OnApplicationStateChangedMessage);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnApplicationStateChangedMessage(ApplicationStateChangedMessage msg)
        {
            // State changes that arrive before ZenravexAppManager.config is set are ignored rather
            // than throwing.
            if (ZenravexAppManager.config != null)
                ZenravexAppManager.config.ChangeLocationConfigValues();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void RegisterAttributeTypes()
        {
            // Each entry pairs a view type with the presentation attribute type used to present
            // it. base.RegisterAttributeTypes is not called, so this override adds exactly these
            // twelve entries.
            ViewTypeToRequestTypeMap.Add(typeof(DashboardView), typeof(DashboardPresentationAttribute));
            ViewTypeToRequestTypeMap.Add(typeof(SignInView), typeof(SignInPresentationAttribute));
            ViewTypeToRequestTypeMap.Add(typeof(StartView), typeof(StartPresentationAttribute));
            ViewTypeToRequestTypeMap.Add(typeof(ReceiptView), typeof(ReceiptPresentationAttribute));
            ViewTypeToRequestTypeMap.Add(typeof(OrderDetailsView), typeof(OrderDetailsPresentationAttribute));
            ViewTypeToRequestTypeMap.Add(typeof(MenuView), typeof(MenuPresentationAttribute));
            ViewTypeToRequestTypeMap.Add(typeof(LocationPermissionView), typeof(LocationPermissionPresentationAttribute));
            ViewTypeToRequestTypeMap.Add(typeof(AgeVerificationView), typeof(AgeVerificationPresentationAttribute));
            ViewTypeToRequestTypeMap.Add(typeof(SignInSuccessView), typeof(SignInSuccessPresentationAttribute));
            ViewTypeToRequestTypeMap.Add(typeof(StaticPageView), typeof(StaticPagePresentationAttribute));
            ViewTypeToRequestTypeMap.Add(typeof(ViewOrderView), typeof(ViewOrderPresentationAttribute));
            ViewTypeToRequestTypeMap.Add(typeof(ErrorReportView), typeof(ErrorReportPresentationAttribute));


        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnLifecycleReady(object s, System.EventArgs e)
        {
// The hub is resolved at call time, so it must already be registered in the MvvmCross container.
this.ConfigureApplicationLifecycleCallbacks(Mvx.IoCProvider.Resolve<IMessageHub>());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void ResetKeyboardAppearance()
        {
// This requires WindowManager.Window to exist, so it is only meaningful after the presenter's
// window is set up.
this.WindowManager.Window.KeyboardAppearance = UIKeyboardAppearance.Default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void ObserveEnterForeground()
        {
// The handler runs on every will-enter-foreground notification and restores the default keyboard
// appearance each time the app comes back from the background.
UIApplication.Notifications.ObserveWillEnterForeground((sender, e)  => {
            this.WindowManager.Window.KeyboardAppearance = UIKeyboardAppearance.Default;
            });
        }
    }
}
