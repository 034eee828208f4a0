// Stand-in for the outside services the app calls: Google Maps geocoding and places (over the
// places in seed.json), Yotpo reviews and bottom line (over the seeded reviews), and PayPal's
// token, checkout order, buyer approval and capture.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json.Linq;
using Ralmevik.DTO.Google;
using Ralmevik.DTO.Yotpo;

namespace Ralmevik.Backend
{
    public sealed class GoogleMaps
    {
        private readonly BackendState _state;

        public GoogleMaps(BackendState state)
        {
            _state = state;
        }

        private string Denied(HttpContext context)
        {
            var key = Wire.Query(context, "key");
            var keys = _state.Settings.GoogleApiKeys;
            if (key == null)
            {
                return "You must use an API key to authenticate each request to Google Maps Platform APIs.";
            }
            // When no Google keys are configured, any key is accepted and only a missing key is
            // refused. Google itself rejects every key it does not recognise.
            return keys != null && keys.Count > 0 && !keys.Contains(key) ? "The provided API key is invalid." : null;
        }

        private static IResult Answer(object body, string status, string error = null)
        {
            var json = JObject.FromObject(body, Newtonsoft.Json.JsonSerializer.Create(Wire.Settings));
            json["status"] = status;
            if (error != null)
            {
                json["error_message"] = error;
            }
            return new WireResult(200, json.ToString(Newtonsoft.Json.Formatting.None), "application/json; charset=UTF-8", null);
        }

