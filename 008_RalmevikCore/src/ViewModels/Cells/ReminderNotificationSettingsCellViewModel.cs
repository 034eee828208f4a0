/*
 * Backs one row of the reminder settings list, where the user edits a maintenance reminder's
 * enabled flag, weekday, time, frequency and, for custom reminders, its title and message. The
 * constructor keeps the passed reminder as a baseline and edits a clone, so TimeChanged and
 * ContentUpdated can compare the two. Property changes arrive in the RaisePropertyChanged
 * override, which copies each new value onto the clone and, for scheduling fields, refreshes the
 * next-trigger text. The three commands forward to handlers from the owning screen and pass this
 * row along. Validate checks the custom message before saving.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Ralmevik.Core.Models;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Tools.Helpers;
using MvvmCross.Commands;
using static Ralmevik.Core.Tools.Strings;


namespace Ralmevik.Core.ViewModels.Cells
{
    public class ReminderNotificationSettingsCellViewModel : BaseCellViewModel
    {
        /// <summary>
        /// Clone that every edit in this row is written to, while the reminder passed to the
        /// constructor stays apart as the baseline.
        /// </summary>
        public readonly MaintenanceReminder Reminder;

        public ReminderType ReminderType { get; private set; }

        #region Properties

        private string _title;
        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        private string _subtitle;
        public string Subtitle
        {
            get { return _subtitle; }
            set { SetProperty(ref _subtitle, value); }
        }


        private bool _enabled;
        public bool Enabled
        {
            get { return _enabled; }
            set { SetProperty(ref _enabled, value); }
        }



        private int _dayOfWeek;
        public int DayOfWeek
        {
            get { return _dayOfWeek; }
            set { SetProperty(ref _dayOfWeek, value); }
        }

        private string _timeOfDayText;
        public string TimeOfDayText
        {
            get { return _timeOfDayText; }
            set { SetProperty(ref _timeOfDayText, value); }
        }

        private TimeSpan _timeOfDay;
        public TimeSpan TimeOfDay
        {
            get { return _timeOfDay; }
            set { SetProperty(ref _timeOfDay, value); }
        }

        private ReminderFrequency _frequency;
        public ReminderFrequency Frequency
        {
            get { return _frequency; }
            set { SetProperty(ref _frequency, value); }
        }

        private string _customText;
        /// <summary>
        /// Only shown as the denominator of CharacterCountText, as in 12/80; nothing in this class
        /// shortens longer text.
        /// </summary>
        public const int CHAR_LIMIT = 80;
        /// <summary>
        /// Text equal to this string counts as no text, both in the character count and in
        /// Validate.
        /// </summary>
        public static readonly string PLACEHOLDER_TEXT = Custom_reminder_placeholder;
        public string CustomText
        {
            get
            {
                return _customText;
            }
            set
            {
                SetProperty(ref _customText, value);
                // Runs on every assignment, even when SetProperty sees no change, so setting the
                // text always clears ErrorMessageText and refreshes the count.
                OnTextChanged();
            }
        }

        private bool _isCustomMessageVisible;
        public bool IsCustomMessageVisible
        {
            get { return _isCustomMessageVisible; }
            set { SetProperty(ref _isCustomMessageVisible, value); }
        }

        private string _errorMessageText;
        public string ErrorMessageText
        {
            get { return _errorMessageText; }
            set { SetProperty(ref _errorMessageText, value); }
        }

        private string _characterCountText;
        public string CharacterCountText
        {
            get { return _characterCountText; }
            set { SetProperty(ref _characterCountText, value); }
        }

        private string _nextReminderDateText;
        public string NextReminderDateText
        {
            get { return _nextReminderDateText; }
            set { SetProperty(ref _nextReminderDateText, value); }
        }

        private bool _isValid;
        public bool IsInvalid
        {
            get { return _isValid; }
            set { SetProperty(ref _isValid, value); }
        }

        /// <summary>
        /// Reminder as received by the constructor, compared with the edited Reminder by
        /// TimeChanged and ContentUpdated.
        /// </summary>
        private MaintenanceReminder _originalReminder;

        /// <summary>
        /// Original NextTriggerDate in display format, shown again whenever the edited schedule has
        /// the same time as the original.
        /// </summary>
        string _originalScheduledTime;


        public bool TimeChanged => !_originalReminder.IsSameTimeAs(Reminder);

        public bool ContentUpdated => !_originalReminder.IsSameContentAs(Reminder);

        public IMvxAsyncCommand OnFrequencySelectedCommand { get; }
        public IMvxAsyncCommand OnTimeSelectedCommand { get; }

        public IMvxAsyncCommand ChangeReminderTitleCommand { get; }


        #endregion

        #region Constructor

        public ReminderNotificationSettingsCellViewModel(MaintenanceReminder reminder,
           IMvxAsyncCommand<ReminderNotificationSettingsCellViewModel> onFrequencySelectedCommand,
           IMvxAsyncCommand<ReminderNotificationSettingsCellViewModel> onTimeSelectedCommand,
           IMvxAsyncCommand<ReminderNotificationSettingsCellViewModel> changeReminderTitleCommand
           )
        {
            _originalReminder = reminder;


            Reminder = reminder.Clone();
            ReminderType = reminder.Type;
            Enabled = reminder.Enabled;

            switch (ReminderType)
            {
                case ReminderType.TestWater:
                    Title = Test_Pool_Water;
                    Subtitle = Test_Pool_Water_Recomendation;
                    break;
                case ReminderType.CleanFilter:
                    Title = Clean_Filter;
                    Subtitle = Clean_Filter_Recomendation;
                    break;
                case ReminderType.Custom:
                    Subtitle = Add_your_own_message_reminder;
                    // A custom reminder whose title is still the default custom name (compared
                    // case-insensitively) shows the Custom_Reminder string; any other title is
                    // shown as stored. Types not listed leave Title and Subtitle null.
                    Title = reminder.Title.Equals(My_Custom_Reminder, StringComparison.InvariantCultureIgnoreCase) ? Custom_Reminder : reminder.Title;
                    break;
            }

            DayOfWeek = (int)reminder.DayOfWeek;
            TimeOfDay = reminder.ScheduledTime;
            Frequency = reminder.Cadence;
            CharacterCountText = $"0/{CHAR_LIMIT}";
            // Set before CustomText below, because the CustomText change handling copies the body
            // onto Reminder only while this is true.
            IsCustomMessageVisible = ReminderType == ReminderType.Custom && Enabled;
            if (ReminderType == ReminderType.Custom && !string.IsNullOrWhiteSpace(reminder.Body))
            {
                // Assigned after the count line above, so its setter replaces 0/80 with the real
                // length; a blank body leaves CustomText null.
                CustomText = reminder.Body;
            }
            // Each wrapper runs the owner's typed command with this row as its argument, so one
            // handler can serve every row.
            OnFrequencySelectedCommand = new MvxAsyncCommand(() => onFrequencySelectedCommand.ExecuteAsync(this));
            OnTimeSelectedCommand = new MvxAsyncCommand(() => onTimeSelectedCommand.ExecuteAsync(this));
            ChangeReminderTitleCommand = new MvxAsyncCommand(() => changeReminderTitleCommand.ExecuteAsync(this));

            // hh and tt give a 12-hour clock with the culture's AM/PM designator, so 14:05 shows
            // as 02:05 PM; the slashes use the current culture's date separator.
            _originalScheduledTime = _originalReminder.NextTriggerDate.ToString("MM/dd/yyyy hh:mm tt");

            // Assigned here because the change handling for the earlier assignments falls back to
            // _originalScheduledTime, which is filled only on the line above.
            NextReminderDateText = _originalScheduledTime;
        }

        public void Validate()
        {
            // A disabled reminder is always valid, and ErrorMessageText is left as it was.
            if (!Enabled)
            {
                IsInvalid = false;
                return;
            }

            // Only a visible custom message is checked, so an enabled non-custom reminder is
            // always valid; a message of only spaces, or exactly PLACEHOLDER_TEXT, fails with
            // Message_is_required.
            IsInvalid = IsCustomMessageVisible && (string.IsNullOrWhiteSpace(CustomText) || CustomText == PLACEHOLDER_TEXT);
            ErrorMessageText = IsInvalid
            ? Message_is_required
            : string.Empty;
        }

        #endregion

        private void OnTextChanged()
        {
            ErrorMessageText = string.Empty;
            // A null text or the placeholder counts as zero characters. Any other text counts its
            // raw length, so a 12-character message gives 12/80.
            if (CustomText?.Equals(PLACEHOLDER_TEXT) ?? true)
            {
                CharacterCountText = $"0/{CHAR_LIMIT}";
                return;
            }
            CharacterCountText = $"{CustomText?.Length ?? 0}/{CHAR_LIMIT}";
        }

        public void SetCustomTitle(string title)
        {
            Title = title;
            // The title is also written to the edited clone, so it is saved with the other
            // changes.
            Reminder.Title = Title;
        }


        public override async Task RaisePropertyChanged(PropertyChangedEventArgs changedArgs)
        {
            // The base notification is awaited first. After that, a changed scheduling property is
            // copied onto the clone, and the next-trigger text is refreshed once at the end.
            await base.RaisePropertyChanged(changedArgs);

            var MustRecalculateNext = false;

            if (changedArgs.PropertyName == nameof(DayOfWeek))
            {
                // The int property is cast to System.DayOfWeek, where 0 is Sunday, so 1 becomes
                // Monday.
                Reminder.DayOfWeek = (DayOfWeek)DayOfWeek;

                MustRecalculateNext = true;
            }
            else if (changedArgs.PropertyName == nameof(Frequency))
            {
                Reminder.Cadence = Frequency;


                MustRecalculateNext = true;
            }
            else if (changedArgs.PropertyName == nameof(TimeOfDay))
            {
                // TimeOfDayText is set only here, in the current culture's short time format;
                // 18:30 becomes 6:30 PM under en-US.
                TimeOfDayText = DateTime.Today.Add(TimeOfDay).ToShortTimeString();
                Reminder.ScheduledTime = TimeOfDay;


                MustRecalculateNext = true;
            }
            else if (changedArgs.PropertyName == nameof(Enabled))
            {
                Reminder.Enabled = Enabled;
                // Disabling a custom reminder hides its message box, which also stops later text
                // edits from reaching Reminder.Body.
                IsCustomMessageVisible = ReminderType == ReminderType.Custom && Enabled;


                MustRecalculateNext = true;
            }
            else if (changedArgs.PropertyName == nameof(CustomText))
            {
                // Typed text reaches the clone only while the message box is visible, which means
                // an enabled custom reminder.
                if (IsCustomMessageVisible)
                {
                    Reminder.Body = CustomText;

                }
            }


            if (MustRecalculateNext)
            {
                // A new date is computed from the clone only when its time differs from the
                // original. Otherwise the stored original text comes back, so undoing a change
                // restores the exact original date.
                NextReminderDateText = TimeChanged ? MaintenanceReminderHelpers.GetFirstReminderDate(Reminder).ToString("MM/dd/yyyy hh:mm tt") : _originalScheduledTime;
            }
        }
    }
}
