/*
 * Creates a pool with a spa through the pool service, using the first surface and sanitizer the
 * server offers, then opens its detail screen by id and reads the rows by title. Rows that do not
 * apply, such as a spa sanitizer never set or a floater count, must show a placeholder or be
 * absent.
 */
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.MyPool;
using Ralmevik.DTO;
using Ralmevik.DTO.Constants;
using Xunit;

namespace Ralmevik.Tests.Core
{
    /// <summary>
    /// The pool detail screen (reached from the manage-pool screen's "My Devices" row): a saved
    /// pool's spa, surface and sanitizer rows, against the integration API stand-in.
    /// </summary>
    [Collection("Backend")]
    public class MyPoolDetailTests
    {
        [Fact]
        public async Task The_pool_detail_screen_shows_the_saved_pools_surface_and_sanitizer()
        {
            var app = CoreApp.Start();
            await app.SignedInCustomerAsync("pooldetail");
            var pools = app.Resolve<IPoolProfilesService>();
            // The first offered options are used so the test holds whatever the server lists.
            var surface = (await pools.GetPoolSurfacesAsync()).First();
            var sanitizer = (await pools.GetPoolSanitizersAsync()).First();
            var saved = await pools.CreatePoolProfileAsync(new PoolProfile
            {
                PoolName = "Deck pool",
                PoolType = PoolType.PoolAndSpa,
                SizeInGallons = 12000,
                Liner = surface.BrandName,
                Sanitization = sanitizer.BrandName
            });

            // The detail screen loads the pool by this id.
            var detail = await app.ShowAsync<PoolDetailViewModel, string>(saved.Id);
            // Rows appear after the pool loads, so the test polls for them.
            await CoreApp.WaitUntilAsync(() => detail.ListItems?.OfType<FormInfoCellViewModel>().Any() == true);

            // ToDictionary throws if two rows share a title, so each title must be unique on this
            // screen.
            var rows = detail.ListItems.OfType<FormInfoCellViewModel>().ToDictionary(r => r.Title, r => r.ValueText);
            Assert.Equal("Deck pool", detail.ViewTitle);
            // Pool and spa types show Yes for Spa.
            Assert.Equal("Yes", rows["Spa"]);
            // No spa sanitizer was given, so the row shows the empty placeholder.
            Assert.Equal("--", rows["Spa Sanitizer"]);
            Assert.Equal(surface.BrandName, rows["Surface"]);
            Assert.Equal(sanitizer.BrandName, rows["Sanitizer"]);
            Assert.False(rows.ContainsKey("Tablets in Pool Floater"));
        }
    }
}
