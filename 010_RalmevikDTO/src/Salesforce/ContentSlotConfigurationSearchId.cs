namespace Ralmevik.DTO.Salesforce
{
    /// <summary>
    /// Result page of a slot configuration search; Start, Count and Total allow paging, so Count
    /// can be lower than Total when more pages remain.
    /// </summary>
    public class ContentSlotConfigurationSearchResult
    {
        /// <summary>
        /// The leading underscore keeps the property name equal to the JSON field name, so no
        /// JsonProperty attribute is needed for it to bind.
        /// </summary>
        public string _v { get; set; }
        public string _type { get; set; }

        /// <summary>
        /// The number of Hits in this result
        /// </summary>
        public int Count { get; set; }

        /// <summary>
        /// List of Hits containing the individual searched Slot Configurations
        /// </summary>
        public System.Collections.Generic.List<SlotConfiguration> Hits { get; set; }
        /// <summary>
        /// Echoes the query that produced this page, so a follow-up request can reuse it.
        /// </summary>
        public Query Query { get; set; }
        public string Select { get; set; }
        /// <summary>
        /// Zero-based offset of the first hit in this page within the full result set.
        /// </summary>
        public int Start { get; set; }

        /// <summary>
        /// Total results available for the search.
        /// </summary>
        public int Total { get; set; }
    }
    /// <summary>
    /// One configuration of a slot; properties without JsonProperty bind by name, and Newtonsoft
    /// matches those names without regard to case.
    /// </summary>
    public class SlotConfiguration
    {
        public string _type { get; set; }
        public string _resource_state { get; set; }

        /// <summary>
        /// Holds all the information regarding the assignment (which, according to schedule, is displayed on the storefront)
        /// </summary>
        public SlotConfigurationAssignmentInformation AssignmentInformation { get; set; }

        /// <summary>
        /// The id of the slot configuration. Each id should be unique inside a template.
        /// </summary>
        public string ConfigurationId { get; set; }

        /// <summary>
        /// The context of the assignment. Given whether the assignment is affecting all active sites or just the current active site.
        /// </summary>
        public string Context { get; set; }

        /// <summary>
        /// The active site ID if the context is site. Empty otherwise.
        /// </summary>
        public string ContextId { get; set; }

        /// <summary>
        /// The date of creation.
        /// </summary>
        public System.DateTime CreationDate { get; set; }

        /// <summary>
        /// Is it tagged as the default configuration to display if no assignments apply?
        /// </summary>
        public bool Default { get; set; }
        /// <summary>
        /// Read separately from AssignmentInformation.Enabled; the two flags are kept as distinct
        /// values.
        /// </summary>
        public bool Enabled { get; set; }
        public System.DateTime LastModified { get; set; }
        public string Link { get; set; }
        /// <summary>
        /// Holds the content asset ids that are rendered in the slot.
        /// </summary>
        public SlotContent SlotContent { get; set; }

        /// <summary>
        /// The code of the slot that should be rendered using this configuration.
        /// </summary>
        public string SlotId { get; set; }
        public string Template { get; set; }
        public string Uuid { get; set; }
    }
    public class SlotConfigurationAssignmentInformation
    {
        public string _type { get; set; }

        /// <summary>
        /// Flag telling if the assignment is active or not. According to provided schedule type.
        /// </summary>
        public bool Active { get; set; }
        public bool Enabled { get; set; }
        /// <summary>
        /// Read together with Active, because whether the assignment is active depends on this
        /// schedule type.
        /// </summary>
        public string ScheduleType { get; set; }
    }
    public class SlotContent
    {
        public string _type { get; set; }
        /// <summary>
        /// Ids of the content assets, kept in the order the platform returns them.
        /// </summary>
        public System.Collections.Generic.List<string> ContentAssetIds { get; set; }
        public string Type { get; set; }
    }
}
