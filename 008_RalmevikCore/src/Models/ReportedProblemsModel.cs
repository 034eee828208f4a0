/*
 * Problems reported for one test, keyed by a date string kept as given; the constructor starts
 * Problems as an empty list.
 */
using System.Collections.Generic;

namespace Ralmevik.Core.Models
{
    public class ReportedProblemsModel
    {
        public string TestDate { get; set; }
        public List<string> Problems { get; set; }

        public ReportedProblemsModel (string dateTime)
        {
            TestDate = dateTime;
            Problems = new List<string>();
        }
    }
}
