// Stand-in for the storefront's catalog API: categories, products (with stock), product search
// with refinements and sorting, search suggestions, stores near a position or postal code and
// their stock, promotions, public product lists and the gift card balance call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json.Linq;
using Ralmevik.DTO.Salesforce;
using SfProduct = Ralmevik.DTO.Salesforce.Product;
using SfStore = Ralmevik.DTO.Salesforce.Store;

namespace Ralmevik.Backend
{
    public sealed class ShopCatalog
    {
        private readonly BackendState _state;
        private readonly ShopCustomers _customers;

        public ShopCatalog(BackendState state, ShopCustomers customers)
        {
            _state = state;
            _customers = customers;
        }

        // ---- categories ----

        public IResult Category(HttpContext context, string id)
        {
            _customers.CheckClient(context);
            var levels = Math.Clamp(Wire.QueryInt(context, "levels", 1), 0, 2);
            var ids = Ids(id);
            if (ids != null)
            {
                var found = ids.Select(i => FindCategory(i, false)).Where(c => c != null).Select(c => CategoryView(c, levels)).ToList();
                return Wire.Json(new CategoryResult { Count = found.Count, Data = found, Total = found.Count });
            }
            if (string.Equals(id, "root", StringComparison.OrdinalIgnoreCase))
            {
                return Wire.Json(new CategoriesResult
                {
                    Id = "root",
                    PageTitle = "Shop",
                    CShowInMenu = true,
                    Categories = levels == 0 ? null : _state.Seed.Categories.Where(c => c.Parent == "root").Select(c => CategoryView(c, levels - 1)).ToList()
                });
            }
            return Wire.Json(CategoryView(FindCategory(id, true), levels));
        }

        private SeedCategory FindCategory(string id, bool required)
        {
            var category = _state.Seed.Categories.FirstOrDefault(c => string.Equals(c.Id, id, StringComparison.OrdinalIgnoreCase));
            if (category == null && required)
            {
                throw new ShopFault(404, "CategoryNotFoundException", "No category with id '" + id + "'.");
            }
            return category;
        }

        private Category CategoryView(SeedCategory c, int levels)
        {
            var children = _state.Seed.Categories.Where(x => x.Parent == c.Id).ToList();
            // Category images here always point at a fixed host and are built from the category
            // id, whereas the live API returns the image URLs stored on the category itself.
            return new Category
            {
                Id = c.Id,
                Name = c.Name,
                ParentCategoryId = c.Parent,
                PageTitle = c.Name,
                Description = c.Name,
                CShowInMenu = true,
                ShowInMobileAppMenu = true,
                Image = "https://images.example/categories/" + c.Id + ".png",
                Thumbnail = "https://images.example/categories/" + c.Id + "-thumb.png",
                // The app shows the image host's i/shop/<link> picture.
                CAmplienceLink = c.Id,
                Categories = levels > 0 && children.Count > 0 ? children.Select(x => CategoryView(x, levels - 1)).ToList() : null
            };
        }

        // ---- products ----

