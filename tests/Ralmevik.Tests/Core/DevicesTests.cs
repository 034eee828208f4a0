using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.DTO;
using Xunit;

namespace Ralmevik.Tests.Core
{
    /// <summary>
    /// Bluetooth devices: a meter registered through the device service is renamed and
    /// comes back in the member's device list, against the integration API stand-in.
    /// </summary>
    [Collection("Backend")]
    public class DevicesTests
    {
        [Fact]
        public async Task A_registered_meter_is_renamed_and_listed_with_its_new_name()
        {
            var app = CoreApp.Start();
            await app.SignedInCustomerAsync("devices");
            var devices = app.Resolve<IDevicesService>();

            var saved = await devices.SaveDeviceAsync(new Device { DeviceName = "BlueMeter", Device_Serial = "BM-1001", Device_Type = "BlueMeter" });
            saved.DeviceFriendlyName = "Backyard meter";
            await devices.UpdateDeviceAsync(saved);

            var listed = Assert.Single(await devices.GetDeviceListAsync(), d => d.Device_Serial == "BM-1001");
            Assert.Equal(saved.ID, listed.ID);
            Assert.Equal("Backyard meter", listed.DeviceFriendlyName);
        }
    }
}
