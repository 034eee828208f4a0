// Stand-in for the app's integration API (ws/rest/Mobile/..., ws/rest/Omni/Loyalty/...): HTTP
// Basic checked against the accounts in seed.json, the member named by the DDP_ID header,
// app launch data, pool profiles, home page, notification settings, loyalty points and perks
// earned from orders, member rewards and deals.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json.Linq;
using Ralmevik.DTO;
using Ralmevik.DTO.Constants;
using Ralmevik.DTO.Enums;
using Ralmevik.DTO.Requests;
using Ralmevik.DTO.Responses;

namespace Ralmevik.Backend
{
    public sealed class Integration
    {
        public const int PointsPerPerk = 20;
        public const int PerkValue = 1;
        private const int HistoryPageSize = 5;

        private readonly BackendState _state;

        public Integration(BackendState state)
        {
            _state = state;
        }

        // ---- shared checks ----

        public void CheckBasic(HttpContext context)
        {
            var header = context.Request.Headers["Authorization"].ToString();
            if (!header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
            {
                throw Error(401, "Authentication required.");
            }
            string pair;
            try
            {
                pair = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim()));
            }
            catch (FormatException)
            {
                throw Error(401, "Malformed Basic credentials.");
            }
            var colon = pair.IndexOf(':');
            var user = colon < 0 ? pair : pair.Substring(0, colon);
            var password = colon < 0 ? string.Empty : pair.Substring(colon + 1);
            if (!_state.Settings.IntegrationAccounts.Any(a => a.User == user && a.Password == password))
            {
                throw Error(401, "Invalid user name or password.");
            }
        }

        /// <summary>The member the DDP_ID header names; without one, the shared anonymous member.</summary>
        public MemberRecord Member(HttpContext context)
        {
            var relateId = context.Request.Headers["DDP_ID"].ToString();
            if (string.IsNullOrEmpty(relateId))
            {
                return _state.Member(null);
            }
            return KnownMember(relateId);
        }

        private MemberRecord KnownMember(string relateId)
        {
            if (!_state.Customers.Values.Any(c => c.Customer.CRelateCustomerID == relateId))
            {
                throw Error(404, "No member with relate id " + relateId + ".");
            }
            return _state.Member(relateId);
        }

        public static ApiError Error(int status, string message) => new ApiError(status, new ErrorResponse { Errors = message }, message);

        // ---- app launch and pool options ----

        public IResult AppLaunch(HttpContext context)
        {
            CheckBasic(context);
            var o = _state.Seed.PoolOptions;
            return Wire.Json(new AppLaunchResponse
            {
                AppLaunch = new AppLaunch
                {
                    Version = new ApplicationVersionResponse
                    {
                        MinimumSupportedVersion = _state.Settings.MinimumSupportedVersion,
                        MinimumRecommendedVersion = _state.Settings.MinimumRecommendedVersion
                    },
                    PoolSurfaces = Brands(o.Surfaces),
                    PoolSanitizers = Brands(o.Sanitizers),
                    PoolTypes = PoolTypes(),
                    ChlorinatorBrands = Brands(o.ChlorinatorBrands),
                    CleanerBrands = Brands(o.CleanerBrands),
                    CoverBrands = Brands(o.CoverBrands),
                    FilterBrands = Brands(o.FilterBrands),
                    HeaterBrands = Brands(o.HeaterBrands),
                    LightBrands = Brands(o.LightBrands),
                    PumpBrands = Brands(o.PumpBrands)
                }
            });
        }

        public IResult Surfaces(HttpContext context)
        {
            CheckBasic(context);
            return Wire.Json(new PoolSurfacesResponse { PoolSurfaces = Brands(_state.Seed.PoolOptions.Surfaces) });
        }

        public IResult Sanitizers(HttpContext context)
        {
            CheckBasic(context);
            return Wire.Json(new PoolSanitizersResponse { PoolSanitizers = Brands(_state.Seed.PoolOptions.Sanitizers) });
        }

        public IResult Types(HttpContext context)
        {
            CheckBasic(context);
            return Wire.Json(new PoolTypesResponse { PoolTypes = PoolTypes() });
        }

        private static List<Brand> Brands(List<List<string>> pairs) => pairs.Select(p => new Brand { BrandId = p[0], BrandName = p[1] }).ToList();

