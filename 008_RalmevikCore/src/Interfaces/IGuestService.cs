using System.Threading.Tasks;
using Ralmevik.Core.Models.ModelState;
using Ralmevik.DTO;
using Ralmevik.DTO.Responses;

namespace Ralmevik.Core.Interfaces
{
    /// <summary>
    /// Guest service.
    /// </summary>
    public interface IGuestService
    {
        /// <summary>
        /// Gets the water test state async.
        /// </summary>
        /// <returns>The water test state async.</returns>
        Task<WaterTestState> GetWaterTestStateAsync();

        /// <summary>
        /// Gets the cached pool profile async.
        /// </summary>
        /// <returns>The cached pool profile async.</returns>
        Task<PoolProfile> GetCachedPoolProfileAsync();

        /// <summary>
        /// Gets the guest home page data async.
        /// </summary>
        /// <returns>The guest home page data async.</returns>
        Task<HomeResponse> GetHomePageDataAsync();
    }
}
