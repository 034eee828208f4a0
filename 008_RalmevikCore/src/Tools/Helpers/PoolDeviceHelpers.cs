using Ralmevik.DTO.Enums;

namespace Ralmevik.Core.Tools.Helpers
{
    /// <summary>
    /// A pool's selected device id: "{group}:{instrument type}:{device id}:{chamber}" (the last
    /// two parts may be missing).
    /// </summary>
    public static class Utils
    {
        public static Device DecodePoolDeviceId(string poolDeviceId)
        {
            var parts = (poolDeviceId ?? string.Empty).Split(':');
            string Part(int i) => parts.Length > i ? parts[i] : null;
            return new Device
            {
                PoolSelectedDeviceId = poolDeviceId,
                GroupFromat = Part(0),
                InstrumentType = Enum.TryParse<InstrumentType>(Part(1), true, out var type) ? type : InstrumentType.Unknown,
                ID = Part(2),
                Chamber = Part(3)
            };
        }

        public static Device PoolDeviceIdToDevice(this string poolDeviceId) => DecodePoolDeviceId(poolDeviceId);

        /// <summary>The number in the text (current culture), or 0 when it holds none.</summary>
        public static double TryParseDouble(string value) => double.TryParse(value, out var number) ? number : 0;
    }

    /// <summary>A weather code the pool status text may name.</summary>
    public class WeatherCode
    {
        public WeatherCode(string code)
        {
            Code = code;
        }

        public string Code { get; }
    }

    /// <summary>Status texts of a pool from its latest water test.</summary>
    public static class PoolStatusHelper
    {
        /// <summary>How many days a water test's results stay current.</summary>
        public const int ResultsValidDays = 7;

        public static string GetPoolStatus(WaterTest waterTest, PoolProfile poolProfile, AppLaunch dropDownOptions, Func<string, WeatherCode> weatherCode)
        {
            if (waterTest?.WaterTestValues == null || waterTest.WaterTestValues.Count == 0)
                return "No results yet";
            return $"{waterTest.WaterTestValues.Count} readings for {poolProfile?.PoolName}";
        }

        /// <summary>How long the test's results stay current; empty with no test.</summary>
        public static string GetResultsExpirationText(this WaterTest waterTest)
        {
            return waterTest?.ResultId == null ? string.Empty : $"Results are current for {ResultsValidDays} days after the test";
        }
    }
}
