/*
 * Plain data classes that Json.NET maps to and from the snake_case and camelCase keys of an
 * external API: suggestion groups, gift card entries, content asset listings, content slots with
 * their configurations, and a search request body for slot configurations. Every property has a
 * public setter and a private getter, so other code can fill an object or let the serializer fill
 * it, but cannot read values back through C#. The response types nest: a slot result holds slot
 * configurations, and each configuration holds assignment, schedule and slot content objects. The
 * request type nests query classes whose member names are the JSON keys themselves.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Ralmevik.DTO.Salesforce
{
    /// <summary>
    /// One product entry in a suggestion response. No property has a default, so any key missing
    /// from the JSON leaves its property null.
    /// </summary>
    public class SearchListSuggestion
    {
        [JsonProperty("sale_price")]
        public decimal? Price { set; private get; }

        [JsonProperty("pid")]
        public string ProductId { set; private get; }

        [JsonProperty("url")]
        public string Url { set; private get; }

        [JsonProperty("title")]
        public string ProductName { set; private get; }

        [JsonProperty("thumb_image")]
        public string ProductImage { set; private get; }
        [JsonProperty("item_id")]
        public string ItemId { set; private get; }

        [JsonProperty("name")]
        public string Name { set; private get; }
        [JsonProperty("description")]
        public string Description { set; private get; }


    }
    public class QuerySuggestion
    {
        [JsonProperty("query")]
        public string Query { set; private get; }
        [JsonProperty("displayText")]
        public string DisplayText { set; private get; }

    }
    public class AttributeSuggestion
    {
        [JsonProperty("name")]
        public string Name { set; private get; } 
        [JsonProperty("value")]
        public string Value { set; private get; }
        [JsonProperty("attributeType")]
        public string AttributeType { set; private get; }


    }
    /// <summary>
    /// One group of suggestions. Each list stays null, not empty, when its key is missing from the
    /// response.
    /// </summary>
    public class SuggestionGroup
    {
        [JsonProperty("catalogName")]
        public string CatalogName { set; private get; }
        [JsonProperty("view")]
        public string View { set; private get; }

        [JsonProperty("querySuggestions")]
        public List<QuerySuggestion> QuerySuggestions { set; private get; }

        [JsonProperty("searchSuggestions")]
        public List<SearchListSuggestion> SearchSuggestions { set; private get; }
        [JsonProperty("product_suggest_query")]
        public object ProductSuggestQuery { set; private get; }
        [JsonProperty("attributeSuggestions")]
        public List<AttributeSuggestion> AttributeSuggestions { set; private get; }

    }
    /// <summary>
    /// Holds one gift card, mapped from the gcid, gcpin and amount keys.
    /// </summary>
    public class GiftCardsArray
    {
        [JsonProperty("gcpin")]
        public string GiftCardPin { set; private get; }

        [JsonProperty("gcid")]
        public string GiftCardNumber { set; private get; }

        [JsonProperty("amount")]
        public double Amount { set; private get; }
    }

    public class ContentAssertData
    {
        [JsonProperty("_v")]
        public string Version { set; private get; }
        [JsonProperty("_type")]
        public string Type { set; private get; }
        [JsonProperty("id")]
        public string Id { set; private get; }
        [JsonProperty("name")]
        public string Name { set; private get; }
        [JsonProperty("c_body")]
        public string C_Body { set; private get; }
    }
    public class ContentAssertDetailResponse
    {
        [JsonProperty("_v")]
        public string Version { set; private get; }

        [JsonProperty("_type")]
        public string Type { set; private get; }

        /// <summary>
        /// Count and Total are plain ints, so a null for either fails deserialization, while an
        /// absent key leaves 0.
        /// </summary>
        [JsonProperty("count")]
        public int Count { set; private get; }

        /// <summary>
        /// An empty data array gives an empty list, while a missing key leaves null.
        /// </summary>
        [JsonProperty("data")]
        public List<ContentAssertData> Data { set; private get; }

        [JsonProperty("total")]
        public int Total { set; private get; }
    }
    public class ContentGlobalSlotsResult
    {
        [JsonProperty("_v")]
        public string Version { set; private get; }
        [JsonProperty("_type")]
        public string Type { set; private get; }       
        [JsonProperty("_resource_state")]
        public string ResourceState { set; private get; }       
        [JsonProperty("context_type")]
        public string ContextType { set; private get; }       
        [JsonProperty("creation_date")]
        public DateTime CreationDate { set; private get; }     
        [JsonProperty("description")]
        public string Description { set; private get; }      
        [JsonProperty("last_modified")]
        public DateTime LastModified { set; private get; }      
        [JsonProperty("link")]
        public string Link { set; private get; }       
        /// <summary>
        /// Each SlotConfig element carries its own slot_id alongside the one on this result.
        /// </summary>
        [JsonProperty("slot_configurations")]
        public List<SlotConfig> SlotConfigurations { set; private get; }         
        [JsonProperty("slot_id")]
        public string SlotId { set; private get; }
    }
    public class SlotConfig
    {
        [JsonProperty("_type")]
        public string Type { set; private get; }
        [JsonProperty("assignment_information")]
        public AssignmentInfo AssignmentInformation { set; private get; }
        [JsonProperty("configuration_id")]
        public string ConfigurationId { set; private get; }
        [JsonProperty("context")]
        public string Context { set; private get; }
        [JsonProperty("creation_date")]
        public DateTime CreationDate { set; private get; }
        /// <summary>
        /// The default and enabled keys map to non-nullable bools, so an absent key reads as false.
        /// </summary>
        [JsonProperty("default")]
        public bool IsDefault { set; private get; }
        [JsonProperty("enabled")]
        public bool IsEnabled { set; private get; }
        [JsonProperty("last_modified")]
        public DateTime LastModified { set; private get; }
        [JsonProperty("link")]
        public string Link { set; private get; }
        [JsonProperty("schedule")]
        public Schedule Schedule { set; private get; }
        [JsonProperty("slot_content")]
        public SlotContentDetails SlotContent { set; private get; }
        [JsonProperty("slot_id")]
        public string SlotId { set; private get; }
        [JsonProperty("template")]
        public string Template { set; private get; }
        [JsonProperty("uuid")]
        public string Uuid { set; private get; }
        /// <summary>
        /// Left null when customer_groups is absent.
        /// </summary>
        [JsonProperty("customer_groups")]
        public List<String> CustomerGroups { set; private get; }
    }
    public class AssignmentInfo
    {
        [JsonProperty("_type")]
        public string Type { set; private get; }
        [JsonProperty("active")]
        public bool IsActive { set; private get; }
        [JsonProperty("enabled")]
        public bool IsEnabled { set; private get; }
        [JsonProperty("schedule_type")]
        public string ScheduleType { set; private get; }
    }
    /// <summary>
    /// Only _type is mapped. Under default serializer settings, Json.NET skips any other schedule
    /// keys.
    /// </summary>
    public class Schedule
    {
        [JsonProperty("_type")]
        public string Type { set; private get; }
    }
    public class SlotContentDetails
    {
        [JsonProperty("_type")]
        public string Type { set; private get; }
        [JsonProperty("content_asset_ids")]
        public List<string> ContentAssetIds { set; private get; }
        /// <summary>
        /// The JSON carries both _type and type. _type lands in Type and type lands in ContentType,
        /// so these two mappings must not be swapped.
        /// </summary>
        [JsonProperty("type")]
        public string ContentType { set; private get; }
    }
    /// <summary>
    /// Request body for a slot configuration search: a bool query whose must array holds term
    /// queries, plus a select string. Callers fill it through the setters and then serialize it.
    /// </summary>
    public class ContentSlotConfigurationSearchRequest
    {
        /// <summary>
        /// JsonProperty with no name uses the member name as the key, which is why these members
        /// are written as query, select, bool_query, must, term_query, fields and values. The
        /// attribute also lets Json.NET read the private getters when serializing.
        /// </summary>
        [JsonProperty]
        public Query query { set; private get; }
        [JsonProperty]
        public string select { set; private get; }

        public class Query
        {
            [JsonProperty]
            public BoolQuery bool_query { set; private get; }
        }
        public class BoolQuery
        {
            [JsonProperty]
            public TermQuery[] must { set; private get; }
        }
        public class TermQuery
        {
            [JsonProperty]
            public TermQueryDetails term_query { set; private get; }
        }
        public class TermQueryDetails
        {
            [JsonProperty]
            public string[] fields { set; private get; }
            /// <summary>
            /// Named explicitly because operator is a C# keyword. The JSON key stays lower case
            /// while the member is named Operator.
            /// </summary>
            [JsonProperty("operator")]
            public string Operator { set; private get; }
            /// <summary>
            /// Sent as given. Nothing here checks the lengths or contents of fields or values.
            /// </summary>
            [JsonProperty]
            public string[] values { set; private get; }
        }
    }

}
