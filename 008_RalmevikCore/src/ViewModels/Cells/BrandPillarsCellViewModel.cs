/*
 * A contact cell that lets the user phone or email. When the phone number or email address is
 * blank, it opens the store finder instead. Both commands report taps through the virtual
 * TrackEvent, which does nothing here, so analytics only happen when a subclass overrides it. The
 * platform and analytics services are read from the aggregated services object passed to the
 * constructor, and navigation uses the MvvmCross navigation service.
 */
using MvvmCross.Commands;

using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Interfaces;
using MvvmCross.Navigation;
using Ralmevik.Core.Tools;
using System.Runtime.CompilerServices;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class BrandPillarsCellViewModel : BaseCellViewModel
    {
        #region Fields

        private readonly IMvxNavigationService _navigationService;
        private readonly IAggregatedServices _aggregatedServices;

        #endregion

        #region Lifecycle

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BrandPillarsCellViewModel(IAggregatedServices aggregatedServices, IMvxNavigationService navigationService)
        {
            _aggregatedServices = aggregatedServices;
            _navigationService = navigationService;
        }

        /// <summary>
        /// Both commands call this hook. A subclass overrides it to send the event action and name
        /// somewhere.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void TrackEvent(string eventAction, string eventName)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Fetched from the aggregated services on every access rather than cached.
        /// </summary>
        protected IPlatformService PlatformService
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _aggregatedServices.Platform;
        }
        protected IAnalyticsService AnalyticsService
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _aggregatedServices.Analytics;
        }

        private IMvxAsyncCommand _doPhoneCommand;
        /// <summary>
        /// Dials the phone number if there is one, otherwise opens the store finder.
        /// </summary>
        /// <returns>The phone command.</returns>
        public IMvxAsyncCommand DoPhoneCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // A new command is created on each read of the property. Each run tracks the tap
                // first and then branches on the phone number.
                return _doPhoneCommand = new MvxAsyncCommand(async () =>
                {
                    // Runs before the blank check, so a tap with no number still records an event,
                    // carrying the blank number as its name.
                    TrackEvent(EventActionType.phone_taps.ToString(), PhoneNumber);
                    if (string.IsNullOrWhiteSpace(PhoneNumber))
                    {
                        await _navigationService.Navigate<FindAStoreViewModel>();
                    }
                    else
                    {
                        // The number is placed into the tel: URI exactly as stored, with no
                        // formatting applied.
                        PlatformService.OpenUri(new System.Uri($"tel:{PhoneNumber}"));
                    }
                });
            }
        }

        private IMvxAsyncCommand _doEmailCommand;
        /// <summary>
        /// Opens the email address if there is one, otherwise opens the store finder.
        /// </summary>
        /// <returns>The email command.</returns>
        public IMvxAsyncCommand DoEmailCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _doEmailCommand = new MvxAsyncCommand(async () =>
                {
                    // Unlike the phone command, a tap with a blank address records no event before
                    // navigating.
                    if (string.IsNullOrWhiteSpace(EmailAddress))
                    {
                        await _navigationService.Navigate<FindAStoreViewModel>();
                    }
                    else
                    {
                        TrackEvent(EventActionType.email_taps.ToString(), EmailAddress);
                        // The email event is tracked only on this branch, and then the platform
                        // service and the address are handed to Actions.ExecuteEmailAction.
                        Actions.ExecuteEmailAction(PlatformService, EmailAddress);
                    }
                });
            }
        }

        public string Title { [MethodImpl(MethodImplOptions.NoInlining)]get; }
        public string QuestionLabel { [MethodImpl(MethodImplOptions.NoInlining)]get; }

        #endregion
    }
}