        public IResult Geocode(HttpContext context)
        {
            var denied = Denied(context);
            if (denied != null)
            {
                return Answer(new PlaceGeocodeResult { Results = new List<GoogleResult>() }, "REQUEST_DENIED", denied);
            }
            var placeId = Wire.Query(context, "place_id");
            var address = Wire.Query(context, "address");
            var latlng = Wire.Query(context, "latlng");
            IEnumerable<SeedPlace> found;
            if (placeId != null)
            {
                found = _state.Seed.Places.Where(p => p.PlaceId == placeId);
            }
            else if (address != null)
            {
                // Address geocoding here keeps only the seeded places whose description contains
                // every word of the address, ignoring case, with no fuzzy matching. An address
                // that is not in the seed gives ZERO_RESULTS even where Google would find it.
                found = _state.Seed.Places.Where(p => Matches(p, address));
            }
            else if (latlng != null)
            {
                var parts = latlng.Split(',');
                if (parts.Length != 2 || !double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var lat) || !double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var lng))
                {
                    return Answer(new PlaceGeocodeResult { Results = new List<GoogleResult>() }, "INVALID_REQUEST", "Invalid request. Invalid 'latlng' parameter.");
                }
                // Reverse geocoding returns only the one nearest seeded place, however far away it
                // is. Google returns several results for a coordinate, from the most specific
                // address up to the country.
                found = _state.Seed.Places.OrderBy(p => Geo.Distance(lat, lng, p.Latitude, p.Longitude, "km")).Take(1);
            }
            else
            {
                return Answer(new PlaceGeocodeResult { Results = new List<GoogleResult>() }, "INVALID_REQUEST", "Invalid request. Missing the 'address', 'place_id' or 'latlng' parameter.");
            }
            var results = found.Select(Result).ToList();
            return Answer(new PlaceGeocodeResult { Results = results }, results.Count == 0 ? "ZERO_RESULTS" : "OK");
        }

        public IResult Autocomplete(HttpContext context)
        {
            var denied = Denied(context);
            if (denied != null)
            {
                return Answer(new PlacePredictionsResult { Predictions = new List<Prediction>() }, "REQUEST_DENIED", denied);
            }
            var input = Wire.Query(context, "input");
            if (input == null)
            {
                return Answer(new PlacePredictionsResult { Predictions = new List<Prediction>() }, "INVALID_REQUEST", "Invalid request. Missing the 'input' parameter.");
            }
            var types = (Wire.Query(context, "types") ?? string.Empty).Split(new[] { ',', '|' }, StringSplitOptions.RemoveEmptyEntries);
            var countries = (Wire.Query(context, "components") ?? string.Empty).Split('|')
                .Where(c => c.StartsWith("country:", StringComparison.OrdinalIgnoreCase)).Select(c => c.Substring(8)).ToList();
            var predictions = _state.Seed.Places
                .Where(p => Matches(p, input))
                .Where(p => countries.Count == 0 || countries.Contains(p.Country, StringComparer.OrdinalIgnoreCase))
                .Where(p => types.Length == 0 || types.Any(t => TypeMatches(p, t)))
                .Take(5)
                .Select(p => new Prediction { Description = p.Description, PlaceId = p.PlaceId })
                .ToList();
            return Answer(new PlacePredictionsResult { Predictions = predictions }, predictions.Count == 0 ? "ZERO_RESULTS" : "OK");
        }

        public IResult Details(HttpContext context)
        {
            var denied = Denied(context);
            if (denied != null)
            {
                return Answer(new PlaceDetailsResult(), "REQUEST_DENIED", denied);
            }
            var placeId = Wire.Query(context, "place_id");
            if (placeId == null)
            {
                return Answer(new PlaceDetailsResult(), "INVALID_REQUEST", "Invalid request. Missing the 'place_id' parameter.");
            }
            var place = _state.Seed.Places.FirstOrDefault(p => p.PlaceId == placeId);
            return place == null ? Answer(new PlaceDetailsResult(), "NOT_FOUND") : Answer(new PlaceDetailsResult { Result = Result(place) }, "OK");
        }

        private static bool Matches(SeedPlace p, string input)
        {
            var words = input.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
            return words.Length > 0 && words.All(w => p.Description.IndexOf(w, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        private static bool TypeMatches(SeedPlace p, string type) => type switch
        {
            "(regions)" => p.Types.Any(t => t == "locality" || t == "postal_code" || t == "administrative_area_level_1"),
            "(cities)" => p.Types.Contains("locality"),
            "geocode" => true,
            "address" => p.Types.Contains("street_address"),
            _ => p.Types.Contains(type)
        };

        private static GoogleResult Result(SeedPlace p)
        {
            var components = new List<AddressComponent>();
            void Add(string value, string shortValue, params string[] types)
            {
                if (!string.IsNullOrEmpty(value))
                {
                    components.Add(new AddressComponent { LongName = value, ShortName = shortValue ?? value, Types = types.ToList() });
                }
            }
            Add(p.StreetNumber, null, "street_number");
            Add(p.Route, null, "route");
            Add(p.City, null, "locality", "political");
            // The state's long name is just its code here. Google gives the full state name as
            // long_name and the code as short_name.
            Add(p.StateCode, p.StateCode, "administrative_area_level_1", "political");
            // Only US and CA get a country name. Any other country's long_name stays its
            // two-letter code, unlike Google, which names every country.
            Add(p.Country == "US" ? "United States" : p.Country == "CA" ? "Canada" : p.Country, p.Country, "country", "political");
            Add(p.PostalCode, null, "postal_code");
            return new GoogleResult
            {
                PlaceId = p.PlaceId,
                FormattedAddress = p.Description,
                Geometry = new Geometry { Location = new GoogleCoordinates { Latitude = p.Latitude, Longitude = p.Longitude } },
                AddressComponents = components
            };
        }
    }

    public sealed class YotpoReviews
    {
        private readonly BackendState _state;

        public YotpoReviews(BackendState state)
        {
            _state = state;
        }

        private void CheckKey(string appKey)
        {
            var keys = _state.Settings.YotpoAppKeys;
            // As with the Google keys, an empty or absent Yotpo key list lets any app key through,
            // where Yotpo rejects unknown app keys.
            if (keys != null && keys.Count > 0 && !keys.Contains(appKey))
            {
                throw new ApiError(403, new JObject { ["status"] = new JObject { ["code"] = 403, ["message"] = "Invalid app key" } });
            }
        }

        public IResult Handle(HttpContext context, string appKey, string productId, string what)
        {
            CheckKey(appKey);
            switch (what)
            {
                case "reviews":
                case "reviews.json":
                    return Reviews(context, productId);
                case "bottomline":
                case "bottomline.json":
                    return Wire.Json(new BottomLineResponse { Response = new BottomLineResult { Bottomline = Bottomline(ReviewsOf(productId)) } });
                default:
                    throw new ApiError(404, new JObject { ["status"] = new JObject { ["code"] = 404, ["message"] = "Not found" } });
            }
        }

        private IResult Reviews(HttpContext context, string productId)
        {
            var page = Math.Max(1, Wire.QueryInt(context, "page", 1));
            var perPage = Math.Clamp(Wire.QueryInt(context, "per_page", 10), 1, 150);
            var star = Wire.QueryInt(context, "star", 0);
            var sort = Wire.Query(context, "sort") ?? "date";
            var descending = !string.Equals(Wire.Query(context, "direction"), "asc", StringComparison.OrdinalIgnoreCase);
            var all = ReviewsOf(productId);
            IEnumerable<SeedReview> filtered = star is >= 1 and <= 5 ? all.Where(r => r.Score == star) : all;
            // Sorting by votes uses a constant key here, so those sorts leave the seeded order
            // unchanged. Yotpo orders the reviews by their votes.
            Func<SeedReview, object> key = sort switch
            {
                "rating" => r => r.Score,
                "votes_up" or "votes_down" => r => 0,
                "reviewer_type" => r => r.Verified,
                _ => r => r.Date
            };
            filtered = descending ? filtered.OrderByDescending(key) : filtered.OrderBy(key);
            var list = filtered.ToList();
            var name = _state.Products.TryGetValue(productId, out var p) ? p.Name : productId;
            return Wire.Json(new ReviewResponse
            {
                Response = new ProductReviews
                {
                    Pagination = new Pagination { Page = page, PerPage = perPage, Total = list.Count },
                    Bottomline = Bottomline(all),
                    Products = new[] { new Ralmevik.DTO.Yotpo.Product { Id = int.TryParse(productId, out var pid) ? pid : 0, Name = name } },
                    Reviews = list.Skip((page - 1) * perPage).Take(perPage).Select(r => new Review
                    {
                        Id = r.Id,
                        Score = r.Score,
                        Title = r.Title,
                        Content = r.Content,
                        CreatedAt = new DateTimeOffset(DateTime.SpecifyKind(r.Date, DateTimeKind.Utc)),
                        VerifiedBuyer = r.Verified,
                        ProductId = int.TryParse(r.ProductId, out var rp) ? rp : 0,
                        User = new ReviewUser { DisplayName = r.User, UserType = r.Verified ? "verified_buyer" : "User" }
                    }).ToList()
                }
            });
        }

        private List<SeedReview> ReviewsOf(string productId) => _state.Seed.Reviews.Where(r => r.ProductId == productId).ToList();

        private static Bottomline Bottomline(List<SeedReview> reviews) => new Bottomline
        {
            TotalReview = reviews.Count,
            AverageScore = reviews.Count == 0 ? 0 : Math.Round(reviews.Average(r => r.Score), 1),
            StarDistribution = Enumerable.Range(1, 5).ToDictionary(s => s.ToString(CultureInfo.InvariantCulture), s => reviews.Count(r => r.Score == s))
        };
    }

    public sealed class PayPal
    {
        private readonly BackendState _state;

        public PayPal(BackendState state)
        {
            _state = state;
        }

        public async Task<IResult> Token(HttpContext context)
        {
            var header = context.Request.Headers["Authorization"].ToString();
            string id = null, secret = null;
            if (header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
            {
                try
                {
                    var pair = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim()));
                    var colon = pair.IndexOf(':');
                    if (colon > 0)
                    {
                        id = pair.Substring(0, colon);
                        secret = pair.Substring(colon + 1);
                    }
                }
                catch (FormatException)
                {
                }
            }
            // Any non-empty client id and secret get a token here, where PayPal refuses
            // credentials that do not belong to an app.
            if (string.IsNullOrEmpty(id) || string.IsNullOrEmpty(secret))
            {
                throw new ApiError(401, new JObject { ["error"] = "invalid_client", ["error_description"] = "Client Authentication failed" });
            }
            var form = await Wire.ReadBodyAsync(context);
            if (!form.Split('&').Contains("grant_type=client_credentials"))
            {
                throw new ApiError(400, new JObject { ["error"] = "unsupported_grant_type", ["error_description"] = "Grant Type is NULL or not supported" });
            }
            var token = "A21AA" + BackendState.NewId(40);
            lock (_state.Gate)
            {
                // Tokens are stored with no expiry, so each one stays valid for the whole run
                // despite the expires_in it reports. PayPal's tokens stop working after that time.
                _state.PayPalTokens.Add(token);
            }
            return Raw(200, new JObject
            {
                ["scope"] = "https://uri.paypal.com/services/payments/payment",
                ["access_token"] = token,
                ["token_type"] = "Bearer",
                ["app_id"] = "APP-" + id.GetHashCode().ToString("X8", CultureInfo.InvariantCulture),
                ["expires_in"] = 32400,
                ["nonce"] = DateTime.UtcNow.ToString("s", CultureInfo.InvariantCulture) + "Z" + BackendState.NewId(12)
            });
        }

        private void CheckBearer(HttpContext context)
        {
            var header = context.Request.Headers["Authorization"].ToString();
            var token = header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? header.Substring(7).Trim() : null;
            lock (_state.Gate)
            {
                if (token == null || !_state.PayPalTokens.Contains(token))
                {
                    throw new ApiError(401, new JObject { ["error"] = "invalid_token", ["error_description"] = "Token signature verification failed" });
                }
            }
        }

        public async Task<IResult> CreateOrder(HttpContext context)
        {
            CheckBearer(context);
            JObject body;
            try
            {
                body = JObject.Parse(await Wire.ReadBodyAsync(context));
            }
            catch (Exception)
            {
                throw Unprocessable("MALFORMED_REQUEST_JSON", "The request JSON is not well formed.");
            }
            var intent = body["intent"]?.ToString();
            if (intent != "CAPTURE" && intent != "AUTHORIZE")
            {
                throw Unprocessable("INVALID_PARAMETER_VALUE", "intent must be CAPTURE or AUTHORIZE.");
            }
            if (!(body["purchase_units"] is JArray units) || units.Count == 0)
            {
                throw Unprocessable("MISSING_REQUIRED_PARAMETER", "purchase_units is required.");
            }
            foreach (var unit in units)
            {
                var amount = unit["amount"];
                if (amount?["currency_code"] == null || !decimal.TryParse(amount["value"]?.ToString(), NumberStyles.Number, CultureInfo.InvariantCulture, out var value) || value <= 0)
                {
                    throw Unprocessable("INVALID_PARAMETER_VALUE", "Each purchase unit needs an amount with currency_code and a positive value.");
                }
            }
            var order = new PayPalOrderRecord { Id = BackendState.NewId(17).ToUpperInvariant(), Status = "CREATED", Intent = intent, PurchaseUnits = units, Created = DateTime.UtcNow };
            lock (_state.Gate)
            {
                _state.PayPalOrders[order.Id] = order;
            }
            return Raw(201, View(context, order));
        }

        public IResult GetOrder(HttpContext context, string id)
        {
            CheckBearer(context);
            lock (_state.Gate)
            {
                return Raw(200, View(context, Find(id)));
            }
        }

        /// <summary>The buyer's approval page the order's "approve" link opens.</summary>
        public IResult Approve(HttpContext context)
        {
            var id = Wire.Query(context, "token");
            lock (_state.Gate)
            {
                var order = id != null && _state.PayPalOrders.TryGetValue(id, out var o) ? o : null;
                if (order == null)
                {
                    return new WireResult(404, "<html><body>Unknown checkout.</body></html>", "text/html; charset=utf-8", null);
                }
                // Opening the approve link approves the order at once with a made-up payer id.
                // There is no buyer sign-in or consent, unlike PayPal's approval page.
                if (order.Status == "CREATED")
                {
                    order.Status = "APPROVED";
                    order.PayerId = BackendState.NewId(13).ToUpperInvariant();
                }
                return new WireResult(200, "<html><body>Payment " + order.Status.ToLowerInvariant() + " for order " + order.Id + ".</body></html>", "text/html; charset=utf-8", null);
            }
        }

        public IResult Capture(HttpContext context, string id)
        {
            CheckBearer(context);
            lock (_state.Gate)
            {
                var order = Find(id);
                if (order.Status == "COMPLETED")
                {
                    throw Unprocessable("ORDER_ALREADY_CAPTURED", "Order already captured.");
                }
                if (order.Status != "APPROVED")
                {
                    throw Unprocessable("ORDER_NOT_APPROVED", "Payer has not yet approved the Order for payment.");
                }
                // The order is captured whatever its intent. PayPal refuses to capture an
                // AUTHORIZE-intent order through this endpoint.
                order.Status = "COMPLETED";
                foreach (var unit in order.PurchaseUnits)
                {
                    unit["payments"] = new JObject
                    {
                        ["captures"] = new JArray(new JObject
                        {
                            ["id"] = BackendState.NewId(17).ToUpperInvariant(),
                            ["status"] = "COMPLETED",
                            ["amount"] = unit["amount"]?.DeepClone(),
                            ["final_capture"] = true,
                            ["create_time"] = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture)
                        })
                    };
                }
                return Raw(201, View(context, order));
            }
        }

        private PayPalOrderRecord Find(string id)
            => id != null && _state.PayPalOrders.TryGetValue(id, out var order) ? order
               : throw new ApiError(404, new JObject { ["name"] = "RESOURCE_NOT_FOUND", ["message"] = "The specified resource does not exist.", ["details"] = new JArray(new JObject { ["issue"] = "INVALID_RESOURCE_ID" }) });

        private static JObject View(HttpContext context, PayPalOrderRecord order)
        {
            var origin = "https://" + context.Request.Host.Value;
            var json = new JObject
            {
                ["id"] = order.Id,
                ["intent"] = order.Intent,
                ["status"] = order.Status,
                ["purchase_units"] = order.PurchaseUnits.DeepClone(),
                ["create_time"] = order.Created.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture),
                ["links"] = new JArray(
                    new JObject { ["href"] = origin + "/v2/checkout/orders/" + order.Id, ["rel"] = "self", ["method"] = "GET" },
                    new JObject { ["href"] = origin + "/checkoutnow?token=" + order.Id, ["rel"] = "approve", ["method"] = "GET" },
                    new JObject { ["href"] = origin + "/v2/checkout/orders/" + order.Id, ["rel"] = "update", ["method"] = "PATCH" },
                    new JObject { ["href"] = origin + "/v2/checkout/orders/" + order.Id + "/capture", ["rel"] = "capture", ["method"] = "POST" })
            };
            if (order.PayerId != null)
            {
                json["payer"] = new JObject { ["payer_id"] = order.PayerId, ["email_address"] = "buyer-" + order.PayerId.ToLowerInvariant() + "@example.com" };
            }
            return json;
        }

        private static ApiError Unprocessable(string issue, string description)
            => new ApiError(422, new JObject
            {
                ["name"] = "UNPROCESSABLE_ENTITY",
                ["message"] = "The requested action could not be performed, semantically incorrect, or failed business validation.",
                ["details"] = new JArray(new JObject { ["issue"] = issue, ["description"] = description })
            });

        private static IResult Raw(int status, JObject body) => new WireResult(status, body.ToString(Newtonsoft.Json.Formatting.None), "application/json", null);
    }
}