        private static List<PoolType> PoolTypes() => new List<PoolType> { PoolType.PoolOnly, PoolType.PoolAndSpa, PoolType.SpaOnly };

        // ---- pool profiles ----

        public IResult PoolProfiles(HttpContext context)
        {
            CheckBasic(context);
            lock (_state.Gate)
            {
                return Wire.Json(new PoolProfileListResponse { PoolProfiles = Member(context).Pools.ToList() });
            }
        }

        public IResult PoolProfile(HttpContext context, string id)
        {
            CheckBasic(context);
            lock (_state.Gate)
            {
                return Wire.Json(new PoolProfileResponse { PoolProfile = FindPool(Member(context), id) });
            }
        }

        public async Task<IResult> CreatePoolProfile(HttpContext context)
        {
            CheckBasic(context);
            var body = await ReadAsync<PoolProfile>(context) ?? throw Error(422, "The pool profile is missing.");
            lock (_state.Gate)
            {
                var member = Member(context);
                CheckPool(body, member, null);
                body.Id = "PP" + _state.Next();
                member.Pools.Add(body);
                return Wire.Json(body);
            }
        }

        public async Task<IResult> SavePoolProfile(HttpContext context, string id)
        {
            CheckBasic(context);
            var body = await ReadAsync<PoolProfile>(context) ?? throw Error(422, "The pool profile is missing.");
            lock (_state.Gate)
            {
                var member = Member(context);
                var old = FindPool(member, id);
                CheckPool(body, member, old);
                body.Id = old.Id;
                member.Pools[member.Pools.IndexOf(old)] = body;
                return Wire.Json(body);
            }
        }

        public async Task<IResult> DeletePoolProfile(HttpContext context)
        {
            CheckBasic(context);
            var body = await ReadAsync<JObject>(context) ?? new JObject();
            var id = body["pool_profile_id"]?.ToString() ?? body["poolProfileId"]?.ToString();
            lock (_state.Gate)
            {
                var member = Member(context);
                var pool = FindPool(member, id);
                member.Pools.Remove(pool);
                member.WaterTests.RemoveAll(t => t.PoolProfileId == pool.Id);
                return Wire.NoContent();
            }
        }

        public static PoolProfile FindPool(MemberRecord member, string id)
            => member.Pools.FirstOrDefault(p => p.Id == id) ?? throw Error(404, "No pool profile " + id + ".");

        private void CheckPool(PoolProfile pool, MemberRecord member, PoolProfile old)
        {
            if (string.IsNullOrWhiteSpace(pool.PoolName))
            {
                throw Error(422, "A pool name is required.");
            }
            if (pool.SizeInGallons <= 0 || pool.SizeInGallons > 1000000)
            {
                throw Error(422, "The pool size must be between 1 and 1,000,000 gallons.");
            }
            if (!Enum.IsDefined(typeof(PoolType), pool.PoolType))
            {
                throw Error(422, "Unknown pool type.");
            }
            if (member.Pools.Any(p => p != old && string.Equals(p.PoolName, pool.PoolName.Trim(), StringComparison.OrdinalIgnoreCase)))
            {
                throw Error(422, "A pool named '" + pool.PoolName + "' already exists.");
            }
            var o = _state.Seed.PoolOptions;
            if (!string.IsNullOrEmpty(pool.Sanitization) && !o.Sanitizers.Any(s => s[0] == pool.Sanitization || string.Equals(s[1], pool.Sanitization, StringComparison.OrdinalIgnoreCase)))
            {
                throw Error(422, "Unknown sanitizer '" + pool.Sanitization + "'.");
            }
            if (!string.IsNullOrEmpty(pool.Liner) && !o.Surfaces.Any(s => s[0] == pool.Liner || string.Equals(s[1], pool.Liner, StringComparison.OrdinalIgnoreCase)))
            {
                throw Error(422, "Unknown surface '" + pool.Liner + "'.");
            }
        }

        // ---- home ----