        public IResult Product(HttpContext context, string id, string part = null)
        {
            _customers.CheckClient(context);
            var storeId = Wire.Query(context, "sid");
            lock (_state.Gate)
            {
                var ids = Ids(id);
                if (ids != null && part == null)
                {
                    if (ids.Count > 24)
                    {
                        throw new ShopFault(400, "MalformedParameterException", "At most 24 product ids can be asked for at once.");
                    }
                    var found = ids.Where(i => _state.Products.ContainsKey(i)).Select(i => _state.ProductView(_state.Products[i], storeId)).ToList();
                    return Wire.Json(new ProductResult { Count = found.Count, Data = found, Total = found.Count });
                }
                if (!_state.Products.TryGetValue(id, out var seeded))
                {
                    throw new ShopFault(404, "ProductNotFoundException", "No product with id '" + id + "'.");
                }
                var full = _state.ProductView(seeded, storeId);
                switch (part)
                {
                    case null:
                        return Wire.Json(full);
                    case "availability":
                        return Wire.Json(new SfProduct { Id = full.Id, Inventory = full.Inventory, Inventories = full.Inventories, Availability = full.Availability });
                    case "images":
                        return Wire.Json(new SfProduct { Id = full.Id, Name = full.Name, ImageGroups = full.ImageGroups });
                    case "prices":
                        return Wire.Json(new SfProduct { Id = full.Id, Currency = full.Currency, Price = full.Price, PriceMax = full.PriceMax, Prices = full.Prices });
                    case "promotions":
                        // Every promotion that is active now and has a percent-off value is listed
                        // for every product here, with the promotional price taken off the seeded
                        // base price, whereas the live API lists only the promotions that apply to
                        // the product asked for.
                        var now = DateTime.UtcNow;
                        return Wire.Json(new SfProduct
                        {
                            Id = full.Id,
                            Currency = full.Currency,
                            ProductPromotions = _state.Seed.Promotions.Where(p => p.Start <= now && p.End >= now && p.PercentOff.HasValue)
                                .Select(p => new ProductPromotion { PromotionId = p.Id, CalloutMsg = p.Callout, PromotionalPrice = Wire.Money(seeded.Price * (1 - p.PercentOff.Value / 100.0)) })
                                .ToList()
                        });
                    case "variations":
                        return Wire.Json(new SfProduct { Id = full.Id, Type = full.Type, Master = full.Master, Variants = full.Variants ?? new List<Variant>(), VariationAttributes = full.VariationAttributes ?? new List<VariationAttribute>(), VariationValues = full.VariationValues });
                    case "shipping_methods":
                        return Wire.Json(new ShippingMethodResult
                        {
                            DefaultShippingMethodId = "standard",
                            ApplicableShippingMethods = _state.Seed.ShippingMethods
                                .Where(m => !seeded.InStoreOnly || m.StorePickup)
                                .Select(m => new ShippingMethod { Id = m.Id, Name = m.Name, Description = m.Description, Price = m.Price, CStorePickupEnabled = m.StorePickup })
                                .ToList()
                        });
                    default:
                        throw new ShopFault(404, "ResourcePathNotFoundException", "No product resource '" + part + "'.");
                }
            }
        }

