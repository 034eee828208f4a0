/*
 * Queries the last water tests in a home response, either per pool profile or for a guest, and
 * builds chemical summary models from them. Null-conditional chains make any missing level give
 * null, false or DateTime.Now instead of throwing. Profile lookups use the first test whose
 * PoolProfileId equals the given id. GetChemicalList checks for results before building, and
 * GetGuestChemicalList uses every test without filtering.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralmevik.Core.Models;
using Ralmevik.DTO;
using Ralmevik.DTO.Responses;

namespace Ralmevik.Core.Tools.Extensions
{
    public static class HomeResponseExtensions
    {
        public static bool ProfileHasTestResults(this HomeResponse response, string poolProfileId)
        {
            // String equality is used, so a null id matches tests whose PoolProfileId is also
            // null.
            return response.WaterTestValues?.LastWaterTest?.FirstOrDefault(x => x?.PoolProfileId == poolProfileId) != null;
        }

        public static List<WaterTest> GetTestsForProfile(this HomeResponse response, string profileId)
        {
            // Returns null when there are no tests at all, and an empty list when tests exist but
            // none match.
            return response.WaterTestValues?.LastWaterTest?.Where(x => x?.PoolProfileId == profileId).ToList();
        }

        public static List<WaterTest> GetTestsForGuest(this HomeResponse response)
        {
            return response.WaterTestValues?.LastWaterTest?.ToList();
        }

        public static bool TestForProfileIsStoreTest(this HomeResponse response, string profileId)
        {
            // Only the first value of the first matching test is checked, and a missing value
            // counts as not a store test.
            return response.WaterTestValues?.LastWaterTest?.Where(x => x?.PoolProfileId == profileId)?.FirstOrDefault()
                       ?.WaterTestValues?.FirstOrDefault()?.IsStoreTest ??
                   false;
        }

        public static DateTime TestLocalTimeForProfile(this HomeResponse response, string profileId)
        {
            // The current local time is returned when no matching test or value exists, so callers
            // cannot tell a real time from the fallback.
            return response.WaterTestValues?.LastWaterTest?.Where(x => x?.PoolProfileId == profileId)
                       ?.FirstOrDefault()?.WaterTestValues?.FirstOrDefault()?.LocalTime ??
                   DateTime.Now;
        }

        public static string TestResultIdForForProfile(this HomeResponse response, string profileId)
        {
            return response.WaterTestValues?.LastWaterTest?.Where(x => x?.PoolProfileId == profileId)
                ?.FirstOrDefault()?.ResultId;
        }

        public static DateTime TestLocalTimeForGuest(this HomeResponse response)
        {
            return response.WaterTestValues?.LastWaterTest?.FirstOrDefault()?.WaterTestValues?.FirstOrDefault()
                       ?.LocalTime ??
                   DateTime.Now;
        }

        public static List<WaterTestSummaryChemicalModel> GetChemicalList(this HomeResponse response, PoolProfile profile)
        {
            // Passing profile?.Id means a null profile still runs the lookup with a null id, which
            // matches tests with a null PoolProfileId.
            if (!response.ProfileHasTestResults(profile?.Id))
            {
                return null;
            }

            return response.GetTestsForProfile(profile?.Id)
                .FillWaterTestValueSummary()
                .Select(value => WaterTestSummaryChemicalModel.FromTypeAndValue(value.WaterTestType, profile,
                    value.Value)).ToList();
        }

        public static List<WaterTestSummaryChemicalModel> GetGuestChemicalList(this HomeResponse response, PoolProfile profile)
        {
            var tests = response.GetTestsForGuest();
            // Both null and empty give null, the same result as a profile with no tests.
            if (tests == null || !tests.Any())
            {
                return null;
            }

            return tests
                .FillWaterTestValueSummary()
                .Select(value => WaterTestSummaryChemicalModel.FromTypeAndValue(value.WaterTestType, profile,
                    value.Value)).ToList();
        }
    }
}
