using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Flurl.Http;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Services;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.Tools.Messages;
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.DTO.Salesforce;
using Ralmevik.SAL;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace Ralmevik.Core.ViewModels
{
    public abstract class BaseViewModel : MvxViewModel, IAppLifecycleObserver
    {
        private readonly IAggregatedServices _aggregatedServices;

        private bool _isBusy;
        private string _viewTitle;
        private int _cartItemCount;
        private IMvxAsyncCommand _viewCartCommand;

        protected ILogger Logger => _aggregatedServices.Logger;
        protected IMvxNavigationService NavigationService => _aggregatedServices.NavigationService;
        protected IAccuBlueService AccuBlueService => _aggregatedServices.AccuBlueService;
        protected IApplicationService ApplicationService => _aggregatedServices.ApplicationService;
        protected IAuthenticationService AuthenticationService => _aggregatedServices.AuthenticationService;
        protected IPoolProfilesService PoolProfileService => _aggregatedServices.PoolProfileService;
        protected IRewardsService RewardsService => _aggregatedServices.RewardsService;
        protected IUserDialogs UserDialogs => _aggregatedServices.UserDialogs;
        protected IMessageHub Messenger => _aggregatedServices.Messenger;
        protected ICustomerService CustomerService => _aggregatedServices.CustomerService;
        protected IStoreLocatorService StoreLocatorService => _aggregatedServices.StoreLocatorService;
        protected IPlatformService PlatformService => _aggregatedServices.PlatformService;
        protected IOrdersService OrderService => _aggregatedServices.OrdersService;
        protected IAnalyticsService AnalyticsService => _aggregatedServices.AnalyticsService;
        protected IWaterTestService WaterTestService => _aggregatedServices.WaterTestService;
        protected IMaintenanceReminderManager NotificationService => _aggregatedServices.NotificationService;
        protected IGuestService GuestService => _aggregatedServices.GuestService;
        protected IHomeService HomeService => _aggregatedServices.HomeService;
        protected IGeolocationService GeolocationService => _aggregatedServices.GeolocationService;
        protected IShopService ShopService => _aggregatedServices.ShopService;
        protected IBasketService BasketService => _aggregatedServices.BasketService;
        protected ISessionProvider SessionProvider => _aggregatedServices.SessionProvider;
        protected IStoreUserCredentialsService StoreUserCredentialsService => _aggregatedServices.StoreUserCredentialsService;

        public bool IsBusy
        {
            get => _isBusy;
            set => SetProperty(ref _isBusy, value);
        }

        public string ViewTitle
        {
            get => _viewTitle;
            set => SetProperty(ref _viewTitle, value);
        }

        public int CartItemCount
        {
            get => _cartItemCount;
            set => SetProperty(ref _cartItemCount, value);
        }

        public IMvxAsyncCommand ViewCartCommand => _viewCartCommand ??
                                                   (_viewCartCommand = new MvxAsyncCommand(() =>
                                                       NavigationService.Navigate<CartViewModel>()));

        protected virtual bool ShouldTrackPage => true;
        public bool IsUserLoggedIn => SessionProvider.IsUserLoggedIn;

        public BaseViewModel(IAggregatedServices services)
        {
            _aggregatedServices = services;

            Messenger.SubscribeOnlyOnce<LoginMessage>(this, OnLogin);
            Messenger.SubscribeOnlyOnce<LogoutMessage>(this, OnLogout);
            Messenger.SubscribeOnlyOnce<UpdateCartCountMessage>(this, msg => { CartItemCount = msg.Payload; });
        }

        public override void ViewAppearing()
        {
            base.ViewAppearing();
            if (SessionProvider.HasSession)
            {
                CartItemCount = SessionProvider.Session.CartCount;
            }

            TrackPageView();
        }

        private void TrackPageView()
        {
            if (ShouldTrackPage)
                AnalyticsService.TrackPage(AnalyticsHelper.GetHumanReadableName(this));
        }

        public virtual void TrackEvent(string eventAction, string eventName)
        {
            AnalyticsService.TrackEvent(eventAction, eventName);
        }

        public virtual void TrackAddToCartEvent()
        {
            AnalyticsHelper.Create(AnalyticsService, AnalyticsHelper.AddToCartEvent)
                           .SetParameter("screen", AnalyticsHelper.GetHumanReadableName(this))
                           .Send();
        }

        protected virtual async Task GetFromApi(Func<Task> action,
            bool showLoadingIndicator = true,
            Func<UnauthorizedException, Task<bool>> onUnauthorized = null,
            Func<SALException, Task<bool>> onApiError = null,
            Func<Exception, Task<bool>> onUnknownError = null,
            [System.Runtime.CompilerServices.CallerMemberName] string memberName = "")
        {
            if (showLoadingIndicator)
                IsBusy = true;

            Logger.Log($"Calling from {memberName}", LogPriority.Debug);

            try
            {
                await action();
            }
            catch (RequestTimeoutException timeoutException)
            {
                Logger.ErrorFormat(timeoutException, "{0}: Tiemout while requesting", memberName);
                await HandleApiError(timeoutException);
            }
            catch (FlurlHttpException ex)
            {
                Logger.Error("Flurl", ex);    
                await HandleApiError(ex);
            }
            catch (SALException apiException)
            {
                var okToRetry = onApiError == null || await onApiError(apiException);
                if (apiException is UnauthorizedException unauthorizedException)
                {
                    switch (unauthorizedException.AuthType)
                    {
                        case AuthTypeEnum.Registered:
                            okToRetry = onUnauthorized == null || await onUnauthorized(unauthorizedException);
                            break;
                        case AuthTypeEnum.Guest:
                        default:
                            break;
                    }
                }

                if (okToRetry)
                {
                    try
                    {
                        await action();
                    }
                    catch (Exception innerException)
                    {
                        Logger.ErrorFormat(innerException, "{0}: Error on retry", memberName);
                        await HandleApiError(innerException);
                    }
                }
            }
            catch (Exception ex)
            {
#if DEBUG
                throw;
#endif
                Logger.ErrorFormat(ex, "{0} - Unkown exception ", memberName);
                await HandleApiError(ex);
            }
            finally
            {
                if (showLoadingIndicator)
                    IsBusy = false;
            }

            async Task HandleApiError(Exception exception)
            {
                var alertConfig = await CreateAlertConfig(exception);
                IsBusy = false;
                var result =
                    await UserDialogs.ConfirmAsync(alertConfig.Message, alertConfig.Title, Strings.Try_Again, Strings.Cancel);
                if (result)
                {
                    await GetFromApi(action, showLoadingIndicator, onUnauthorized, onApiError, onUnknownError, memberName);
                }
            }
        }

        protected virtual Task<AlertConfig> CreateAlertConfig(Exception e)
        {
            var message = Strings.Something_Went_Wrong;
            var title = Strings.Oops_Client;

            if (e is SALException salException)
            {
                title = Strings.Oops_Server;
                if (salException.Uri?.Host?.Contains("boomi", StringComparison.InvariantCultureIgnoreCase) == true)
                    title = Strings.Oops_Boomi;
            }

            if (e is InternalServerExcpetion sfe)
            {
                message = sfe.Errors?.GetErrorMessage() ?? message;
            }

            var alertConfig = new AlertConfig
            {
                Message = message,
                Title = title,
                OkText = Strings.OK
            };
            return Task.FromResult(alertConfig);
        }

        protected async Task<string> ShowActionSheetAsync(string[] buttons, string title = "Select",
            string cancel = "Cancel", string destructive = null)
        {
            var val = await UserDialogs.ActionSheetAsync(
                title: title,
                cancel: cancel,
                destructive: destructive,
                buttons: buttons);

            var res = val.Equals(cancel) ? null : val;

            return res;
        }

        protected virtual void OnLogout(LogoutMessage obj)
        {
            CartItemCount = 0;

            Settings.IsStaySignedIn = false;
        }

        protected virtual void OnLogin(LoginMessage obj)
        {
        }

        public virtual Task OnApplicationForegrounded()
        {
            return Task.CompletedTask;
        }

        public virtual Task OnApplicationBackgrounded()
        {
            return Task.CompletedTask;
        }
    }
}