        /// <summary>product_search: words of q (if any) all match name, brand or description; refine_N narrows; sort orders; start/count page.</summary>
        public IResult Search(HttpContext context, string part = null)
        {
            _customers.CheckClient(context);
            var q = Wire.Query(context, "q");
            var start = Math.Max(0, Wire.QueryInt(context, "start", 0));
            var count = Math.Clamp(Wire.QueryInt(context, "count", 25), 1, 200);
            var sort = Wire.Query(context, "sort");
            var storeId = Wire.Query(context, "sid");
            var refinements = new Dictionary<string, string>();
            foreach (var key in context.Request.Query.Keys.Where(k => k.StartsWith("refine", StringComparison.OrdinalIgnoreCase)))
            {
                var value = context.Request.Query[key].ToString();
                var eq = value.IndexOf('=');
                if (eq <= 0)
                {
                    throw new ShopFault(400, "MalformedParameterException", "Refinement '" + value + "' is not attribute=value.");
                }
                refinements[value.Substring(0, eq)] = value.Substring(eq + 1);
            }

            lock (_state.Gate)
            {
                var words = (q ?? string.Empty).Split(' ', StringSplitOptions.RemoveEmptyEntries);
                IEnumerable<SeedProduct> hits = _state.Seed.Products.Where(p => words.All(w =>
                    (p.Name + " " + p.Brand + " " + p.Description + " " + p.Id).IndexOf(w, StringComparison.OrdinalIgnoreCase) >= 0));
                if (refinements.TryGetValue("cgid", out var cgid))
                {
                    FindCategory(cgid, true);
                    hits = hits.Where(p => _state.InCategory(p, cgid));
                }
                var matched = hits.ToList();
                Func<SeedProduct, bool> byBrand = p => true, byPrice = p => true;
                // The app's brand listing refines on the manufacturer attribute.
                if (refinements.TryGetValue("brand", out var brands) || refinements.TryGetValue("c_manufacturer", out brands))
                {
                    var wanted = brands.Split('|');
                    byBrand = p => wanted.Contains(p.Brand, StringComparer.OrdinalIgnoreCase);
                }
                if (refinements.TryGetValue("price", out var range))
                {
                    var (low, high) = PriceRange(range);
                    byPrice = p => p.Price >= low && p.Price < high;
                }
                hits = hits.Where(byBrand).Where(byPrice);
                if (refinements.TryGetValue("c_isInStoreOnly", out var inStore))
                {
                    hits = hits.Where(p => p.InStoreOnly == string.Equals(inStore, "true", StringComparison.OrdinalIgnoreCase));
                }

                // Best matches here rank products by how many query words their name contains,
                // with ties ordered by id, rather than by the live search service's own relevance
                // ranking.
                hits = sort switch
                {
                    "price-low-to-high" => hits.OrderBy(p => p.Price),
                    "price-high-to-low" => hits.OrderByDescending(p => p.Price),
                    "product-name-ascending" => hits.OrderBy(p => p.Name, StringComparer.OrdinalIgnoreCase),
                    "product-name-descending" => hits.OrderByDescending(p => p.Name, StringComparer.OrdinalIgnoreCase),
                    "brand" => hits.OrderBy(p => p.Brand, StringComparer.OrdinalIgnoreCase),
                    null or "" or "best-matches" => hits.OrderByDescending(p => words.Count(w => p.Name.IndexOf(w, StringComparison.OrdinalIgnoreCase) >= 0)).ThenBy(p => p.Id),
                    _ => throw new ShopFault(400, "MalformedParameterException", "Unknown sorting option '" + sort + "'.")
                };
                var all = hits.ToList();
                var page = all.Skip(start).Take(count).ToList();

                var result = new ProductSearchResult
                {
                    Query = q,
                    Start = start,
                    Count = page.Count,
                    Total = all.Count,
                    SelectedSortingOption = sort ?? "best-matches",
                    SelectedRefinements = refinements.Count == 0 ? null : refinements,
                    SortingOptions = new List<ProductSearchSortingOption>
                    {
                        new ProductSearchSortingOption { Id = "best-matches", Label = "Best Matches" },
                        new ProductSearchSortingOption { Id = "price-low-to-high", Label = "Price Low To High" },
                        new ProductSearchSortingOption { Id = "price-high-to-low", Label = "Price High to Low" },
                        new ProductSearchSortingOption { Id = "product-name-ascending", Label = "Product Name A - Z" },
                        new ProductSearchSortingOption { Id = "product-name-descending", Label = "Product Name Z - A" }
                    },
                    Hits = page.Select(p => Hit(p, part, storeId)).ToList(),
                    Refinements = Refinements(matched, byBrand, byPrice, refinements)
                };
                if (start + page.Count < all.Count)
                {
                    result.Next = "product_search?start=" + (start + count) + "&count=" + count;
                }
                if (start > 0)
                {
                    result.Previous = "product_search?start=" + Math.Max(0, start - count) + "&count=" + count;
                }
                if (all.Count == 0 && words.Length > 0)
                {
                    result.SearchPhraseSuggestions = Suggest(string.Join(" ", words), 5);
                }
                return Wire.Json(result);
            }
        }

