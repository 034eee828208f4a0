/*
 * Edits a single reminder through a ReminderNotificationSettingsCellViewModel. The bindings cover
 * the title, subtitle, enabled switch, day, time and frequency labels, next date, the custom
 * message and three tap commands. Setup fills the day segments, subscribes to the switch and makes
 * the cell the custom text view's delegate. Through that delegate, Changed runs after every edit:
 * it writes the text into the view model and updates the error label, the border and the
 * remaining-character count.
 */
using System;

using Foundation;
using UIKit;
using CoreGraphics;

using Ralmevik.iOS.View.Base;
using Ralmevik.Core.ViewModels.Cells;
using MvvmCross.Binding.BindingContext;
namespace Ralmevik.iOS.Views.Cells
{
    [Register("ReminderNotificationSettingsTableViewCell")]
    public class ReminderNotificationSettingsTableViewCell : BaseTableViewCell, IUITextViewDelegate
    {
        static ReminderNotificationSettingsTableViewCell()
        {
        }

        /// <summary>
        /// Returns null if the DataContext is missing or of another type; Changed uses it without
        /// checking, so the cell must be bound to this view model type before the user types.
        /// </summary>
        private ReminderNotificationSettingsCellViewModel ViewModel => DataContext as ReminderNotificationSettingsCellViewModel;

        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            // Every binding in this set reads from the cell's DataContext as a
            // ReminderNotificationSettingsCellViewModel.
            var set = this.CreateBindingSet<ReminderNotificationSettingsTableViewCell, ReminderNotificationSettingsCellViewModel>();
            set.Bind(ReminderTitle).To(vm => vm.Title);
            set.Bind(SubtitleText).To(vm => vm.Subtitle);
            set.Bind(EnabledSwitch).To(vm => vm.Enabled);
            // The selected segment index is bound to DayOfWeek, so segment n stands for day n in
            // the list inserted in Setup.
            set.Bind(DaySegmentedControl).To(vm => vm.DayOfWeek);
            set.Bind(SelectedTimeLabel).To(vm => vm.TimeOfDayText);
            // The converter registered as "ReminderFrequencyText" turns Frequency into the label's
            // text.
            set.Bind(SelectedFrequencyLabel).To(vm => vm.Frequency).WithConversion("ReminderFrequencyText");
            // These three views are bound for "Tap", so tapping one runs its view model command.
            set.Bind(TimeSelectionView).For("Tap").To(vm => vm.OnTimeSelectedCommand);
            set.Bind(FrequencySelectionView).For("Tap").To(vm => vm.OnFrequencySelectedCommand);
            set.Bind(EditIconImageView).For("Tap").To(vm => vm.ChangeReminderTitleCommand);
            set.Bind(NextReminderDateLabel).To(vm => vm.NextReminderDateText);
            set.Bind(CustomMessageContainerView).For("Visible").To(vm => vm.IsCustomMessageVisible);
            set.Bind(CustomReminderTextView).To(vm => vm.CustomText);
            set.Bind(CustomMessageErrorLabel).To(vm => vm.ErrorMessageText);
            set.Apply();
        }

        protected override void Setup()
        {
            base.Setup();
            // The day picker's seven segments, Sunday first as the view model's DayOfWeek counts.
            foreach (var day in System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortestDayNames)
                DaySegmentedControl.InsertSegment(day, DaySegmentedControl.NumberOfSegments, false);
            // Subscribing here means the user's toggles drive which rows are shown.
            EnabledSwitch.ValueChanged += EnabledSwitch_ValueChanged;
            // Making the cell the delegate is what lets UIKit call Changed through its
            // textViewDidChange: export.
            CustomReminderTextView.Delegate = this;
        }

