/*
 * Read-only navigation data for a chemical's water test history: the test, its pool profile and a
 * date. All three are set once in the constructor and have no setters. The constructor takes them
 * in the order waterTest, poolProfile, date, which differs from the order the properties are
 * declared in.
 */
using System;
using Ralmevik.DTO;
using Ralmevik.DTO.Constants;

namespace Ralmevik.Core.Routing.Parameters
{
    public class WaterTestChemicalHistoryParameter
    {
        public PoolProfile PoolProfile { get; }
        public WaterTest WaterTest { get; }
        public DateTime Date { get; }

        public WaterTestChemicalHistoryParameter(WaterTest waterTest, PoolProfile poolProfile, DateTime date)
        {
            WaterTest = waterTest;
            PoolProfile = poolProfile;
            Date = date;
        }
    }
}