        private ProductSearchHit Hit(SeedProduct p, string part, string storeId)
        {
            var hit = new ProductSearchHit
            {
                ProductId = p.Id,
                ProductName = p.Name,
                Brand = p.Brand,
                Link = "products/" + p.Id,
                HitType = "product",
                ProductType = new ProductType { Item = p.Variants.Count == 0, Master = p.Variants.Count > 0 }
            };
            if (part == null || part == "prices")
            {
                hit.Currency = _state.Settings.Currency;
                // PriceMax marks a range of variant prices.
                hit.Price = p.Price;
                hit.PriceMax = p.Variants.Count > 0 ? p.Variants.Max(v => v.Price) : 0;
                hit.Prices = new Dictionary<string, double?> { ["list-prices"] = p.Price };
            }
            if (part == null || part == "images")
            {
                hit.Image = BackendState.ImageOf(p);
            }
            if (part == null || part == "availability")
            {
                hit.Orderable = _state.AvailableOnline(p.Id) > 0 && !p.InStoreOnly;
            }
            if (part == "represented_products")
            {
                hit.RepresentedProduct = new ProductRef { Id = p.Id, Link = "products/" + p.Id };
                hit.RepresentedProducts = new List<ProductRef> { hit.RepresentedProduct };
            }
            var store = string.IsNullOrEmpty(storeId) ? null : _state.FindStore(storeId);
            if (store != null)
            {
                hit.StoreAvailability = _state.StoreAvailabilityOf(store, p);
            }
            return hit;
        }

        /// <summary>Each refinement's values count over the hits that the other chosen refinements leave.</summary>
        private List<ProductSearchRefinement> Refinements(List<SeedProduct> matched, Func<SeedProduct, bool> byBrand, Func<SeedProduct, bool> byPrice, Dictionary<string, string> selected)
        {
            var categoryId = selected.TryGetValue("cgid", out var cgid) ? cgid : "root";
            var children = _state.Seed.Categories.Where(c => string.Equals(c.Parent, categoryId, StringComparison.OrdinalIgnoreCase)).ToList();
            var categoryValues = children.Select(c =>
            {
                return new ProductSearchRefinementValue { Value = c.Id, Label = c.Name, HitCount = matched.Where(byBrand).Where(byPrice).Count(p => _state.InCategory(p, c.Id)) };
            }).Where(v => v.HitCount > 0).ToList();
            var brandValues = matched.Where(byPrice).GroupBy(p => p.Brand).OrderBy(g => g.Key)
                .Select(g => new ProductSearchRefinementValue { Value = g.Key, Label = g.Key, HitCount = g.Count() }).ToList();
            var bands = new[] { (0.0, 25.0), (25.0, 50.0), (50.0, 100.0), (100.0, 500.0), (500.0, 100000.0) };
            var priceValues = bands.Select(b => new ProductSearchRefinementValue
            {
                Value = "(" + b.Item1.ToString("F0", CultureInfo.InvariantCulture) + ".." + b.Item2.ToString("F0", CultureInfo.InvariantCulture) + ")",
                Label = b.Item2 >= 100000 ? "$" + b.Item1 + " and above" : "$" + b.Item1 + " - $" + b.Item2,
                HitCount = matched.Where(byBrand).Count(p => p.Price >= b.Item1 && p.Price < b.Item2)
            }).Where(v => v.HitCount > 0).ToList();
            return new List<ProductSearchRefinement>
            {
                new ProductSearchRefinement { AttributeId = "cgid", Label = "Category", Values = categoryValues },
                new ProductSearchRefinement { AttributeId = "c_manufacturer", Label = "Brand", Values = brandValues },
                new ProductSearchRefinement { AttributeId = "price", Label = "Price", Values = priceValues }
            };
        }

