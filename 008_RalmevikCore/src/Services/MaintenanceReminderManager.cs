/*
 * Keeps maintenance reminders in the local reminder store and the platform's scheduled reminders
 * in step, and reacts to login, reminder-reset and permission messages. The constructor subscribes
 * three handlers that run on thread-pool threads: login reschedules the customer's saved reminders
 * and sets the notification named user, reset unschedules them and clears that user, and
 * permission changes toggle location tracking. The public schedule, remove and update methods
 * write to the store first and then to the platform for each reminder. Reminders belong to a user
 * through `UserId`, which is matched against the customer's `Email`.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Core.Stores;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.Tools.Messages;
using Ralmevik.DTO.Salesforce;
using Ralmevik.SAL.Models;
using MvvmCross.Plugin.Messenger;
using Xamarin.Essentials;

namespace Ralmevik.Core.Services
{
    public class MaintenanceReminderManager : IMaintenanceReminderManager
    {
        private readonly ILogger _logger;
        /// <summary>
        /// Subscription tokens are held in fields for the manager's lifetime.
        /// </summary>
        private readonly MvxSubscriptionToken _loginToken;
        private readonly MvxSubscriptionToken _logoutToken;
        private readonly MvxSubscriptionToken _permissionChangedToken;
        private readonly IPlatformService _platformService;
		private readonly MaintenanceReminderStore _maintenanceReminderStore;
		private readonly INotificationService _notificationService;

		public MaintenanceReminderManager(ILogger logger, IMessageHub messenger, IPlatformService platformService, IAnalyticsService analyticsService, IRootStore rootStore, INotificationService notificationService)
        {
            _logger = logger;
            _loginToken = messenger.SubscribeOnThreadPoolThread<LoginMessage>(OnLoggedInChanged);
            _logoutToken = messenger.SubscribeOnThreadPoolThread<ResetRemindersMessage>(OnResetRemindersMessage);
            _permissionChangedToken = messenger.SubscribeOnThreadPoolThread<PermissionChangedMessage>(OnPermissionChanged);
            _platformService = platformService;
            _maintenanceReminderStore = rootStore.MaintenanceReminderStore;
			_notificationService = notificationService;
		}

        /// <summary>
        /// Runs on a thread-pool thread; the payload is the customer whose platform reminders are
        /// removed, while their store entries are kept.
        /// </summary>
        private async void OnResetRemindersMessage(ResetRemindersMessage message)
        {
            ResetNotificationPrompt();
            await UnscheduleMaintenanceRemindersForUser(message.Payload);
            // Cleared only after unscheduling finishes, because of the await above.
            _notificationService.SetReminderNamedUser(null);
		}

        private async void OnLoggedInChanged(LoginMessage message)
        {
            ResetNotificationPrompt();
            var session = message.Payload;

            // Awaited before the named user is set, so a failed reschedule leaves the previous
            // named user in place.
            await RescheduleMaintenanceReminders(session.Customer);
            _notificationService.SetReminderNamedUser(session.Customer.CRelateCustomerID);
		}

        public async Task RescheduleMaintenanceReminders(Customer customer)
        {
            var authStatus = await _platformService.GetNotificationStatusAsync();
            // Reminders are scheduled only when the notification status equals its type's default
            // value; any other status returns without touching the platform.
            if (authStatus != default)
            {
                return;
            }

            var userId = customer.Email;
            // Loads every saved reminder and keeps those whose `UserId` equals the customer's
            // email; `ToArray` makes the list final before the scheduling loop starts.
            var reminders = (await _maintenanceReminderStore.GetAllAsync().ConfigureAwait(false)).Where(r => r.UserId == userId).ToArray();
            foreach (var reminder in reminders)
            {
                await _platformService.ScheduleReminder(reminder);
            }
        }

        private async Task UnscheduleMaintenanceRemindersForUser(Customer customer)
        {
            var userId = customer.Email;
            var reminders = (await _maintenanceReminderStore.GetAllAsync().ConfigureAwait(false)).Where(s => s.UserId == userId).ToArray();
            foreach (var reminder in reminders)
            {
                await _platformService.RemoveReminder(reminder);
            }
        }

        public async Task ScheduleMaintenanceReminders(params MaintenanceReminder[] reminders)
        {
            // Each reminder is upserted, then scheduled, in order; if either call throws, later
            // reminders are not processed. Passing no reminders does nothing.
            foreach (var reminder in reminders)
			{
				await _maintenanceReminderStore.UpsertAsync(reminder);
                await _platformService.ScheduleReminder(reminder);
            }
        }

        public async Task RemoveMaintenanceReminders(params MaintenanceReminder[] reminders)
        {
            foreach (var reminder in reminders)
			{
				// Deleted by `Id`, while the platform call gets the whole reminder.
				await _maintenanceReminderStore.DeleteAsync(reminder.Id);
                await _platformService.RemoveReminder(reminder);
            }
        }

        public async Task UpdateMaintenanceReminders(params MaintenanceReminder[] reminders)
        {
            foreach (var reminder in reminders)
			{
				await _maintenanceReminderStore.UpsertAsync(reminder);
                await _platformService.UpdateReminder(reminder);
            }
        }

        public async Task<IEnumerable<MaintenanceReminder>> GetScheduledReminders(Customer customer)
        {
            var saved = await _maintenanceReminderStore.GetAllAsync().ConfigureAwait(false);
            // Sets `NextTriggerDate` from the platform and `Enabled = true` on every saved
            // reminder, including those of other users, before filtering.
            foreach (MaintenanceReminder item in saved)
            {
                item.NextTriggerDate = await _platformService.GetNextTriggerDate(item);
                item.Enabled = true;
            }

            // The email filter is deferred, so it runs when the caller enumerates the result.
            return saved.Where(s => s.UserId == customer.Email);
        }

        private void OnPermissionChanged(PermissionChangedMessage message)
        {
            var status = message.Payload.Item2;

            // `Item1` is matched by type; permissions other than the two location types leave
            // tracking unchanged. Either location type sets tracking on only when its status is
            // `Granted`.
            if (message.Payload.Item1 is Permissions.LocationWhenInUse)
            {
                _notificationService.SetLocationTrackingEnabled(status == PermissionStatus.Granted);
            }

            if (message.Payload.Item1 is Permissions.LocationAlways)
            {
                _notificationService.SetLocationTrackingEnabled(status == PermissionStatus.Granted);
            }
        }

        private void ResetNotificationPrompt()
        {
            // `DateTime.MinValue` is earlier than any real prompt time stored here.
            Settings.LastPrimerPrompt = DateTime.MinValue;
        }
    }
}
