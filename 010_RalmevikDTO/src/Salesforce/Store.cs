/*
 * Salesforce store record with address, coordinates and pickup availability.
 * StoreAvailability.IsAvailable hands off to the extended record in Raw, which counts an item
 * available when its own stock or a flagged substitute has quantity above zero; a missing Raw
 * gives false.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralmevik.DTO.Salesforce
{
    public class Store : BaseStore
    {
        /// <summary>
        /// Street parts are joined by a space, so a null Address2 leaves a trailing space;
        /// JsonIgnore keeps both computed strings out of JSON.
        /// </summary>
        [JsonIgnore]
        public string GetFullStreet => $"{Address1} {Address2}";
        [JsonIgnore]
        public string GetCityStateZip => $"{City} {StateCode} {PostalCode}";
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public List<string> CTestAttribute { get; set; }
        public string CCountryCodeValue { get; set; }
        public string CInventoryListId { get; set; }
        public string City { get; set; }
        /// <summary>
        /// Distance is a bare number; DistanceUnit says what it is measured in.
        /// </summary>
        public double Distance { get; set; }
        public string DistanceUnit { get; set; }
        public string Email { get; set; }
        public string Fax { get; set; }
        public string Image { get; set; }
        public string InventoryId { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public string Phone { get; set; }
        public bool PosEnabled { get; set; }
        public string StoreEvents { get; set; }
        public string StoreHours { get; set; }
        public bool StoreLocatorEnabled { get; set; }

        /// <summary>
        /// BOPIS
        /// </summary>
        [JsonProperty("c_availability")]
        public StoreAvailability Availability { get; set; }

        /// <summary>
        /// BOPIS
        /// </summary>
        [JsonProperty("c_enableBopis")]
        public bool EnableBopis { get; set; }

    }
    /// <summary>
    /// Pickup availability; AvailableInStore is stored separately and IsAvailable does not consult
    /// it.
    /// </summary>
    public class StoreAvailability
    {
        public bool AvailableInStore { get; set; }
        public string PickupDate { get; set; }
        public LocationAvailability LocationAvailability { get; set; }
        public StoreAvailabilityExtended Raw { get; set; }
        /// <summary>
        /// A null Raw makes the call yield null, and ?? turns that into false.
        /// </summary>
        public bool IsAvailable() => Raw?.IsAvailable() ?? false;
    }

    /// <summary>
    /// Availability per store
    /// </summary>
    public class StoreAvailabilityExtended
    {
        public string ItemId { get; set; }
        public string LocationId { get; set; }
        public string Status { get; set; }
        public double Quantity { get; set; }
        public DateTime NextAvailabilityDate { get; set; }
        public DateTime TransactionDateTime { get; set; }
        public string ViewName { get; set; }
        public string ViewId { get; set; }
        public double TotalIncludingSubstituteItems { get; set; }
        public bool SubstituteItemsAvailable { get; set; }
        public SubstitutionDetails SubstitutionDetails { get; set; }
        public bool IsInfiniteAvailability { get; set; }

        /// <summary>
        /// Own stock decides first: a Quantity of 0.5 already counts as available.
        /// </summary>
        public bool IsAvailable()
        {
            if (Quantity > 0)
            {
                return true;
            }

            // Substitutes count only when the flag is set and at least one has positive quantity;
            // the == true turns a null chain into false. Example: Quantity 0, flag true,
            // substitutes with 0 and 2 gives true. TotalQuantityOfSubstituteItems and
            // IsInfiniteAvailability are not checked.
            if (SubstituteItemsAvailable && SubstitutionDetails?.SubstituteItems?.Any(x => x.Quantity > 0) == true)
            {
                return true;
            }

            return false;
        }
    }

    public class SubstitutionDetails
    {
        /// <summary>
        /// JSON key given explicitly, matching the property name.
        /// </summary>
        [JsonProperty("SubstituteItems")]
        public List<SubstituteItem> SubstituteItems { get; set; }

        public int TotalQuantityOfSubstituteItems { get; set; }
    }

    public class SubstituteItem
    {
        public string ItemId { get; set; }
        /// <summary>
        /// Substitute quantity is an int, unlike the double Quantity of the store record.
        /// </summary>
        public int Quantity { get; set; }
        public string SubstitutionType { get; set; }
    }
}
