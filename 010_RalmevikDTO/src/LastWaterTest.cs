/*
 * Summarizes a water test: whether a store ran it, when, and per-type values. LocalTime converts
 * TestDate with ToLocalTime and is not serialized.
 */
using Ralmevik.DTO.Constants;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Ralmevik.DTO
{
    public class LastWaterTest
    {
        public bool IsStoreTest { get; set; }

        public DateTime TestDate { get; set; }

        public List<WaterTestValueSummary> WaterTestValues { get; set; }

        [JsonIgnore] public DateTime LocalTime => TestDate.ToLocalTime();
    }
}
