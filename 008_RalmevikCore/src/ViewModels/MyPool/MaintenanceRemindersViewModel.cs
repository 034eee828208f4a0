/*
 * Drives the screen where a customer turns maintenance reminders on or off and edits their
 * frequency, time and, for custom reminders, title. On appearing it checks notification permission
 * and, if it is not authorized, shows only a notification-disabled cell with IsEmptyState set.
 * Otherwise it combines the scheduled reminders with a new default reminder for each ReminderType
 * not yet scheduled, and builds one settings cell per reminder. Each cell gets the shared
 * commands, which open dialogs and write the choice back to that cell, and is watched for property
 * changes to send analytics. Saving validates every cell, then updates, removes and schedules
 * reminders in that order before closing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Humanizer;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Core.Routing.Presentation;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using MvvmCross.WeakSubscription;
using Plugin.Messaging;

namespace Ralmevik.Core.ViewModels.MyPool
{

    public class MaintenanceRemindersViewModel : BaseListViewModel
    {
        /// <summary>
        /// Maximum length passed to the prompt that edits a custom reminder title.
        /// </summary>
        private const int TITLE_CHAR_LIMIT = 47;

        private bool _isEmptyState;
        private IMvxAsyncCommand _submitCommand;
        private IMvxAsyncCommand<ReminderNotificationSettingsCellViewModel> _onFrequencySelectedCommand;
        private IMvxAsyncCommand<ReminderNotificationSettingsCellViewModel> _onTimeSelectedCommand;
        private IMvxAsyncCommand<ReminderNotificationSettingsCellViewModel> _onChangeReminderTitleCommand;
        private IMvxAsyncCommand _closeCommand;

        /// <summary>
        /// Holds the weak subscriptions to the cells; MvvmCross weak subscriptions stop firing once
        /// their token is collected, so the tokens are kept here and replaced on each reload.
        /// </summary>
        private IEnumerable<MvxNotifyPropertyChangedEventSubscription> _subscriptions;

        #region Properties

        public bool IsEmptyState
        {
            get => _isEmptyState;
            set => SetProperty(ref _isEmptyState, value);
        }

        public string SubmitButtonTitle => Strings.Save;

        #endregion
        #region Commands

        public IMvxAsyncCommand SubmitCommand => _submitCommand
            ?? (_submitCommand = new MvxAsyncCommand(DoSetRemindersAsync));

        public IMvxAsyncCommand<ReminderNotificationSettingsCellViewModel> OnFrequencySelectedCommand =>
            _onFrequencySelectedCommand ?? (_onFrequencySelectedCommand =
                new MvxAsyncCommand<ReminderNotificationSettingsCellViewModel>(DoOnFrequencySelected));

        public IMvxAsyncCommand<ReminderNotificationSettingsCellViewModel> OnTimeSelectedCommand =>
            _onTimeSelectedCommand ?? (_onTimeSelectedCommand =
                new MvxAsyncCommand<ReminderNotificationSettingsCellViewModel>(DoOnTimeSelected));

        public IMvxAsyncCommand<ReminderNotificationSettingsCellViewModel> OnChangeReminderTitleCommand =>
            _onChangeReminderTitleCommand ?? (_onChangeReminderTitleCommand =
                new MvxAsyncCommand<ReminderNotificationSettingsCellViewModel>(DoOnChangeReminderTitle));

        public IMvxAsyncCommand CloseCommand => _closeCommand ?? (_closeCommand = new MvxAsyncCommand(DoCloseAsync));

        #endregion

        public MaintenanceRemindersViewModel(IAggregatedServices aggregatesServices) : base(aggregatesServices) =>
            ViewTitle = Strings.Maintenance_Reminders;

        /// <summary>
        /// Runs on every appearance, so the list and the subscriptions are rebuilt each time the
        /// screen is shown.
        /// </summary>
        public override async void ViewAppearing()
        {
            base.ViewAppearing();

            await GetFromApi(async () =>
            {
                if (await PlatformService.GetNotificationStatusAsync() != NotificationStatus.Authorized)
                {
                    ListItems = new MvxObservableCollection<BaseCellViewModel>
                        { new NotificationDisabledCellViewModel() };
                    IsEmptyState = true;
                    return;
                }

                Customer customer = SessionProvider.Session.Customer;
                IEnumerable<ReminderType> reminderTypes = Enum.GetValues(typeof(ReminderType)).Cast<ReminderType>();

                List<MaintenanceReminder> scheduledReminders =
                    (await NotificationService.GetScheduledReminders(customer)).ToList();

                // Fills in the types that have nothing scheduled: with enum values {A, B, C} and a
                // scheduled reminder of type A, new default reminders are created for B and C
                // only.
                IEnumerable<MaintenanceReminder> unscheduledReminders = reminderTypes
                    .Except(scheduledReminders.Select(r => r.Type))
                    .Select(t => new MaintenanceReminder(customer.Email, t));

                // Sorting by type gives a fixed order following the enum, whether a reminder was
                // scheduled or new.
                MvxObservableCollection<BaseCellViewModel> cells = scheduledReminders.Concat(unscheduledReminders)
                    .Select(r => new ReminderNotificationSettingsCellViewModel(r, OnFrequencySelectedCommand, OnTimeSelectedCommand, OnChangeReminderTitleCommand))
                    .OrderBy(c => c.ReminderType)
                    .ToMvxObservableCollection<BaseCellViewModel>();

                // ToList forces the lazy Select so every subscription is made now; it runs before
                // the header is inserted, so only reminder cells are watched.
                _subscriptions = cells.Select(cell => cell.WeakSubscribe(OnReminderCellPropertyChanged)).ToList();

                // The header goes in at index 0 after sorting so it stays above all reminder
                // cells.
                cells.Insert(0, new RemindersHeaderCellViewModel(Strings.Manage_pool_care_reminders, Strings.Select_the_reminders_you_want_to_receive_below_));

                ListItems = cells;
                IsEmptyState = false;
            });
        }

        private async Task DoSetRemindersAsync()
        {
            // Every cell is validated without stopping at the first failure, so each cell
            // refreshes its own IsInvalid state.
            bool valid = true;

            // This query is lazy and is run again over ListItems at each later use.
            IEnumerable<ReminderNotificationSettingsCellViewModel> casted =
                ListItems.OfType<ReminderNotificationSettingsCellViewModel>();
            foreach (ReminderNotificationSettingsCellViewModel uiItem in casted)
            {
                uiItem.Validate();
                valid &= !uiItem.IsInvalid;
            }

            if (valid)
            {
                await GetFromApi(async () =>
                {
                    // Content changes are saved only for enabled cells.
                    await NotificationService.UpdateMaintenanceReminders(casted
                        .Where(r => r.ContentUpdated && r.Enabled)
                        .Select(c => c.Reminder)
                        .ToArray());

                    // Every cell whose time changed loses its old schedule, enabled or not. This
                    // runs before scheduling, so the new schedules are not removed; a disabled
                    // cell with a changed time ends up with nothing scheduled.
                    await NotificationService.RemoveMaintenanceReminders(casted
                        .Where(r => r.TimeChanged)
                        .Select(c => c.Reminder)
                        .ToArray());

                    await NotificationService.ScheduleMaintenanceReminders(casted
                        .Where(r => r.TimeChanged && r.Enabled)
                        .Select(c => c.Reminder)
                        .ToArray());


                    TrackReminderAnalytics(casted);
                    await NavigationService.Close(this);
                });
            }
        }

        /// <summary>
        /// Sends one event per enabled cell whether or not it changed, so "enabled" is always true.
        /// </summary>
        private void TrackReminderAnalytics(IEnumerable<ReminderNotificationSettingsCellViewModel> cells)
        {
            // track only enabled reminders
            foreach (ReminderNotificationSettingsCellViewModel cell in cells.Where(c => c.Enabled))
            {
                AnalyticsHelper.Send(
                    AnalyticsHelper.Create(AnalyticsService, AnalyticsHelper.SaveNotificationSettingsEvent(cell.ReminderType))
                        .SetParameter("enabled", true)
                        .SetParameter("day_of_week", (DayOfWeek)cell.DayOfWeek)
                        .SetParameter("frequency", cell.Frequency)
                        .SetParameter("text", cell.CustomText));
            }
        }

        /// <summary>
        /// Options are built in enum declaration order, and the chosen text's position is cast back
        /// to the enum. Picking the third option gives index 2 and (ReminderFrequency)2, which
        /// relies on the values being 0, 1, 2 and so on in that order.
        /// </summary>
        private async Task DoOnFrequencySelected(ReminderNotificationSettingsCellViewModel cell)
        {
            List<string> options = new List<string>();

            foreach (ReminderFrequency frequency in Enum.GetValues(typeof(ReminderFrequency)))
                options.Add(frequency.Humanize());

            string option = await ShowActionSheetAsync(options.ToArray(),
                "Select", "Cancel");

            // A null option means the action sheet was cancelled, and the frequency stays as it
            // was.
            if (option != null)
                cell.Frequency = (ReminderFrequency)options.IndexOf(option);
        }

        private async Task DoOnTimeSelected(ReminderNotificationSettingsCellViewModel cell)
        {
            // The prompt opens on the cell's current time.
            TimePromptConfig config = new TimePromptConfig {SelectedTime = cell.TimeOfDay};
            var result = await UserDialogs.TimePromptAsync(config);
            // A cancelled prompt leaves the time unchanged.
            if (result.Ok)
                cell.TimeOfDay = result.Value;
        }

        private async Task DoOnChangeReminderTitle(ReminderNotificationSettingsCellViewModel cell)
        {
            // Only an enabled reminder of the Custom type can be retitled; other taps do nothing.
            if (!cell.Enabled || cell.ReminderType != ReminderType.Custom)
                return;

            // While the cell still has the default custom reminder title, the prompt shows a
            // different default title instead of it.
            PromptConfig config = new PromptConfig()
                .SetMaxLength(TITLE_CHAR_LIMIT)
                .SetOkText(Strings.Save)
                .SetCancelText(Strings.Cancel)
                .SetPlaceholder(Strings.Enter_Custom_Title_Text)
                .SetTitle(cell.Title == Strings.Custom_Reminder ? Strings.My_Custom_Reminder : cell.Title);
            var result = await UserDialogs.PromptAsync(config);
            // A cancelled prompt or empty text leaves the title as it was.
            if (result.Ok && !string.IsNullOrEmpty(result.Text))
                cell.SetCustomTitle(result.Text);
        }

        /// <summary>
        /// Sends an analytics event for each property change on a reminder cell. A property outside
        /// the four cases below still sends the event, only without an added parameter.
        /// </summary>
        private void OnReminderCellPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (sender is ReminderNotificationSettingsCellViewModel viewModel)
            {
                MaintenanceReminder reminder = viewModel.Reminder;

                AnalyticsHelper.IAnalyticsBundle bundle =
                    AnalyticsHelper.Create(AnalyticsService, AnalyticsHelper.NotificationSettingsEvent(reminder.Type));

                switch (args.PropertyName)
                {
                    // Day, frequency and enabled values are read from the reminder model; the time
                    // is sent as the cell's display text.
                    case nameof(ReminderNotificationSettingsCellViewModel.DayOfWeek):
                        AnalyticsHelper.SetParameter(bundle, "day_of_week", reminder.DayOfWeek);
                        break;

                    case nameof(ReminderNotificationSettingsCellViewModel.Frequency):
                        AnalyticsHelper.SetParameter(bundle, "frequency", reminder.Cadence);
                        break;

                    case nameof(ReminderNotificationSettingsCellViewModel.TimeOfDay):
                        AnalyticsHelper.SetParameter(bundle, "time_of_day", viewModel.TimeOfDayText);
                        break;

                    case nameof(ReminderNotificationSettingsCellViewModel.Enabled):
                        AnalyticsHelper.SetParameter(bundle, "enabled", reminder.Enabled);
                        break;
                }

                AnalyticsHelper.Send(bundle);
            }
        }

        private async Task DoCloseAsync()
        {
            // Asks for confirmation only when a cell has unsaved content or time changes; choosing
            // Cancel keeps the screen open.
            if (ListItems.OfType<ReminderNotificationSettingsCellViewModel>().Any(t => t.ContentUpdated || t.TimeChanged))
            {
                if (!await UserDialogs.ConfirmAsync(Strings.Your_changes_have_not_been_saved,
                    Strings.Unsaved_changes, Strings.Continue, Strings.Cancel))
                    return;
            }

            // Closes through a modal presentation hint, not through NavigationService.Close as
            // saving does.
            await NavigationService.ChangePresentation(new CloseModalPresentationHint());
        }
    }
}