        /// <summary>
        /// Switching on shows the time and frequency selectors and their two labels; switching off
        /// hides all four.
        /// </summary>
        private void EnabledSwitch_ValueChanged(object sender, EventArgs e)
        {
            if(EnabledSwitch.On)
            {
                TimeSelectionView.Hidden = false;
                FrequencySelectionView.Hidden = false;
                SelectedFrequencyLabel.Hidden = false;
                SelectedTimeLabel.Hidden = false;
            }
            else
            {
                TimeSelectionView.Hidden = true;
                FrequencySelectionView.Hidden = true;
                SelectedFrequencyLabel.Hidden = true;
                SelectedTimeLabel.Hidden = true;
            }

        }

        /// <summary>
        /// The override has an empty body, so the base WillMoveToSuperview is not called from here.
        /// </summary>
        public override void WillMoveToSuperview(UIView newsuper)
        {
        }
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }


        /// <summary>
        /// Sets grey prompt text (RGB 177, 177, 177) and calls the MaxLength extension with 320,
        /// the same limit Changed counts against.
        /// </summary>
        private static void SetPlaceholderText(UITextView textView)
        {
            textView.Text = "Type your personalized reminder here (Optional)";
            textView.TextColor = UIColor.FromRGB(177, 177, 177);
            textView.MaxLength(320);


        }

        /// <summary>
        /// The Export maps this method to the delegate selector textViewDidChange:, so UIKit calls
        /// it after each edit once the cell is the delegate.
        /// </summary>
        [Export("textViewDidChange:")]
        public void Changed(UITextView textView)
        {
            // Gives the characters left out of 320: a 300-character text gives 20, and a
            // 325-character text gives -5.
            var messageCharacterCount = 320 - textView.Text.Length;
            // Copies the text into the view model on every change, in addition to the
            // CustomReminderTextView binding.
            ViewModel.CustomText = textView.Text;



            bool hasContent = !string.IsNullOrWhiteSpace(CustomReminderTextView.Text);
            bool isOver = messageCharacterCount < 0;

            // The error label shows only when the count is negative; at exactly 320 characters the
            // count is 0 and the label stays hidden.
            CustomMessageErrorLabel.Hidden = !isOver;
            CustomMessageContainerView.BackgroundColor = UIColor.Clear; ;
            // The border colour turns red when over the limit and clear otherwise.
            CustomMessageContainerView.Layer.BorderColor = isOver ? UIColor.Red.CGColor : UIColor.Clear.CGColor;
            // Shows the remaining count, which goes negative once the limit is passed.
            CharacterCountLabel.Text = messageCharacterCount.ToString();
        }

        [Outlet]
        private UILabel CharacterCountLabel { get; set; }

        [Outlet]
        private UIStackView ContainerStackView { get; set; }

        [Outlet]
        private UIView ContainerView { get; set; }

        [Outlet]
        private UIView CustomMessageContainerView { get; set; }

        [Outlet]
        private UILabel CustomMessageErrorLabel { get; set; }

        [Outlet]
        private UITextView CustomReminderTextView { get; set; }

        [Outlet]
        private UISegmentedControl DaySegmentedControl { get; set; }

        [Outlet]
        private UIImageView EditIconImageView { get; set; }

        [Outlet]
        private UISwitch EnabledSwitch { get; set; }

        [Outlet]
        private UIView FrequencySelectionView { get; set; }

        [Outlet]
        private UIView NextReminderContainerView { get; set; }

        [Outlet]
        private UILabel NextReminderDateLabel { get; set; }

        [Outlet]
        private UIView ReminderSettingsContainerView { get; set; }

        [Outlet]
        private UILabel ReminderTitle { get; set; }

        [Outlet]
        private UILabel SelectedFrequencyLabel { get; set; }

        [Outlet]
        private UILabel SelectedTimeLabel { get; set; }

        [Outlet]
        private UILabel SubtitleText { get; set; }

        [Outlet]
        private UIView TimeSelectionView { get; set; }

        private void ReleaseDesignerOutlets()
        {
        }
    }
}
