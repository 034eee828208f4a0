using System;
using Newtonsoft.Json;

namespace Ralmevik.DTO.Salesforce
{
    /// <summary>
    /// How a basket line is delivered: once, or repeating every FrequencyPeriod days
    /// (Frequency is the count the customer chose, in weeks or months).
    /// </summary>
    public class SubscriptionDeliverySchedule
    {
        [JsonProperty("frequency")]
        public int Frequency { get; set; }

        [JsonProperty("frequency_period")]
        public int FrequencyPeriod { get; set; }

        [JsonProperty("is_one_time")]
        public bool IsOneTime { get; set; }

        [JsonProperty("is_first_delivery")]
        public bool IsFirstDelivery { get; set; }

        [JsonProperty("delivery_start_date")]
        public DateTime DeliveryStartDate { get; set; }

        [JsonProperty("current_date")]
        public DateTime CurrentDate { get; set; }
    }

    /// <summary>
    /// A change to one basket line: its product, quantity and delivery schedule.
    /// </summary>
    public class ModifyRequestParameter
    {
        public string PartNumber { get; set; }

        public decimal Quantity { get; set; }

        public SubscriptionDeliverySchedule SubscriptionDeliverySchedule { get; set; }

        public string UniqueItemId { get; set; }
    }
}

namespace Ralmevik.DTO.Salesforce
{
    /// <summary>
    /// A loyalty reward a basket or order line earned.
    /// </summary>
    public class ProductItemReward
    {
        [JsonProperty("rule_name")]
        public string RuleName { get; set; }

        [JsonProperty("points_created")]
        public double? PointsCreated { get; set; }
    }
}
