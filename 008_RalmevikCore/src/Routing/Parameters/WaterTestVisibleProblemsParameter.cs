/*
 * Read-only navigation data for visible water problems: a pool profile, a date and the problem
 * tests, all set once in the constructor. ProblemTests keeps the caller's sequence reference as it
 * was passed. If that sequence is a lazy query, it is evaluated again each time it is enumerated.
 */
using Ralmevik.DTO;
using System;
using System.Collections.Generic;

namespace Ralmevik.Core.Routing.Parameters
{
    public class WaterTestVisibleProblemsParameter
    {
        public PoolProfile PoolProfile { get; }
        public DateTime Date { get; }
        public IEnumerable<WaterTest> ProblemTests { get; }

        public WaterTestVisibleProblemsParameter(IEnumerable<WaterTest> problems, PoolProfile poolProfile, DateTime date)
        {
            PoolProfile = poolProfile;
            Date = date;
            ProblemTests = problems;
        }
    }
}
