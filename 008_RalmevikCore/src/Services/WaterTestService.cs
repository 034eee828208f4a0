/*
 * Sends pool water test readings to the _ralmevikApi water test client and returns treatment
 * plans, test history and plan PDFs. Signed-in submissions name a pool profile by id and then drop
 * the home cache entry. Guest submissions carry the pool's details in the request and leave the
 * cache alone. History with no tests is padded with one empty entry per test type. PDFs are stored
 * in the app cache directory and reused while they exceed 128 bytes.
 */
using System.IO;
using System.Threading;
using System;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.DTO;
using Ralmevik.DTO.Constants;
using Ralmevik.DTO.Requests;
using Ralmevik.DTO.Responses;
using Ralmevik.SAL;
using Microsoft.Extensions.Caching.Memory;
using Xamarin.Essentials;

namespace Ralmevik.Core.Services
{
    public class WaterTestService : BaseService, IWaterTestService
    {
        private readonly IRalmevikApi _ralmevikApi;

        /// <summary>
        /// rootStore and memoryCache go to the base class, whose InvalidateCacheEntry is used after
        /// a signed-in submission.
        /// </summary>
        public WaterTestService(IRalmevikApi ralmevikApi, IRootStore rootStore, IMemoryCache memoryCache) : base(rootStore, memoryCache)
        {
            _ralmevikApi = ralmevikApi;
        }

        /// <summary>
        /// Returns null rather than throwing when the client returns no response; a response
        /// without a plan also yields null.
        /// </summary>
        public async Task<WaterTreatmentPlan> GetTreatmentPlanAsync(string poolProfileId, CancellationToken token = default)
        {
            var response = await _ralmevikApi.WaterTestClient
                .GetTreatmentPlanAsync(poolProfileId, token)
                .ConfigureAwait(false);

            return response?.WaterTreatmentPlan;
        }

        /// <summary>
        /// True when the pool extension checks report a biguanides or a bromine pool; used only for
        /// the guest request's IsSalt flag.
        /// </summary>
        private static bool IsBiguanidesOrBromineWater(PoolProfile pool)
        {
            return pool.IsBiguanidesPool() || pool.IsBrominePool();  
        }
        
        /// <summary>
        /// Each reading and observation is nullable and copied unchanged into WaterTestRequest, so
        /// a test can leave any value out. The plan returned is for the profile named by
        /// poolProfileId.
        /// </summary>
        public async Task<WaterTreatmentPlan> SubmitWaterTestAsync(float? pH,
                                                                   float? freeAvailableChlorine,
                                                                   float? totalAlkalinity,
                                                                   float? cyanuricAcid,
                                                                   float? totalChlorine,
                                                                   float? calcium,
                                                                   float? phosphates,
                                                                   float? tds,
                                                                   float? iron,
                                                                   float? copper,
                                                                   string poolProfileId,
                                                                   float? biguanides,
                                                                   bool? blackAlgae,
                                                                   bool? cloudyHazyWater,
                                                                   bool? darkOilyWaterRing,
                                                                   bool? dirtyFilter,
                                                                   bool? freshFill,
                                                                   bool? greenYellowBrownAlgae,
                                                                   float? salt,
                                                                   bool? scaleFormation,
                                                                   bool? surfaceStains,
                                                                   bool? waterFoaming,
                                                                   float? bromine,
                                                                   CancellationToken token = default)
        {
            var request = new WaterTestRequest
            {
                PoolProfileId = poolProfileId,

                Ph = pH,
                FreeAvailableChlorine = freeAvailableChlorine,
                TotalAlkalinity = totalAlkalinity,
                CyanuricAcid = cyanuricAcid,
                TotalChlorine = totalChlorine,
                Calcium = calcium,
                Phosphates = phosphates,
                TDS = tds,
                Iron = iron,
                Copper = copper,
                Biguanides = biguanides,
                BlackAlgae = blackAlgae,
                CloudyHazyWater = cloudyHazyWater,
                DarkOilyWaterRing = darkOilyWaterRing,
                DirtyFilter = dirtyFilter,
                FreshFill = freshFill,
                GreenYellowBrownAlgae = greenYellowBrownAlgae,
                Salt = salt,
                ScaleFormation = scaleFormation,
                SurfaceStains = surfaceStains,
                WaterFoaming = waterFoaming,
                Bromine = bromine,
            }; 

            // Awaited without ConfigureAwait(false), unlike the read methods, so the rest of the
            // method resumes on the captured context.
            var response = await _ralmevikApi.WaterTestClient.SubmitWaterTestAsync(request, token);
            // The home cache entry is cleared only after the submit succeeds, so data cached
            // before this test isn't served again; if the submit throws, the entry is kept.
            InvalidateCacheEntry(CachingConfiguration.HomeCacheKey);
            // Unlike GetTreatmentPlanAsync, a null response throws here.
            return response.WaterTreatmentPlan;
        }

