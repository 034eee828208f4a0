namespace Ralmevik.SAL
{
    using Ralmevik.SAL.Interfaces;

    /// <summary>
    /// Groups the clients that talk to the Ralmevik backends.
    /// </summary>
    public interface IRalmevikApi
    {
        IPoolProfilesClient PoolProfilesClient { get; }

        IRewardsClient RewardsClient { get; }

        IWaterTestClient WaterTestClient { get; }

        IHomeClient HomeClient { get; }

        INotificationSettingsClient NotificationSettingsClient { get; }

        IDevicesClient DevicesClient { get; }
    }
}
