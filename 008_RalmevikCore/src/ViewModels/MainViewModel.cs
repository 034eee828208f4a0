/*
 * Main screen view model that reacts to app messages. It shows or hides a no-connection hint when
 * connectivity changes or the screen appears. It asks for an app review once after a review-prompt
 * message, and it keeps the cart count in step on login, logout and cart updates. It also runs a
 * deep link stored in settings, and its water-test command goes through
 * ValidatePoolProfileAndStartWaterTest.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Routing.Presentation;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.Tools.Messages;
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.Core.ViewModels.WaterTesting;
using Ralmevik.Core.ViewModels.WaterTesting.AccuBlue;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Ralmevik.Core.ViewModels
{
    public class MainViewModel : PreAccuBlueWaterTestViewModel
    {
        private IMvxAsyncCommand _waterTestCommand;
        private IMvxAsyncCommand _openDeepLinkCommand;
        private bool _showReviewPrompt;

        public IMvxAsyncCommand WaterTestCommand => _waterTestCommand ??
                                                    (_waterTestCommand = new MvxAsyncCommand(ValidatePoolProfileAndStartWaterTest));

        public IMvxAsyncCommand OpenDeepLinkCommand => _openDeepLinkCommand ??
                                                       (_openDeepLinkCommand = new MvxAsyncCommand(DoExecuteDeepLink));

        protected override bool ShouldTrackPage => false;

        public MainViewModel(IAggregatedServices services) : base(services)
        {
            // The flag is only recorded here; the prompt itself is requested on a later
            // ViewAppeared.
            Messenger.SubscribeOnlyOnce<ShowReviewPromptMessage>(this, msg => { _showReviewPrompt = true; });
            Messenger.SubscribeOnlyOnce<ConnectivityChangedMessage>(this, async msg => { await CheckConnection(); });
            Messenger.SubscribeOnlyOnce<UpdateCartCountMessage>(this, msg => { CartItemCount = msg.Payload; });
        }

        public override async void ViewAppeared()
        {
            base.ViewAppeared();

            // When offline, the review prompt is not attempted and the flag stays set for a later
            // appearance.
            if (await CheckConnection() == false)
                return;

            if (_showReviewPrompt)
            {
                // Cleared before the request, so one message leads to at most one review request.
                _showReviewPrompt = false;
                await ApplicationService.RequestAppReviewIfNeeded();
            }
        }

        protected override void OnLogin(LoginMessage obj)
        {
            base.OnLogin(obj);
            CartItemCount = SessionProvider.Session.CartCount;
        }

        protected override void OnLogout(LogoutMessage obj)
        {
            base.OnLogout(obj);
            CartItemCount = 0;
        }

        private async Task<bool> CheckConnection()
        {
            if (ConnectivityHelper.IsConnected)
            {
                await NavigationService.ChangePresentation(new ToggleNoConnectionHint(false));
            }
            else
            {
                AnalyticsService.TrackPage("No Connection");
                await NavigationService.ChangePresentation(new ToggleNoConnectionHint(true));
            }

            // Callers such as ViewAppeared use this result to stop early when offline.
            return ConnectivityHelper.IsConnected;
        }

        private async Task DoExecuteDeepLink()
        {
            var url = Settings.DeepLinkUrl;

            // A blank setting means there is no pending deep link, and nothing is done.
            if (!string.IsNullOrWhiteSpace(url))
            {
                try
                {
                    await ApplicationService.InitializeAsync();

                    if (await NavigationService.CanNavigate(url))
                    {
                        await NavigationService.Navigate(url);
                        var eventName = AnalyticsHelper.GetEventNameForDeepLink(url);
                        // Only links for which the helper returns a name produce an analytics
                        // event.
                        if (!string.IsNullOrWhiteSpace(eventName))
                        {
                            AnalyticsService.TrackEvent("DeepLink", eventName);
                        }
                    }

                    // Cleared whether or not the route could be navigated, so a link that can't be
                    // routed is not tried again. An exception before this point leaves the link
                    // stored.
                    Settings.DeepLinkUrl = string.Empty;
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                }
            }
        }
    }
}
