/*
 * Groups six feature clients behind IRalmevikApi; each is injected once through the constructor
 * and exposed by a property whose setter is private. No null checks are made, so a missing client
 * surfaces only when its property is used.
 */
using Ralmevik.SAL.Interfaces;

namespace Ralmevik.SAL
{
    public class RalmevikApi : IRalmevikApi
    {
        public IPoolProfilesClient PoolProfilesClient { get; private set; }
        public IRewardsClient RewardsClient { get; private set; }
        public IWaterTestClient WaterTestClient { get; private set; }
        public IHomeClient HomeClient { get; private set; }
        public INotificationSettingsClient NotificationSettingsClient { get; private set; }
        public IDevicesClient DevicesClient { get; private set; }

        public RalmevikApi(IPoolProfilesClient poolProfilesClient, IRewardsClient rewardsClient, IWaterTestClient waterTestClient, IHomeClient homeClient, INotificationSettingsClient notificationSettingsClient, IDevicesClient devicesClient)
        {
            PoolProfilesClient = poolProfilesClient;
            RewardsClient = rewardsClient;
            WaterTestClient = waterTestClient;
            HomeClient = homeClient;
            NotificationSettingsClient = notificationSettingsClient;
            DevicesClient = devicesClient;
        }
    }
}
