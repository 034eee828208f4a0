/*
 * Holds the readings collected from an AccuBlue test run. AccuBlueResult keeps a private list of
 * AccuBlueReading items that callers add to with AppendResult and read through a read-only view.
 * Each AccuBlueReading turns a raw factor id, a decimal count and a float value into a
 * WaterTestType and a rounded double. It throws UnsupportedTestException for any factor id it does
 * not map, so a reading either exists with a known type or is never built.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Runtime.CompilerServices;
using Ralmevik.Core.Tools;
using Ralmevik.DTO.Constants;

namespace Ralmevik.Core.Interfaces
{
    /// <summary>
    /// Raised for a factor id with no WaterTestType mapping; it passes false for OpenSettings.
    /// </summary>
    public class UnsupportedTestException : AccuBlueServiceException
    {
        public UnsupportedTestException(string title, string message) : base(title, message, false)
        {
        }
    }

    public class AccuBlueResult
    {
        private readonly List<AccuBlueReading> _readings = new List<AccuBlueReading>();
        
        public DateTime Date { get; private set; }

        /// <summary>
        /// Wraps the list on each access, so callers see later appends but cannot add or remove
        /// items through it.
        /// </summary>
        public IReadOnlyList<AccuBlueReading> Readings => _readings.AsReadOnly();

        /// <summary>
        /// Returns a fresh instance stamped with the local time; the instance it is called on is
        /// left unchanged.
        /// </summary>
        public AccuBlueResult Create()
        {
            return new AccuBlueResult
            {
                Date = DateTime.Now
            };
        }

        public void AppendResult(AccuBlueReading reading)
        {
            _readings.Add(reading);
        }
    }

    public class AccuBlueReading
    {
        public readonly WaterTestType TestType;

        public readonly double TestValue;

        public AccuBlueReading(byte testFactorId, byte decimals, float value)
        {
            TestType = GetTestType(testFactorId);
            // Widens the float to double and rounds with Math.Round's default to-even midpoint
            // rule, e.g. 7.46f with decimals 1 gives 7.5.
            TestValue = Math.Round(value, decimals);
        }

        public override string ToString()
        {
            return $"{TestType}: {TestValue}";
        }
        private static WaterTestType GetTestType(int testFactorId)
            {
                // Maps factor ids 1–4, 6, 7, 10–12 and 14–16, twelve in all; any other id, such as
                // 5, 8 or 0, throws UnsupportedTestException.
                switch (testFactorId)
                {
                    case 1:
                        return WaterTestType.FreeAvailableChlorine;
                    case 2:
                        return WaterTestType.AvailableChlorine;
                    case 3:
                        return WaterTestType.Bromine;
                    case 4:
                        return WaterTestType.Salt;
                    case 6:
                        return WaterTestType.pH;
                    case 7:
                        return WaterTestType.Alkalinity;
                    case 15:
                        return WaterTestType.CalciumHardness;
                    case 10:
                        return WaterTestType.CyanuricAcid;
                    case 11:
                        return WaterTestType.Iron;
                    case 12:
                        return WaterTestType.Copper;
                    case 14:
                        return WaterTestType.Phosphates;
                    case 16:
                        return WaterTestType.Biguanides;
                    default:
                        throw new UnsupportedTestException("Unsupported Test Type",
                            $"TestFactor {testFactorId} not supported");
                } 
            }
    }
}
