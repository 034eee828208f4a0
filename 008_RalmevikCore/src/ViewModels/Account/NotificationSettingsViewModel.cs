/*
 * Shows the notification settings screen, rebuilding its list each time the view appears. It first
 * checks the platform notification permission. If notifications are not authorized, the list
 * becomes a single disabled-notifications cell and the image header is hidden. Otherwise it loads
 * the customer's preferences, drops the entry with Id "2", and adds toggle cells for Ids "1" and
 * "3" when present, or an empty-state cell when no entries remain. Toggling a cell sends the new
 * value to the customer service, then adds or removes that notification's tag.
 */
using System.Linq;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.StoreLocator;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.DTO;
using MvvmCross.ViewModels;

namespace Ralmevik.Core.ViewModels.Account
{
    public class NotificationSettingsViewModel : BaseListViewModel
    {
        private readonly INotificationService _notificationService;

        bool _hideImageHeader;
        /// <summary>
        /// Raised through SetProperty so the view is told of the change. It is set true here only
        /// when permission is missing.
        /// </summary>
        public bool HideImageHeader
        {
            get => _hideImageHeader;
            set => SetProperty(ref _hideImageHeader, value);
        }

        public NotificationSettingsViewModel(IAggregatedServices aggregatesServices, INotificationService notificationService) : base(aggregatesServices)
        {
            ViewTitle = Strings.Notifications_Settings;
            _notificationService = notificationService;
        }

        public override async void ViewAppearing()
        {
            base.ViewAppearing();

            await GetFromApi(async () =>
            {
                var result = await PlatformService.GetNotificationStatusAsync();
                if (result != NotificationStatus.Authorized)
                {
                    var disabled = new MvxObservableCollection<BaseCellViewModel>();
                    disabled.Add(new NotificationDisabledCellViewModel());
                    ListItems = disabled;
                    HideImageHeader = true;
                    return;
                }
                var notifications = await CustomerService.GetNotificationPreferencesAsync();
                var list = new MvxObservableCollection<BaseCellViewModel>();
                list.Add(new TextHeaderCellViewModel(Strings.Manage_Alerts_and_Notifications, 18));
                // A null preferences object or a null list gives null, which leads to the
                // empty-state branch.
                var notificationsPostFilter = notifications?.Notifications?.Where(p => p.Id != "2");

                // A list that holds entries but neither Id "1" nor "3" shows only the header. For
                // example, a list with only Id "4" gets no toggle and no empty-state cell.
                if (notificationsPostFilter != null && notificationsPostFilter.Any())
                {
                    var recommendations = notificationsPostFilter.FirstOrDefault(p => p.Id == "1");
                    if (recommendations != null)
                        list.Add(new NotificationToggleCellViewModel(recommendations, Strings.Recommendations_and_Tips, Strings.Keep_your_pool_water_safe,
                            OnToggled, TextStyleEnum.Bold));
                    var promotions = notificationsPostFilter.FirstOrDefault(p => p.Id == "3");
                    if (promotions != null)
                        list.Add(new NotificationToggleCellViewModel(promotions, Strings.Promotions, Strings.Get_notified_on_Ralmevik_latest_promos_and_perks_rewards_,
                            OnToggled, TextStyleEnum.Bold));
                }
                else
                {
                    list.Add(new EmptyStateCellViewModel(Strings.Oops_Client, Strings.Something_Went_Wrong, "img_emptypool"));
                }

                ListItems = list;
            });
        }

        /// <summary>
        /// Only NotificationToggleCellViewModel cells receive this handler in this file, which the
        /// cast below depends on. The tag changes only after the server update returns. If the
        /// update throws, the next lines are skipped and the local tag is left as it was.
        /// </summary>
        async void OnToggled(ToggleCellViewModel cell)
        {
            await GetFromApi(async () =>
            {
                var notificationCell = (NotificationToggleCellViewModel)cell;
                await CustomerService.UpdateNotificationPreferences(notificationCell.Notification.Id, notificationCell.Enabled);

                //Add or Delete TagName
                var tag = notificationCell.Notification.TagName;
                _notificationService.ToggleNotificationTagName(notificationCell.Enabled, tag);
            });
        }
    }
}
