/*
 * Shows a push-notification opt-in screen: the constructor sets the view title and keeps the
 * notification service, Initialize sets the heading text once base initialization has finished,
 * and the lazily created OptInCommand registers for push notifications and then closes this
 * screen.
 */
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using MvvmCross.Commands;
using Strings = Ralmevik.Core.Tools.Strings;

namespace Ralmevik.Core.ViewModels
{
    public class PushNotificationPrimerViewModel : BaseViewModel
    {
        private IMvxAsyncCommand _optInCommand;
        private string _title;

        public IMvxAsyncCommand OptInCommand
        {
            get
            {
                return _optInCommand ??
                       (_optInCommand = new MvxAsyncCommand(DoOptInAsync));
            }
        }

        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        /// <summary>What the reminders bring, under the title.</summary>
        public string Subtitle => Strings.Get_pool_maintenance_reminders_on_Vellatra_s_recommended_schedule_;

        /// <summary>The opt-in button's text.</summary>
        public string SubscribeText => Strings.Continue;

        readonly INotificationService _notificationService;

        public PushNotificationPrimerViewModel(IAggregatedServices services, INotificationService notificationService) : base(services) {
            ViewTitle = Strings.Notifications_Settings;
            _notificationService = notificationService;
        }

        public override async Task Initialize()
        {
            // ConfigureAwait(true) resumes on the captured context, so Title is set on that
            // context for its bindings.
            await base.Initialize().ConfigureAwait(true);

            Title = Strings.Vellatra_s_uses_notifications_to_help_you_keep_your_pool_water_clean_and_clear_;
        }

        private Task DoOptInAsync()
        {
            // Registration is called without being awaited; the task handed back to the command is
            // only the close navigation.
            _notificationService.RegisterForPushNotifications(true);
            return NavigationService.Close(this);
        }


    }
}
