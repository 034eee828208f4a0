/*
 * Base for subscription action screens that show a title, a description and two buttons, an action
 * and a cancel. When the view appears it waits 100 ms, runs the base appearance logic, and then
 * calls the subclass's InitViewAsync to fill the bound properties. If that call throws, the busy
 * flag is cleared and the texts and list items are reset. The buttons run the subclass's
 * DoActionAsync and DoCancelAsync through lazily created commands. ShowServiceErrorMessage gives
 * subclasses a shared Retry/Cancel prompt for failed calls, and it also logs and tracks the
 * outcome.
 */
using Ralmevik.Core.Tools;
using Ralmevik.Core.ViewModels.Cells;
using MvvmCross.Commands;
using MvvmCross.Localization;
using System;
using System.Threading.Tasks;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;
using MvvmCross.ViewModels;
using MvvmCross.Navigation;
using Acr.UserDialogs;
using Ralmevik.Core.Interfaces;

namespace Ralmevik.Core.ViewModels.Account
{
    public abstract class BaseSubscriptionActionViewModel : BaseListViewModel
    {
        /// <summary>
        /// Subscription service passed in through the constructor; it is protected so subclass init
        /// and action methods can call it.
        /// </summary>
        protected readonly ISubscriptionService _crmClient;

        /// <summary>
        /// Protected aliases over base-class members, exposed under the names subclasses use.
        /// </summary>
        protected IMvxNavigationService _navigationService => NavigationService;

        protected IUserDialogs _userDialogs => UserDialogs;

        /// <summary>
        /// Shared by every TrackEvent call from this instance. ShowServiceErrorMessage adds to it
        /// with AddRange, and this class never resets it, so properties from an earlier failure are
        /// still present in later events.
        /// </summary>
        protected TrackingProperties trackActionProperties = new TrackingProperties();

        protected string PageTitle => Title;

        protected BaseSubscriptionActionViewModel(IAggregatedServices services, ISubscriptionService subscriptionService) : base(services)
        {
            _crmClient = subscriptionService;
        }

        private string _title;

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        private string _description;

        public string Description
        {
            get => _description;
            set => SetProperty(ref _description, value);
        }

        private string _actionTitle;

        public string ActionTitle
        {
            get => _actionTitle;
            set => SetProperty(ref _actionTitle, value);
        }

        private string _cancelTitle;

        public string CancelTitle
        {
            get => _cancelTitle;
            set => SetProperty(ref _cancelTitle, value);
        }

        private bool _reasonViewVisibility;

        /// <summary>
        /// None of the visibility flags or styles below is set in this class; each keeps its
        /// default until a subclass assigns it.
        /// </summary>
        public bool ReasonViewVisibility
        {
            get => _reasonViewVisibility;
            set => SetProperty(ref _reasonViewVisibility, value);
        }

        private bool _cancellationMsgVisibility;

        public bool CancellationMsgVisibility
        {
            get => _cancellationMsgVisibility;
            set => SetProperty(ref _cancellationMsgVisibility, value);
        }

        private bool _descriptionMsgVisibility;

        public bool DescriptionMsgVisibility
        {
            get => _descriptionMsgVisibility;
            set => SetProperty(ref _descriptionMsgVisibility, value);
        }

        private ButtonStyle _actionStyle;

        public ButtonStyle ActionStyle
        {
            get => _actionStyle;
            set => SetProperty(ref _actionStyle, value);
        }

        private ButtonStyle _cancelStyle;

        public ButtonStyle CancelStyle
        {
            get => _cancelStyle;
            set => SetProperty(ref _cancelStyle, value);
        }

        private string _cancellationMsgTitle;

        public string CancellationMsgTitle
        {
            get => _cancellationMsgTitle;
            set => SetProperty(ref _cancellationMsgTitle, value);
        }


        private IMvxAsyncCommand _cancelCommand;
        public IMvxAsyncCommand CancelCommand
        {
            // Created on first read and reused afterwards, so bindings always get the same command
            // instance, wired to DoCancelAsync.
            get => _cancelCommand ??= new MvxAsyncCommand(DoCancelAsync);
        }

        private IMvxAsyncCommand _actionCommand;
        public IMvxAsyncCommand ActionCommand
        {
            // Lazily created like CancelCommand; it runs the subclass's DoActionAsync.
            get => _actionCommand ??= new MvxAsyncCommand(DoActionAsync);
        }

