/*
 * Checks meter registration in two ways: through the device service directly, and through the
 * add-device screen with a discovered peripheral selected. Both read the member's device list back
 * from the service and find the meter by its serial.
 */
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.MyPool;
using Ralmevik.DTO;
using Xunit;

namespace Ralmevik.Tests.Core
{
    /// <summary>
    /// Bluetooth devices: a meter registered through the device service is renamed and
    /// comes back in the member's device list, against the integration API stand-in; one saved
    /// on the add-device screen keeps its password and nickname.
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

            // The name change is made on the object the save returned, so the update carries the
            // saved device's ID, which the listed device must match.
            var saved = await devices.SaveDeviceAsync(new Device { DeviceName = "BlueMeter", Device_Serial = "BM-1001", Device_Type = "BlueMeter" });
            saved.DeviceFriendlyName = "Backyard meter";
            await devices.UpdateDeviceAsync(saved);

            // Assert.Single with a filter requires exactly one device with this serial in the
            // list.
            var listed = Assert.Single(await devices.GetDeviceListAsync(), d => d.Device_Serial == "BM-1001");
            Assert.Equal(saved.ID, listed.ID);
            Assert.Equal("Backyard meter", listed.DeviceFriendlyName);
        }

        [Fact]
        public async Task A_meter_saved_with_a_password_and_nickname_keeps_both()
        {
            var app = CoreApp.Start();
            await app.SignedInCustomerAsync("addmeter");
            var meter = new DiscoveredBlePeripherals { Name = "BlueMeter", Uuid = "BM-2002", selected = true };
            var add = await app.ShowAsync<AddBleDeviceViewModel>();
            // The peripheral is wrapped in a selection cell and set as the screen's selected
            // device before the password and nickname rows are filled.
            add.SelectedDevice = new BlePeripheralSelectionCellViewModel(meter);

            add.ListItems.OfType<PasswordCellViewModel>().Single().Text = "1234";
            add.ListItems.OfType<EntryCellViewModel>().Single().Value = "Pool meter";
            await add.SaveButtonCommand.ExecuteAsync();

            // The typed password must land on the same discovered peripheral object that was
            // passed in, while the nickname is checked on the listed device.
            Assert.Equal("1234", meter.Password);
            var listed = Assert.Single(await app.Resolve<IDevicesService>().GetDeviceListAsync(), d => d.Device_Serial == "BM-2002");
            Assert.Equal("Pool meter", listed.DeviceFriendlyName);
        }
    }
}
