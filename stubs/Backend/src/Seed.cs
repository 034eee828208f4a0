// Stand-in servers' starting data: the shape of seed.json (settings, catalog, stores, places,
// promotions, gift cards, a demo customer, reviews and the pool-profile option lists).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;

namespace Ralmevik.Backend
{
    public sealed class Seed
    {
        public SeedSettings Settings { get; set; } = new SeedSettings();
        public List<SeedCategory> Categories { get; set; } = new List<SeedCategory>();
        public List<SeedProduct> Products { get; set; } = new List<SeedProduct>();
        public List<SeedShippingMethod> ShippingMethods { get; set; } = new List<SeedShippingMethod>();
        public List<SeedStore> Stores { get; set; } = new List<SeedStore>();
        public List<SeedPlace> Places { get; set; } = new List<SeedPlace>();
        public List<SeedPromotion> Promotions { get; set; } = new List<SeedPromotion>();
        public List<SeedGiftCertificate> GiftCertificates { get; set; } = new List<SeedGiftCertificate>();
        public List<SeedCustomer> Customers { get; set; } = new List<SeedCustomer>();
        public List<SeedReview> Reviews { get; set; } = new List<SeedReview>();
        public SeedPoolOptions PoolOptions { get; set; } = new SeedPoolOptions();
        public List<SeedNotification> Notifications { get; set; } = new List<SeedNotification>();
        public List<SeedDeal> MemberDeals { get; set; } = new List<SeedDeal>();
        public List<SeedHomeCard> HomeCards { get; set; } = new List<SeedHomeCard>();
        public List<SeedContentAsset> ContentAssets { get; set; } = new List<SeedContentAsset>();
        public List<SeedSlot> Slots { get; set; } = new List<SeedSlot>();

        /// <summary>Reads the seed from a file, or from the copy built into the assembly.</summary>
        public static Seed Load(string path = null)
        {
            string text;
            if (!string.IsNullOrEmpty(path))
            {
                text = File.ReadAllText(path);
            }
            else
            {
                using var stream = typeof(Seed).Assembly.GetManifestResourceStream("seed.json")
                    ?? throw new InvalidOperationException("seed.json is not embedded in the backend assembly");
                using var reader = new StreamReader(stream);
                text = reader.ReadToEnd();
            }
            return JsonConvert.DeserializeObject<Seed>(text, Wire.Settings);
        }
    }

    public sealed class SeedSettings
    {
        public List<string> ShopClientIds { get; set; } = new List<string>();
        public List<SeedAccount> IntegrationAccounts { get; set; } = new List<SeedAccount>();
        public List<string> GiftCertificateBodies { get; set; } = new List<string>();
        public List<string> GoogleApiKeys { get; set; } = new List<string>();
        public List<string> YotpoAppKeys { get; set; } = new List<string>();
        public int TokenMinutes { get; set; } = 30;
        public string Currency { get; set; } = "USD";
        public double TaxRate { get; set; }
        public int CustomerBasketQuota { get; set; } = 1;
        public string MinimumSupportedVersion { get; set; }
        public string MinimumRecommendedVersion { get; set; }
        public string InventoryId { get; set; } = "inventory";
    }

    public sealed class SeedAccount
    {
        public string User { get; set; }
        public string Password { get; set; }
    }