        /// <summary>
        /// The method is async void, so exceptions outside the try block are not returned to any
        /// caller.
        /// </summary>
        public override async void ViewAppearing()
        {
            // The 100 ms delay comes before base.ViewAppearing, so both the base logic and
            // InitViewAsync start after it.
            await Task.Delay(100);
            base.ViewAppearing();

            try
            {
                await InitViewAsync();
            }
            catch (Exception exception)
            {
                // On failure the busy flag is dropped first, and then ClearAll wipes the texts and
                // list items, so values InitViewAsync set before throwing do not stay bound.
                ClearAllBusy();
                this.ClearAll();
            }
        }

        /// <summary>
        /// init view properties such as: title, description, buttons action style and cancel style etc.
        /// </summary>
        /// <returns></returns>
        public abstract Task InitViewAsync();

        /// <summary>
        /// action command to operate logic when press on "action button"
        /// </summary>
        /// <returns></returns>
        public abstract Task DoActionAsync();

        /// <summary>
        /// action command to operate logic when press on "cancel button"
        /// </summary>
        /// <returns></returns>
        public abstract Task DoCancelAsync();

        private void ClearAllBusy() => IsBusy = false;

        private void ClearAll()
        {
            // A chained assignment sets five text properties to null; visibility flags and button
            // styles keep their current values.
            Title = Description = ActionTitle = CancelTitle = CancellationMsgTitle = null;
            // The null-conditional skips the clear when ListItems is null.
            ListItems?.Clear();
        }

        public void TrackEvent(TrackingProperties properties)
        {
            // Events are tagged with the current Title as the page name; until InitViewAsync sets
            // Title, that name is null.
            AnalyticsService.TrackEvent(PageTitle, properties);
        }

        /// <summary>
        /// Tells the user a subscription call failed and asks whether to try again; true for Retry.
        /// </summary>
        protected async Task<bool> ShowServiceErrorMessage(object request, Exception e, string title, string name)
        {
            Logger.Warn(title, $"{name}: {e.Message}");

            // Starts from the error dialog config built for the exception, then replaces its
            // button texts so that OK means Retry.
            var alertConfig = RalmevikComparisonService.GetErrorMessage(e, 0);
            alertConfig.OkText = RalmevikConstantStrings.Retry;
            alertConfig.CancelText = RalmevikConstantStrings.Cancel;

            // True when the user picks Retry and false for Cancel; this value decides both the
            // tracked NavigateTo value and the return value.
            var result = await _userDialogs.ConfirmAsync(alertConfig);

            // For example, if the user taps Cancel, the event records NavigateTo as Failure and
            // NavigateFrom as the name argument, with FunctionType FailureApi.
            var eventLogProperties = new ActionProperties() { NavigateTo = result ? AnalyticEvents.ApiRetry : AnalyticEvents.Failure, NavigateFrom = name, ErrorMessage = e.GetErrorMessage(), FunctionType = PageAction.FailureApi };
            trackActionProperties.AddRange(eventLogProperties.GetActionProperties());
            TrackEvent(trackActionProperties);
            return result;
        }
    }

    /// <summary>
    /// Generic variant for screens opened with a parameter through MvvmCross navigation; subclasses
    /// receive the parameter in Prepare.
    /// </summary>
    public abstract class BaseSubscriptionActionViewModel<TParameter, TResult> : BaseSubscriptionActionViewModel, IMvxViewModel<TParameter, TResult>
    {
        protected BaseSubscriptionActionViewModel(IAggregatedServices services, ISubscriptionService subscriptionService) : base(services, subscriptionService)
        {
        }

        public abstract void Prepare(TParameter parameter);

        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);
            // Only a finishing destroy completes the close task; a destroy with viewFinishing
            // false leaves it pending.
            if (viewFinishing == false)
                return;

            // TrySetResult completes anything awaiting the task with a null result and has no
            // effect if the task is already completed; the null-conditional covers a source that
            // was never assigned.
            CloseCompletionSource?.TrySetResult(null);
        }

        private TaskCompletionSource<object> _closeCompletionSource;
        public TaskCompletionSource<object> CloseCompletionSource
        {
            get => _closeCompletionSource;
            set => _closeCompletionSource = value;
        }
    }
}