        public IResult Home(HttpContext context)
        {
            CheckBasic(context);
            lock (_state.Gate)
            {
                var member = Member(context);
                var latest = member.Pools
                    .Select(p => member.WaterTests.Where(t => t.PoolProfileId == p.Id).OrderByDescending(t => t.Timestamp).FirstOrDefault())
                    .Where(t => t != null)
                    .ToList();
                var newest = member.WaterTests.OrderByDescending(t => t.Timestamp).FirstOrDefault();
                var perks = Perks(member);
                return Wire.Json(new HomeResponse
                {
                    PoolProfile = member.Pools.ToList(),
                    ResultsId = newest?.ResultsId,
                    WaterTestValues = new TestValues { LastWaterTest = latest.SelectMany(WaterTesting.AsWaterTests).ToList() },
                    Rewards = member.RelateId == null ? null : new RewardsSummary
                    {
                        CurrentRewardPoints = member.Points % PointsPerPerk,
                        PointsToNextGoal = PointsPerPerk - member.Points % PointsPerPerk,
                        PoolPerksTotal = perks.Sum(p => p.Amount),
                        NearPerksExpirationDate = perks.Count == 0 ? (DateTime?)null : perks.Min(p => p.Expiration)
                    },
                    Cards = _state.Seed.HomeCards.Select(c => new Card
                    {
                        CardType = Enum.TryParse<CardType>(c.CardType, out var t) ? t : CardType.General,
                        Title = c.Title,
                        Description = c.Description,
                        PrimaryCta = new CallToAction { CtaText = c.CtaText, ActionType = Enum.TryParse<ActionType>(c.ActionType, out var a) ? a : ActionType.InAppLink, ActionValue = c.ActionValue }
                    }).ToList()
                });
            }
        }

        // ---- notifications ----

        public IResult Notifications(HttpContext context)
        {
            CheckBasic(context);
            lock (_state.Gate)
            {
                var member = Member(context);
                return Wire.Json(new NotificationsResponse
                {
                    Notifications = _state.Seed.Notifications.Select(n => new Notification { Id = n.Id, TagName = n.TagName, IsEnabled = member.Notifications[n.Id] }).ToList()
                });
            }
        }

        public async Task<IResult> UpdateNotification(HttpContext context, string id)
        {
            CheckBasic(context);
            var body = await ReadAsync<JObject>(context) ?? new JObject();
            var enable = body["is_enable"] ?? body["is_enabled"];
            if (enable == null || enable.Type != JTokenType.Boolean)
            {
                throw Error(422, "is_enable must be true or false.");
            }
            lock (_state.Gate)
            {
                var member = Member(context);
                if (!member.Notifications.ContainsKey(id))
                {
                    throw Error(404, "No notification " + id + ".");
                }
                member.Notifications[id] = enable.Value<bool>();
                return Wire.NoContent();
            }
        }

        // ---- loyalty, rewards, deals ----

        public async Task<IResult> PerksProfile(HttpContext context)
        {
            CheckBasic(context);
            var body = await ReadAsync<LoyaltyProfileRequest>(context) ?? new LoyaltyProfileRequest();
            if (string.IsNullOrEmpty(body.RelateId))
            {
                throw Error(422, "relate_id is required.");
            }
            lock (_state.Gate)
            {
                var member = KnownMember(body.RelateId);
                var perks = Perks(member);
                return Wire.Json(new LoyaltyResponse
                {
                    RelateId = member.RelateId,
                    ResponseCode = "00",
                    TimeStamp = DateTime.UtcNow,
                    Points = new PerksPoints { CurrentRewardPoints = member.Points % PointsPerPerk, PointsToNextGoal = PointsPerPerk - member.Points % PointsPerPerk },
                    Perks = perks,
                    HasPerks = perks.Count > 0,
                    TotalPerks = perks.Count,
                    TotalPerksValue = perks.Sum(p => p.Amount),
                    NearPerksExpirationDate = perks.Count == 0 ? (DateTime?)null : perks.Min(p => p.Expiration),
                    HasCoupons = false
                });
            }
        }

