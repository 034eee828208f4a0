/*
 * Supplies home and pool data for guest use from the local root store only, with no network call.
 * Both home data and the pool profile come from the first stored water test state. Each falls back
 * to an empty response or to null when no state is stored.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Core.Models.ModelState;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.DTO;
using Ralmevik.DTO.Responses;
using Ralmevik.DTO.Salesforce;
using Ralmevik.SAL.Models;
using Microsoft.Extensions.Caching.Memory;

namespace Ralmevik.Core.Services
{
    public class GuestService : BaseService, IGuestService
    {
        public GuestService(IRootStore rootStore, IMemoryCache memoryCache ) : base(
            rootStore, memoryCache)
        {
        }
        
        public async Task<HomeResponse> GetHomePageDataAsync()
        {
            var retVal = new HomeResponse();
            
            var waterTestState = await GetWaterTestStateAsync();
            
            // With no stored test, the returned HomeResponse is empty and WaterTestValues stays
            // unset.
            if (waterTestState != null)
            {
                retVal.WaterTestValues = new TestValues() {LastWaterTest = waterTestState.ToWaterTestList()};
            }

            return retVal;
        }
        
        public async Task<WaterTestState> GetWaterTestStateAsync()
        {
            // In guest mode, there's just one pool profile ever stored, so get the first one available.
            return (await rootStore.WaterTestStateStore.GetAllAsync()).FirstOrDefault();
        }
        
        public async Task<PoolProfile> GetCachedPoolProfileAsync()
        {
            PoolProfile retVal = null;
            var waterTestState = await GetWaterTestStateAsync();

            if (waterTestState != null)
            {
                // The profile is read from the water test state rather than from a separate store.
                retVal = waterTestState.PoolProfile;
            }

            return retVal;
        }
    }
}