        private static (double, double) PriceRange(string value)
        {
            var inner = value.Trim('(', ')');
            var parts = inner.Split("..");
            if (parts.Length != 2
                || !double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var low)
                || !double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var high))
            {
                throw new ShopFault(400, "MalformedParameterException", "Price refinement '" + value + "' is not (low..high).");
            }
            return (low, high);
        }

        public IResult Suggestions(HttpContext context)
        {
            _customers.CheckClient(context);
            var q = Wire.Query(context, "q");
            if (string.IsNullOrWhiteSpace(q))
            {
                throw new ShopFault(400, "MissingParameterException", "A search suggestion needs q.");
            }
            var count = Math.Clamp(Wire.QueryInt(context, "count", 5), 1, 10);
            lock (_state.Gate)
            {
                var products = Suggest(q.Trim(), count);
                var categories = _state.Seed.Categories.Where(c => c.Name.IndexOf(q.Trim(), StringComparison.OrdinalIgnoreCase) >= 0).Take(count)
                    .Select(c => new SuggestedCategory { Id = c.Id, Name = c.Name, Link = "categories/" + c.Id, ParentCategoryName = FindCategory(c.Parent, false)?.Name }).ToList();
                var brands = _state.Seed.Products.Select(p => p.Brand).Distinct().Where(b => b.IndexOf(q.Trim(), StringComparison.OrdinalIgnoreCase) >= 0).Take(count).ToList();
                return Wire.Json(new SuggestionResult
                {
                    Query = q,
                    ProductSuggestions = products,
                    CategorySuggestions = new Suggestion { Categories = categories, SuggestedPhrases = categories.Select(c => new SuggestedPhrase { Phrase = c.Name, ExactMatch = false }).ToList() },
                    BrandSuggestions = new Suggestion { Brands = brands }
                });
            }
        }

        private Suggestion Suggest(string q, int count)
        {
            var words = q.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            var products = _state.Seed.Products
                .Where(p => words.All(w => (p.Name + " " + p.Brand).IndexOf(w, StringComparison.OrdinalIgnoreCase) >= 0))
                .Take(count).ToList();
            if (products.Count == 0)
            {
                // Fall back to any word, so a partly wrong phrase still suggests something.
                products = _state.Seed.Products.Where(p => words.Any(w => w.Length >= 3 && p.Name.IndexOf(w, StringComparison.OrdinalIgnoreCase) >= 0)).Take(count).ToList();
            }
            return new Suggestion
            {
                Products = products.Select(p => new SuggestedProduct { ProductId = p.Id, ProductName = p.Name, Price = p.Price, Currency = _state.Settings.Currency, Image = BackendState.ImageOf(p), Link = "products/" + p.Id }).ToList(),
                SuggestedPhrases = products.Select(p => new SuggestedPhrase { Phrase = p.Name, ExactMatch = string.Equals(p.Name, q, StringComparison.OrdinalIgnoreCase) }).ToList(),
                SuggestedTerms = words.Select(w => new SuggestedTerms
                {
                    OriginalTerm = w,
                    Terms = products.SelectMany(p => p.Name.Split(' ')).Where(t => t.StartsWith(w, StringComparison.OrdinalIgnoreCase)).Distinct(StringComparer.OrdinalIgnoreCase)
                        .Select(t => new SuggestedTerm { Value = t.ToLowerInvariant(), Completed = !string.Equals(t, w, StringComparison.OrdinalIgnoreCase), ExactMatch = string.Equals(t, w, StringComparison.OrdinalIgnoreCase) }).ToList()
                }).ToList()
            };
        }

        // ---- stores ----

        /// <summary>GET stores: by latitude/longitude or by country and postal code, nearest first within max_distance.</summary>
        public IResult Stores(HttpContext context)
        {
            _customers.CheckClient(context);
            var latitude = Wire.QueryDouble(context, "latitude");
            var longitude = Wire.QueryDouble(context, "longitude");
            var postalCode = Wire.Query(context, "postal_code");
            var countryCode = Wire.Query(context, "country_code");
            var unit = Wire.Query(context, "distance_unit") ?? "mi";
            var maxDistance = Wire.QueryDouble(context, "max_distance") ?? 100;
            var start = Math.Max(0, Wire.QueryInt(context, "start", 0));
            var count = Math.Clamp(Wire.QueryInt(context, "count", 25), 1, 200);
            var productId = Wire.Query(context, "pid");
            if (unit != "mi" && unit != "km")
            {
                throw new ShopFault(400, "MalformedDistanceUnitException", "distance_unit must be 'mi' or 'km'.");
            }
            if (latitude.HasValue != longitude.HasValue)
            {
                throw new ShopFault(400, "MissingCoordinatesException", "Both latitude and longitude are needed.");
            }
            if (!latitude.HasValue)
            {
                if (postalCode == null)
                {
                    throw new ShopFault(400, "MissingPostalCodeException", "A postal code or coordinates are needed.");
                }
                if (countryCode == null)
                {
                    throw new ShopFault(400, "MissingCountryCodeException", "A postal code search needs a country code.");
                }
                var place = _state.Seed.Places.FirstOrDefault(p => string.Equals(p.PostalCode, postalCode, StringComparison.OrdinalIgnoreCase) && string.Equals(p.Country, countryCode, StringComparison.OrdinalIgnoreCase));
                var store = _state.Seed.Stores.FirstOrDefault(s => s.PostalCode == postalCode && countryCode == "US");
                if (place != null)
                {
                    latitude = place.Latitude;
                    longitude = place.Longitude;
                }
                else if (store != null)
                {
                    latitude = store.Latitude;
                    longitude = store.Longitude;
                }
                else
                {
                    return Wire.Json(new StoreResult { Count = 0, Data = new List<SfStore>(), Start = start, Total = 0 });
                }
            }
            if (productId != null && !_state.Products.ContainsKey(productId))
            {
                throw new ShopFault(404, "ProductNotFoundException", "No product with id '" + productId + "'.");
            }
            lock (_state.Gate)
            {
                var near = _state.Seed.Stores
                    .Select(s => _state.StoreView(s, latitude, longitude, unit, productId))
                    .Where(s => s.Distance <= maxDistance)
                    .OrderBy(s => s.Distance)
                    .ToList();
                var page = near.Skip(start).Take(count).ToList();
                return Wire.Json(new StoreResult { Count = page.Count, Data = page, Start = start, Total = near.Count });
            }
        }

        public IResult Store(HttpContext context, string id)
        {
            _customers.CheckClient(context);
            var productId = Wire.Query(context, "pid");
            lock (_state.Gate)
            {
                var ids = Ids(id);
                if (ids != null)
                {
                    var found = ids.Select(i => _state.FindStore(i)).Where(s => s != null).Select(s => _state.StoreView(s, productId: productId)).ToList();
                    return Wire.Json(new StoreResult { Count = found.Count, Data = found, Total = found.Count });
                }
                var store = _state.FindStore(id) ?? throw new ShopFault(404, "StoreNotFoundException", "No store with id '" + id + "'.");
                if (productId != null && !_state.Products.ContainsKey(productId))
                {
                    throw new ShopFault(404, "ProductNotFoundException", "No product with id '" + productId + "'.");
                }
                return Wire.Json(_state.StoreView(store, productId: productId));
            }
        }

        // ---- promotions ----

        public IResult Promotions(HttpContext context)
        {
            _customers.CheckClient(context);
            var campaign = Wire.Query(context, "campaign_id");
            var startText = Wire.Query(context, "start_date");
            var endText = Wire.Query(context, "end_date");
            if (startText == null)
            {
                throw new ShopFault(400, "MissingStartDateException", "start_date is required.");
            }
            if (endText == null)
            {
                throw new ShopFault(400, "MissingEndDateException", "end_date is required.");
            }
            var from = ParseDate(startText);
            var until = ParseDate(endText);
            if (until < from)
            {
                throw new ShopFault(400, "EndDateBeforeStartException", "end_date is before start_date.");
            }
            var list = _state.Seed.Promotions
                .Where(p => campaign == null || string.Equals(p.CampaignId, campaign, StringComparison.OrdinalIgnoreCase))
                .Where(p => p.Start <= until && p.End >= from)
                .Select(PromotionView).ToList();
            return Wire.Json(new PromotionResult { Count = list.Count, Data = list, Total = list.Count });
        }

        public IResult Promotion(HttpContext context, string id)
        {
            _customers.CheckClient(context);
            var ids = Ids(id);
            if (ids != null)
            {
                var found = _state.Seed.Promotions.Where(p => ids.Contains(p.Id, StringComparer.OrdinalIgnoreCase)).Select(PromotionView).ToList();
                return Wire.Json(new PromotionResult { Count = found.Count, Data = found, Total = found.Count });
            }
            var promotion = _state.Seed.Promotions.FirstOrDefault(p => string.Equals(p.Id, id, StringComparison.OrdinalIgnoreCase))
                ?? throw new ShopFault(404, "PromotionNotFoundException", "No promotion with id '" + id + "'.");
            return Wire.Json(PromotionView(promotion));
        }

        private Promotion PromotionView(SeedPromotion p) => new Promotion
        {
            Id = p.Id,
            Name = p.Name,
            CalloutMsg = p.Callout,
            Details = p.Callout,
            Currency = _state.Settings.Currency,
            StartDate = p.Start,
            EndDate = p.End,
            Image = "https://images.example/promotions/" + p.Id + ".png",
            DiscountedProductsLink = "product_search?pmid=" + p.Id
        };

        private static DateTime ParseDate(string value)
        {
            if (!DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var date))
            {
                throw new ShopFault(400, "MalformedParameterException", "'" + value + "' is not a date.");
            }
            return date;
        }

        // ---- product lists ----

        public IResult ProductLists(HttpContext context)
        {
            _customers.CheckClient(context);
            var email = Wire.Query(context, "email");
            var first = Wire.Query(context, "firstname");
            var last = Wire.Query(context, "lastname");
            if (email == null && (first == null || last == null))
            {
                throw new ShopFault(400, "ProductListSearchTermException", "Search by email, or by first and last name.");
            }
            lock (_state.Gate)
            {
                var lists = _state.Customers.Values
                    .Where(c => !c.Guest)
                    .Where(c => email != null
                        ? string.Equals(c.Customer.Email, email, StringComparison.OrdinalIgnoreCase)
                        : string.Equals(c.Customer.FirstName, first, StringComparison.OrdinalIgnoreCase) && string.Equals(c.Customer.LastName, last, StringComparison.OrdinalIgnoreCase))
                    .SelectMany(c => c.ProductLists.Where(l => l.Public))
                    .Select(l => new PublicProductListLink { Name = l.Name, Description = l.Description, Type = l.Type, Link = "product_lists/" + l.Id, Title = l.Name })
                    .ToList();
                return Wire.Json(new PublicProductListResult { Count = lists.Count, Data = lists, Total = lists.Count });
            }
        }

        public IResult ProductList(HttpContext context, string id)
        {
            _customers.CheckClient(context);
            lock (_state.Gate)
            {
                var list = FindList(id);
                return Wire.Json(new PublicProductList
                {
                    Id = list.Id,
                    Name = list.Name,
                    Description = list.Description,
                    Type = list.Type,
                    Public = true,
                    CreationDate = list.CreationDate,
                    Registrant = list.Registrant,
                    ItemsLink = new ProductSimpleLink { Link = "product_lists/" + list.Id + "/items", Title = list.Name },
                    ProductListItems = Items(list, Expanded(context))
                });
            }
        }

        public IResult ProductListItems(HttpContext context, string id)
        {
            _customers.CheckClient(context);
            lock (_state.Gate)
            {
                var items = Items(FindList(id), Expanded(context));
                return Wire.Json(new PublicProductListItemResult { Count = items.Count, Data = items, Total = items.Count });
            }
        }

        public IResult ProductListItem(HttpContext context, string id, string itemId)
        {
            _customers.CheckClient(context);
            lock (_state.Gate)
            {
                var item = Items(FindList(id), Expanded(context)).FirstOrDefault(i => i.Id == itemId)
                    ?? throw new ShopFault(404, "ProductListItemNotFoundException", "No item '" + itemId + "' in list '" + id + "'.");
                return Wire.Json(item);
            }
        }

        private static bool Expanded(HttpContext context) => (Wire.Query(context, "expand") ?? string.Empty).Split(',').Contains("product");

        private PublicProductList FindList(string id)
            => _state.Customers.Values.SelectMany(c => c.ProductLists).FirstOrDefault(l => l.Id == id && l.Public)
               ?? throw new ShopFault(404, "ProductListNotFoundException", "No public product list '" + id + "'.");

        private List<PublicProductListItem> Items(PublicProductList list, bool expand)
            => list.ProductListItems.Select(i => new PublicProductListItem
            {
                Id = i.Id,
                Priority = i.Priority,
                Product = expand && _state.Products.TryGetValue(i.Product.Id, out var p) ? _state.ProductView(p) : new SfProduct { Id = i.Product.Id },
                ProductDetailsLink = new ProductSimpleLink { Link = "products/" + i.Product.Id, Title = _state.Products.TryGetValue(i.Product.Id, out var q) ? q.Name : i.Product.Id }
            }).ToList();

        // ---- gift certificate balance ----

        public async Task<IResult> GiftCertificate(HttpContext context)
        {
            _customers.CheckClient(context);
            var body = await Wire.ReadAsync<JObject>(context) ?? new JObject();
            var code = context.Request.Headers["gcid"].ToString();
            var pin = context.Request.Headers["gcpin"].ToString();
            var operation = context.Request.Headers["operation"].ToString();
            var bodies = _state.Settings.GiftCertificateBodies;
            var sentBody = body["gift_certificate_code"]?.ToString();
            if (bodies != null && bodies.Count > 0 && !bodies.Contains(sentBody))
            {
                throw new ShopFault(403, "ClientAccessForbiddenException", "The gift certificate request key is not known.");
            }
            if (operation != "getBalance")
            {
                throw new ShopFault(400, "MalformedParameterException", "Unknown gift certificate operation '" + operation + "'.");
            }
            lock (_state.Gate)
            {
                var card = _state.Seed.GiftCertificates.FirstOrDefault(g => g.Code == code);
                var response = new ClutchResponse { RequestRef = BackendState.NewId(12), Cards = new List<Card>() };
                // An unknown number is answered in the reply, as a wrong PIN is: the app's
                // balance client reads only the reply's body.
                if (card == null)
                {
                    response.Success = false;
                    response.ErrorMessage = "No gift card with number " + Payments.Mask(code) + ".";
                }
                else if (card.Pin != pin)
                {
                    response.Success = false;
                    response.ErrorMessage = "The card number and PIN do not match.";
                }
                else
                {
                    response.Success = true;
                    response.Cards.Add(new Card
                    {
                        CardNumber = card.Code,
                        CardSetId = "GIFT",
                        IsEnrolled = true,
                        Balances = new List<Balance> { new Balance { Amount = _state.GiftBalances[card.Code], Scale = 2, BalanceType = "Currency", BalanceCode = _state.Settings.Currency, IsHold = false } }
                    });
                }
                return Wire.Json(new ClutchGiftCertificate { V = "20.4", Type = "gift_certificate", Operation = operation, ClutchResponse = response });
            }
        }

        /// <summary>"(a,b,c)" path segments name several ids at once.</summary>
        private static List<string> Ids(string segment)
        {
            if (segment == null || !segment.StartsWith("(") || !segment.EndsWith(")"))
            {
                return null;
            }
            return segment.Substring(1, segment.Length - 2).Split(',', StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).ToList();
        }
    }
}
