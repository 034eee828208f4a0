/*
 * Holds a catalog product as read from JSON: names, descriptions, prices, images, inventory,
 * variation data, links and custom c_ attributes. Properties with JsonProperty map to fixed c_
 * keys, and all others take whatever names the serializer's naming settings produce. Two
 * JsonIgnore aliases expose Id and Brand under other names without adding keys to the JSON.
 * Product nests itself through SetProducts and is carried by ProductResult and
 * PublicProductListItem.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Ralmevik.DTO.Salesforce
{
    public class Product
    {
        public string Brand { get; set; }

        public List<BundledProduct> BundledProducts { get; set; }

        /// <summary>
        /// The delivery intervals a subscription of this product may repeat at.
        /// </summary>
        [JsonProperty("c_availableFrequencies")]
        public List<FrequencyInterval> AvailableFrequencies { get; set; }

        /// <summary>
        /// Unlike the attributed custom fields further down, these C-prefixed properties carry no
        /// JsonProperty, so their JSON keys come from the naming settings and not from fixed c_
        /// names.
        /// </summary>
        public bool CAvailableForInStorePickup { get; set; }

        public string CBatteryLife { get; set; }

        public string CBatteryType { get; set; }

        public string CColor { get; set; }

        public string CConsoleWarranty { get; set; }

        public string CCustomCSSFile { get; set; }

        public string CDigitalCameraPixels { get; set; }

        public string CDigitalCameraType { get; set; }

        public string CDigitalCameraWarranty { get; set; }

        public string CDimDepth { get; set; }

        public string CDimHeight { get; set; }

        public string CDimWeight { get; set; }

        public string CDimWidth { get; set; }
        public string CDisplaySize { get; set; }

        public string CGameRating { get; set; }

        public string CGameSystemType { get; set; }

        public string CGpsWarranty { get; set; }

        public string CImageAspectRatio { get; set; }

        public bool CIsNew { get; set; }

        public bool CIsNewtest { get; set; }

        public bool CIsSale { get; set; }

        public string CLength { get; set; }

        public string CLensAperture { get; set; }

        public string CMemorySize { get; set; }

        /// <summary>
        /// The music storage capacity in hours:minutes:seconds.
        /// </summary>
        public string CMusicStorage { get; set; }

        public string COpticalZoom { get; set; }

        public string CResolution { get; set; }

        public string CSize { get; set; }

        public string CStyleNumber { get; set; }
        public string CTabDescription { get; set; }
        public string CTabDetails { get; set; }
        public string CTest { get; set; }
        public string CTopType { get; set; }
        public string CTvSignalFormat { get; set; }
        public string CTvSize { get; set; }
        public string CTvWarranty { get; set; }
        public string CVideoStorage { get; set; }
        public string CWaist { get; set; }
        public string CWidth { get; set; }
        public string Currency { get; set; }
        public string Ean { get; set; }

        public int FetchDate { get; set; }

        public string Id { get; set; }

        /// <summary>The id and brand under the names the store transaction screens read.</summary>
        [JsonIgnore]
        public string ProductSKU { get => Id; set => Id = value; }

        [JsonIgnore]
        public string cms_brand__c => Brand;
        public List<ImageGroup> ImageGroups { get; set; }

        /// <summary>
        /// Inventories holds a list, while Inventory holds a single record. ProductItem.FromProduct
        /// reads Inventory.Id, so that conversion needs Inventory to be present.
        /// </summary>
        public List<Inventory> Inventories { get; set; }

        public Inventory Inventory { get; set; }

        public string LongDescription { get; set; }

        public string ManufacturerName { get; set; }

        public string ManufacturerSku { get; set; }

        /// <summary>
        /// The product members. Not supported for product type master.
        /// </summary>
        public Master Master { get; set; }

        /// <summary>
        /// These quantities are doubles, so fractional minimum and step values come through as
        /// sent.
        /// </summary>
        public double MinOrderQuantity { get; set; }

        public string Name { get; set; }

        public List<Option> Options { get; set; }

        public string PageDescription { get; set; }

        public string PageKeywords { get; set; }

        public string PageTitle { get; set; }

        public double Price { get; set; }

        public double PriceMax { get; set; }

        /// <summary>
        /// Maps each key sent in the JSON to a price, alongside the single Price and PriceMax
        /// values.
        /// </summary>
        public Dictionary<string, double> Prices { get; set; }

        public string PrimaryCategoryId { get; set; }

        public List<ProductLink> ProductLinks { get; set; }

        public List<ProductPromotion> ProductPromotions { get; set; }

        public List<Recommendation> Recommendations { get; set; }

        /// <summary>
        /// Each set member is a full Product, which may carry its own nested lists.
        /// </summary>
        public List<Product> SetProducts { get; set; }

        public string ShortDescription { get; set; }

        public double StepQuantity { get; set; }

        /// <summary>
        /// Type of the product.
        /// </summary>
        public ProductType Type { get; set; }

        public string Unit { get; set; }

        public string Upc { get; set; }

        public List<Variant> Variants { get; set; }

        public List<VariationAttribute> VariationAttributes { get; set; }

        public List<VariationGroup> VariationGroups { get; set; }

        public Dictionary<string, string> VariationValues { get; set; }

        /// <summary>
        /// The custom fields from here on bind to fixed c_ JSON names. A missing key leaves a list
        /// null and a bool false.
        /// </summary>
        [JsonProperty("c_productSpecifications")]
        public List<string> CProductSpecifications { get; set; }

        /// <summary>
        /// CHighlights has no attribute, so unlike its neighbours its key follows the naming
        /// settings.
        /// </summary>
        public List<string> CHighlights { get; set; }
        [JsonProperty("c_supplementaryText")]
        public string CSupplementaryText { get; set; }

        [JsonProperty("c_isInStoreOnly")]
        public bool CIsInStoreOnly { get; set; }

        /// <summary>
        /// The state and ZIP code lists come from the c_shippingRestrictions_ keys, and null means
        /// the JSON had no such key.
        /// </summary>
        [JsonProperty("c_shippingRestrictions_stateCodes")]
        public List<string> RestrictedStates { get; set; }

        [JsonProperty("c_shippingRestrictions_zipCodes")]
        public List<string> RestrictedZipCodes { get; set; }

        [JsonProperty("c_mobile_restricted")]
        public bool MobileRestricted { get; set; }

        [JsonProperty("c_ship_to_address_delivery_message")]
        public string ShipToAddressDeliveryMessage { get; set; }

        /// <summary>
        /// Nests a ProductAvailability holding a pickup date as text and a ProductStore.
        /// </summary>
        [JsonProperty("c_availability")]
        public ProductAvailability Availability { get; set; }
        [JsonProperty("c_isBopisOnly")]
        public bool CIsBopisOnly { get; set; }

    }
}