    public sealed class SeedCategory
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Parent { get; set; }
        /// <summary>Products assigned to the category besides those whose own category it is.</summary>
        public List<string> Products { get; set; } = new List<string>();
    }

    public sealed class SeedProduct
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Brand { get; set; }
        public string Category { get; set; }
        public double Price { get; set; }
        public int Stock { get; set; }
        public bool InStoreOnly { get; set; }
        public string Chemical { get; set; }
        public string Description { get; set; }
        /// <summary>A master's variants (id, size, price, stock): each is sold as a product of its own.</summary>
        public List<SeedProduct> Variants { get; set; } = new List<SeedProduct>();
        public string Size { get; set; }
        /// <summary>The master of a variant, set at load.</summary>
        public string Master { get; set; }
    }

    public sealed class SeedShippingMethod
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public double Price { get; set; }
        public double? FreeOver { get; set; }
        public bool StorePickup { get; set; }
    }

    public sealed class SeedStore
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Address1 { get; set; }
        public string City { get; set; }
        public string StateCode { get; set; }
        public string PostalCode { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public string Phone { get; set; }
        public string Hours { get; set; }
        public Dictionary<string, int> Inventory { get; set; } = new Dictionary<string, int>();
    }

    public sealed class SeedPlace
    {
        public string PlaceId { get; set; }
        public string Description { get; set; }
        public List<string> Types { get; set; } = new List<string>();
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public string StreetNumber { get; set; }
        public string Route { get; set; }
        public string City { get; set; }
        public string StateCode { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
    }

    public sealed class SeedPromotion
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string CampaignId { get; set; }
        public string Callout { get; set; }
        public string CouponCode { get; set; }
        public double? PercentOff { get; set; }
        public double? AmountOff { get; set; }
        public double? Threshold { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
    }

    public sealed class SeedGiftCertificate
    {
        public string Code { get; set; }
        public string Pin { get; set; }
        public double Balance { get; set; }
    }

    public sealed class SeedCustomer
    {
        public string Email { get; set; }
        public string Password { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Phone { get; set; }
        public List<Ralmevik.DTO.Salesforce.CustomerAddress> Addresses { get; set; } = new List<Ralmevik.DTO.Salesforce.CustomerAddress>();
        public List<SeedProductList> ProductLists { get; set; } = new List<SeedProductList>();
        public int Points { get; set; }
        public List<SeedSubscription> Subscriptions { get; set; } = new List<SeedSubscription>();
    }

    /// <summary>A smart-order-refill subscription of a seeded customer: one product every few weeks or months.</summary>
    public sealed class SeedSubscription
    {
        public string ProductId { get; set; }
        public int Quantity { get; set; } = 1;
        public int Interval { get; set; } = 1;
        public string IntervalUnit { get; set; } = "month";
    }

    public sealed class SeedProductList
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public bool Public { get; set; }
        public List<string> Items { get; set; } = new List<string>();
    }

    public sealed class SeedReview
    {
        public int Id { get; set; }
        public string ProductId { get; set; }
        public int Score { get; set; }
        public string Title { get; set; }
        public string Content { get; set; }
        public string User { get; set; }
        public DateTime Date { get; set; }
        public bool Verified { get; set; }
    }

    public sealed class SeedPoolOptions
    {
        public List<List<string>> Surfaces { get; set; } = new List<List<string>>();
        public List<List<string>> Sanitizers { get; set; } = new List<List<string>>();
        public List<List<string>> ChlorinatorBrands { get; set; } = new List<List<string>>();
        public List<List<string>> CleanerBrands { get; set; } = new List<List<string>>();
        public List<List<string>> CoverBrands { get; set; } = new List<List<string>>();
        public List<List<string>> FilterBrands { get; set; } = new List<List<string>>();
        public List<List<string>> HeaterBrands { get; set; } = new List<List<string>>();
        public List<List<string>> LightBrands { get; set; } = new List<List<string>>();
        public List<List<string>> PumpBrands { get; set; } = new List<List<string>>();
    }

    public sealed class SeedNotification
    {
        public string Id { get; set; }
        public string TagName { get; set; }
        public bool Enabled { get; set; }
    }

    public sealed class SeedDeal
    {
        public string OfferId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Image { get; set; }
        public int Days { get; set; }
        /// <summary>Percent off the basket's items in this category (and its subcategories).</summary>
        public double PercentOff { get; set; }
        public string Category { get; set; }
    }

    public sealed class SeedHomeCard
    {
        public string CardType { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string CtaText { get; set; }
        public string ActionType { get; set; }
        public string ActionValue { get; set; }
    }

    public sealed class SeedContentAsset
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Body { get; set; }
    }

    public sealed class SeedSlot
    {
        public string SlotId { get; set; }
        public string Context { get; set; }
        public List<SeedSlotConfiguration> Configurations { get; set; } = new List<SeedSlotConfiguration>();
    }

    public sealed class SeedSlotConfiguration
    {
        public string ConfigurationId { get; set; }
        public string ContextId { get; set; }
        public List<string> ContentAssetIds { get; set; } = new List<string>();
        public bool Default { get; set; }
    }
}