        /// <summary>
        /// Guest variant: the pool's own details travel in the request instead of a profile id, and
        /// no cache entry is invalidated afterwards. poolProfile must not be null.
        /// </summary>
        public async Task<WaterTreatmentPlan> SubmitGuestWaterTestAsync(float? pH, 
                                                                        float? freeAvailableChlorine, 
                                                                        float? totalAlkalinity, 
                                                                        float? cyanuricAcid, 
                                                                        float? totalChlorine, 
                                                                        float? calcium, 
                                                                        float? phosphates, 
                                                                        float? tds, 
                                                                        float? iron, 
                                                                        float? copper, 
                                                                        PoolProfile poolProfile, 
                                                                        float? biguanides, 
                                                                        bool? blackAlgae, 
                                                                        bool? cloudyHazyWater, 
                                                                        bool? darkOilyWaterRing, 
                                                                        bool? dirtyFilter, 
                                                                        bool? freshFill, 
                                                                        bool? greenYellowBrownAlgae, 
                                                                        float? salt, 
                                                                        bool? scaleFormation, 
                                                                        bool? surfaceStains, 
                                                                        bool? waterFoaming, 
                                                                        float? bromine, 
                                                                        CancellationToken token = default)
        {
            // IsSalt is true for biguanides or bromine pools. SizeInGallons is converted to float
            // and PoolType is cast to int?. Liner and Sanitization are passed as the surface and
            // sanitizer numbers.
            var request = new WaterTestGuestRequest
            {
                IsSalt = IsBiguanidesOrBromineWater(poolProfile),
                PoolVolume = (float)poolProfile.SizeInGallons,
                PoolSurfaceNo = poolProfile.Liner, 
                PoolSanitizerNo = poolProfile.Sanitization, 
                PoolTypeNo = (int?)poolProfile.PoolType,
                Ph = pH, 
                FreeAvailableChlorine = freeAvailableChlorine, 
                TotalAlkalinity = totalAlkalinity, 
                CyanuricAcid = cyanuricAcid, 
                TotalChlorine = totalChlorine, 
                Calcium = calcium, 
                Phosphates = phosphates, 
                TDS = tds, 
                Iron = iron,
                Copper = copper,
                Biguanides = biguanides, 
                BlackAlgae = blackAlgae, 
                CloudyHazyWater = cloudyHazyWater, 
                DarkOilyWaterRing = darkOilyWaterRing, 
                DirtyFilter = dirtyFilter, 
                FreshFill = freshFill, 
                GreenYellowBrownAlgae = greenYellowBrownAlgae, 
                Salt = salt, 
                ScaleFormation = scaleFormation, 
                SurfaceStains = surfaceStains, 
                WaterFoaming = waterFoaming, 
                Bromine = bromine
            }; 

            var response = await _ralmevikApi.WaterTestClient.SubmitWaterTestGuestAsync(request, token);
            return response.WaterTreatmentPlan;
        }

        /// <summary>
        /// Returns the tests recorded for the profile between startDate and endDate;
        /// WaterTestHistory must be present in the response.
        /// </summary>
        public async Task<System.Collections.Generic.List<WaterTest>> GetWaterTestHistoryAsync(string poolProfileId, 
                                                                                               DateTime startDate,
                                                                                               DateTime endDate,
                                                                                               CancellationToken token = default)
        {
            var response = await _ralmevikApi.WaterTestClient
                .GetWaterTestHistoryAsync(poolProfileId, startDate, endDate, token)
                .ConfigureAwait(false);

            // A null or empty list is replaced with placeholders, so callers always get rows to
            // show.
            if (response.WaterTestHistory.WaterTests.IsNullOrEmpty())
            {
                response.WaterTestHistory.WaterTests = GetEmptyWaterTests();
            }

            return response.WaterTestHistory.WaterTests;
        }

        /// <summary>
        /// Nine placeholder tests, one per listed type, each holding only its WaterTestType with
        /// every other field at its default; rows come back in this order.
        /// </summary>
        private static System.Collections.Generic.List<WaterTest> GetEmptyWaterTests()
        {
            return new System.Collections.Generic.List<WaterTest>
            {
                new WaterTest
                {
                    WaterTestType = WaterTestType.pH
                },
                new WaterTest
                {
                    WaterTestType = WaterTestType.FreeAvailableChlorine
                },
                new WaterTest
                {
                    WaterTestType = WaterTestType.CombinedChlorine
                },
                new WaterTest
                {
                    WaterTestType = WaterTestType.Alkalinity
                },
                new WaterTest
                {
                    WaterTestType = WaterTestType.CyanuricAcid
                },
                new WaterTest
                {
                    WaterTestType = WaterTestType.Biguanides
                },
                new WaterTest
                {
                    WaterTestType = WaterTestType.Salt
                },
                new WaterTest
                {
                    WaterTestType = WaterTestType.Phosphates
                },
                new WaterTest
                {
                    WaterTestType = WaterTestType.CalciumHardness
                }
            };
        }

        /// <summary>
        /// Returns a local file path for the plan PDF named after resultId: result id r7 becomes
        /// r7.pdf in FileSystem.CacheDirectory. A file already there and larger than 128 bytes is
        /// returned without a request. A missing file, or one of 128 bytes or less, is requested
        /// again for the same path.
        /// </summary>
        public async Task<string> GetTreatmentPlanPdfAsync(string poolProfileId, string resultId, CancellationToken token = default)
        {
            var fileName = $"{resultId}.pdf";
            var path = Path.Combine(FileSystem.CacheDirectory,fileName);
            
            if (File.Exists(path))
            {
                var info = new FileInfo(path);
                if (info.Length > 128)
                    return path;
            }

            // The client is given the destination path and writes the file there; only the path is
            // returned to the caller.
            await _ralmevikApi.WaterTestClient.GetTreatmentPlanPdfAsync(poolProfileId, resultId,path, default);
            return path;
        } 
    }
}