        public async Task<IResult> PerksHistory(HttpContext context)
        {
            CheckBasic(context);
            var body = await ReadAsync<LoyaltyProfileRequest>(context) ?? new LoyaltyProfileRequest();
            var token = Wire.Query(context, "moreDataToken");
            if (string.IsNullOrEmpty(body.RelateId))
            {
                throw Error(422, "relate_id is required.");
            }
            var start = 0;
            if (token != null && (!token.StartsWith("P") || !int.TryParse(token.Substring(1), out start)))
            {
                throw Error(422, "Unknown moreDataToken.");
            }
            lock (_state.Gate)
            {
                var member = KnownMember(body.RelateId);
                var all = member.PerkHistory.OrderByDescending(t => t.Date).ToList();
                var page = all.Skip(start).Take(HistoryPageSize).ToList();
                var headers = new Dictionary<string, string>();
                if (start + page.Count < all.Count)
                {
                    headers["Link"] = "<" + context.Request.Path + "?moreDataToken=P" + (start + HistoryPageSize) + ">; rel=\"next\"";
                }
                return Wire.Json(page, 200, headers);
            }
        }

        public IResult Rewards(HttpContext context)
        {
            CheckBasic(context);
            var start = Math.Max(0, Wire.QueryInt(context, "page_start_index", 0));
            var size = Math.Clamp(Wire.QueryInt(context, "page_total", 10), 1, 100);
            lock (_state.Gate)
            {
                var member = Member(context);
                if (member.RelateId == null)
                {
                    throw Error(401, "Rewards need a member.");
                }
                var rewards = Perks(member).Select((p, i) => new Reward
                {
                    Title = "$" + p.Amount + " Pool Perk",
                    Value = p.Amount,
                    Date = p.Expiration.AddDays(-90),
                    ExpirationDate = p.Expiration,
                    RewardsBarcodeNumber = p.Code
                }).ToList();
                return Wire.Json(new RewardsResponse
                {
                    Rewards = new RewardsData
                    {
                        CurrentRewardPoints = member.Points % PointsPerPerk,
                        PointsToNextGoal = PointsPerPerk - member.Points % PointsPerPerk,
                        DateOfBalance = DateTime.UtcNow,
                        RewardsTotal = rewards.Count,
                        Rewards = rewards.Skip(start).Take(size).ToList()
                    }
                });
            }
        }

        public IResult Deals(HttpContext context)
        {
            CheckBasic(context);
            var start = Math.Max(0, Wire.QueryInt(context, "page_start_index", 0));
            var size = Math.Clamp(Wire.QueryInt(context, "page_total", 10), 1, 100);
            lock (_state.Gate)
            {
                var member = Member(context);
                if (member.RelateId == null)
                {
                    throw Error(401, "Member deals need a member.");
                }
                var today = DateTime.UtcNow.Date;
                var deals = _state.Seed.MemberDeals.Select(d => new MemberDeal
                {
                    OfferId = d.OfferId,
                    OfferTitle = d.Title,
                    OfferDescriptionText = d.Description,
                    OfferImageUrl = d.Image,
                    OfferExpirationDate = today.AddDays(d.Days),
                    OfferBarcodeNumber = DealBarcode(member, d)
                }).ToList();
                return Wire.Json(new MemberDealsData { OffersTotal = deals.Count, Available = deals.Skip(start).Take(size).ToList() });
            }
        }

        /// <summary>A member's barcode for a deal, which the basket takes as a coupon code.</summary>
        public static string DealBarcode(MemberRecord member, SeedDeal deal) => "4" + member.RelateId.Substring(1) + deal.OfferId.Substring(1);

        /// <summary>
        /// Every full 20 points (the goal the app's progress counts to) is $1 of perks, good for 90
        /// days after the points were reached;
        /// each perk code is one dollar, as the app's checkout counts them.
        /// </summary>
        public static List<Perk> Perks(MemberRecord member)
        {
            var count = member.Points / PointsPerPerk * PerkValue;
            var reached = member.PerkHistory.Count > 0 ? member.PerkHistory.Max(t => t.Date) : DateTime.UtcNow.Date;
            return Enumerable.Range(1, count).Select(i => new Perk
            {
                Code = "PK" + (member.RelateId ?? "0").TrimStart('R') + i.ToString("D2", CultureInfo.InvariantCulture),
                Amount = 1,
                Expiration = reached.Date.AddDays(90),
                SortOrder = i
            }).ToList();
        }

        public static async Task<T> ReadAsync<T>(HttpContext context)
        {
            try
            {
                return await Wire.ReadAsync<T>(context);
            }
            catch (ShopFault fault)
            {
                throw Error(400, fault.Message);
            }
        }
    }
}
