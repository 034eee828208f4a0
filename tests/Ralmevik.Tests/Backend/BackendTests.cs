/*
 * Runs the service layer's clients end to end against the dev backend. Each test signs up its own
 * throwaway customer, so tests share no account, basket or order. SignUpAsync registers, logs in
 * and stores the session in an in-memory secure storage under "Session". Clients built on that
 * storage then act as that customer, while clients given a fresh storage act with no session. The
 * tests check the money, stock, pickup, search, water-treatment and rewards results the backend
 * returns. Their expected figures are worked from the prices and rules the comments state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Flurl.Http;
using Ralmevik.DTO;
using Ralmevik.DTO.Constants;
using Ralmevik.DTO.Enums;
using Ralmevik.DTO.Requests;
using Ralmevik.DTO.Salesforce;
using Ralmevik.SAL;
using Ralmevik.SAL.Clients;
using Ralmevik.SAL.Models;
using Ralmevik.SAL.Salesforce;
using Ralmevik.Tests.SAL;
using Xunit;
using Customer = Ralmevik.DTO.Salesforce.Customer;

namespace Ralmevik.Tests.Backend
{
    /// <summary>
    /// The SAL's own clients, configured with the app's DevEnvironment hosts, against the backend
    /// through its proxy and certificate authority.
    /// </summary>
    [Collection("Backend")]
    public class BackendTests
    {
        /// <summary>
        /// Shared by every account the tests create; WrongPasswordIsUnauthorized gets a wrong
        /// password by prefixing this one.
        /// </summary>
        private const string Password = "Pool2026x";
        /// <summary>
        /// One dev environment config for all tests; every client takes its hosts from it.
        /// </summary>
        private static readonly IEnvironmentConfig Environment = new DevEnvironment();

        private static async Task<(MemorySecureStorage Storage, Session Session)> SignUpAsync(string name)
        {
            var email = name + "-" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@example.com";
            var storage = new MemorySecureStorage();
            var customers = new CustomerClient(Environment, storage, new Online());
            await customers.RegisterAsync(new CustomerRegistration
            {
                Customer = new Customer { Login = email, Email = email, FirstName = "Test", LastName = "Swimmer" },
                Password = Password
            });
            // Login follows registration with the same email and password. The session is stored
            // under "Session", which the clients sharing this storage use to act as this customer.
            var session = await customers.LoginAsync(email, Password);
            await storage.StoreAsync("Session", session);
            return (storage, session);
        }

        /// <summary>
        /// Checks the session's shape: a Bearer token, 30 minutes from StartTime to ExpireTime and
        /// a registered customer. It then checks that a refresh gives a new token for the same
        /// customer id.
        /// </summary>
        [Fact]
        public async Task SignInGivesAJwtSessionThatRefreshRenews()
        {
            var (storage, session) = await SignUpAsync("signin");
            var customers = new CustomerClient(Environment, storage, new Online());

            Assert.StartsWith("Bearer ", session.Token);
            Assert.Equal(TimeSpan.FromMinutes(30), session.ExpireTime - session.StartTime);
            Assert.Equal(AuthTypeEnum.Registered, session.Customer.AuthType);

            var refreshed = await customers.RefreshTokenAsync();
            Assert.NotEqual(session.Token, refreshed.Token);
            Assert.Equal(session.CustomerId, refreshed.CustomerId);

            // Stored back under the same key, so the calls below use the renewed session rather
            // than the first one.
            await storage.StoreAsync("Session", refreshed);
            var customer = await customers.GetCustomerAsync(refreshed.CustomerId);
            Assert.Equal(session.Customer.Email, customer.Email);

            // Renaming an address gives it the new title.
            var address = await customers.CreateAddressAsync(customer.CustomerId, new CustomerAddress { AddressId = "Lake House", FirstName = "Test", LastName = "Swimmer", Address1 = "1 Shore Rd", City = "Tempe", StateCode = "AZ", PostalCode = "85281" });
            address.AddressId = "Lakeside";
            // The old id "Lake House" picks the address to change, while the body carries the new
            // id. A single address afterwards shows it was renamed, not added beside the old one.
            await customers.UpdateAddressAsync(customer.CustomerId, "Lake House", address);
            Assert.Equal("Lakeside", Assert.Single((await customers.GetAllAddressesAsync(customer.CustomerId, 0)).Data).AddressId);
        }

        [Fact]
        public async Task WrongPasswordIsUnauthorized()
        {
            var (_, session) = await SignUpAsync("wrongpwd");
            // A fresh storage holds no session, so this login runs as no one, like a sign-in
            // screen.
            var customers = new CustomerClient(Environment, new MemorySecureStorage(), new Online());

            var thrown = await Record.ExceptionAsync(() => customers.LoginAsync(session.Customer.Email, "Not" + Password));

            // Sign-in calls Flurl directly rather than through the SAL's request helpers, so the
            // exception the SAL's error listener mapped may ride on the Flurl call.
            var mapped = thrown as SalesforceUnauthorizedException ?? (thrown as FlurlHttpException)?.Call.Exception;
            Assert.IsType<SalesforceUnauthorizedException>(mapped);
        }

        [Fact]
        public async Task RegisteringATakenLoginIsLoginAlreadyInUse()
        {
            var (_, session) = await SignUpAsync("taken");
            // Reuses the signed-up email with a fresh storage; registration must be refused as
            // taken rather than make a second account.
            var customers = new CustomerClient(Environment, new MemorySecureStorage(), new Online());

            await Assert.ThrowsAsync<LoginAlreadyInUseException>(() => customers.RegisterAsync(new CustomerRegistration
            {
                Customer = new Customer { Login = session.Customer.Email, Email = session.Customer.Email, LastName = "Again" },
                Password = Password
            }));
        }

        /// <summary>
        /// All amounts below are compared after rounding to two decimals, the third argument of
        /// Assert.Equal.
        /// </summary>
        [Fact]
        public async Task BasketTotalsItemsCouponShippingAndTax()
        {
            var (storage, _) = await SignUpAsync("basket");
            var baskets = new BasketsClient(Environment, storage, new Online());

            var basket = await baskets.PostBasketsAsync(null);
            basket = await baskets.PostBasketsByIdItemsAsync(basket.BasketId, new ProductItem { ProductId = "1101", Quantity = 2 });
            basket = await baskets.PostBasketsByIdItemsAsync(basket.BasketId, new ProductItem { ProductId = "1002", Quantity = 1 });
            basket = await baskets.PostBasketsByIdCouponsAsync(basket.BasketId, new CouponItem { Code = "SPRING10" });

            // 2 x 24.99 + 29.99; 10% off; standard shipping under the free-shipping line; 7% tax.
            Assert.Equal(79.97, basket.ProductSubTotal, 2);
            // 79.97 less 10% (7.997, which is 8.00 at two places) gives 71.97.
            Assert.Equal(71.97, basket.ProductTotal, 2);
            Assert.Equal(7.99, basket.ShippingTotal, 2);
            // 7% of the discounted 71.97 is 5.0379, shown as 5.04. Tax on the 79.97 subtotal or on
            // shipping too would come out higher, so this also pins down what is taxed.
            Assert.Equal(5.04, basket.TaxTotal, 2);
            // 71.97 + 7.99 + 5.04 = 85.00.
            Assert.Equal(85.00, basket.OrderTotal, 2);
        }

        [Fact]
        public async Task OrderIsMadeFromTheBasketAndTakesItsStock()
        {
            var (storage, _) = await SignUpAsync("order");
            var baskets = new BasketsClient(Environment, storage, new Online());
            var orders = new OrdersClient(Environment, storage, new Online());
            var products = new ProductsClient(Environment, storage, new Online());
            // Available-to-sell is read before ordering, so the check below is relative and holds
            // whatever stock earlier runs left.
            var stockBefore = (await products.GetProductByIdAsync("1106")).Inventory.Ats;

            var basket = await baskets.PostBasketsAsync(null);
            basket = await baskets.PostBasketsByIdItemsAsync(basket.BasketId, new ProductItem { ProductId = "1106", Quantity = 3 });
            var order = await orders.PostOrderAsync(basket);

            Assert.False(string.IsNullOrEmpty(order.Id));
            Assert.Equal(basket.OrderTotal, order.OrderTotal, 2);
            Assert.Equal(3, order.ProductItems.Single(i => i.ProductId == "1106").Quantity);
            Assert.Equal(stockBefore - 3, (await products.GetProductByIdAsync("1106")).Inventory.Ats);
            // Placing the order uses up the basket: reading it again must throw
            // BasketNotFoundException.
            await Assert.ThrowsAsync<BasketNotFoundException>(() => baskets.GetBasketsByIdAsync(basket.BasketId));
        }

        [Fact]
        public async Task TreatmentPlanFollowsTheReadingsAndPoolSize()
        {
            var (storage, _) = await SignUpAsync("water");
            var pools = new PoolProfilesClient(Environment, storage, new Online());
            var water = new WaterTestClient(Environment, storage, new Online());

            var pool = await pools.CreatePoolProfileAsync(new PoolProfile { PoolName = "Back yard", PoolType = PoolType.PoolOnly, SizeInGallons = 20000, Sanitization = "Chlorine" });
            var response = await water.SubmitWaterTestAsync(new WaterTestRequest { PoolProfileId = pool.Id, Ph = 6.8f, FreeAvailableChlorine = 2f, TotalAlkalinity = 100f });

            // Only pH is out of range: (7.5 - 6.8) / 0.2 x 6 oz per 10,000 gallons, for 20,000 gallons.
            var prescription = Assert.Single(response.WaterTreatmentPlan.Prescriptions, p => p.PrescriptionText != null);
            Assert.Equal(WaterTestType.pH, prescription.WaterTestType);
            // Worked: 0.7 / 0.2 = 3.5 steps, times 6 oz is 21 oz for 10,000 gallons, doubled to 42
            // oz for 20,000.
            Assert.Contains("42 oz", prescription.PrescriptionText);
            Assert.Equal(85, response.WaterTreatmentPlan.WaterTestScore);

            // The history holds one pH entry with both tests' readings, as its graph card shows them.
            // A test in range is answered with blank prescriptions, which the app shows as balanced water.
            response = await water.SubmitWaterTestAsync(new WaterTestRequest { PoolProfileId = pool.Id, Ph = 7.4f });
            Assert.Null(Assert.Single(response.WaterTreatmentPlan.Prescriptions).PrescriptionText);
            var history = await water.GetWaterTestHistoryAsync(pool.Id, DateTime.UtcNow.AddDays(-1), DateTime.UtcNow.AddDays(1));
            // The window reaches a day either side of now, so both submissions fall in it; values
            // are expected in submission order.
            Assert.Equal(new float?[] { 6.8f, 7.4f }, history.WaterTestHistory.WaterTests.Single(w => w.WaterTestType == WaterTestType.pH).WaterTestValues.Select(v => v.Value));

            // Sanitizer "2" is bromine, as the app numbers it; readings at a limit are in range.
            var spa = await pools.CreatePoolProfileAsync(new PoolProfile { PoolName = "Spa", PoolType = PoolType.PoolOnly, SizeInGallons = 10000, Sanitization = "2" });
            // Only bromine should give a step here; pH 7.2, alkalinity 100 and copper 0.2 must
            // give none.
            response = await water.SubmitWaterTestAsync(new WaterTestRequest { PoolProfileId = spa.Id, Ph = 7.2f, Bromine = 1f, TotalAlkalinity = 100f, Copper = 0.2f });
            Assert.Equal(WaterTestType.Bromine, Assert.Single(response.WaterTreatmentPlan.Prescriptions, p => p.PrescriptionText != null).WaterTestType);
            // A small spa's dose under a pound reads in ounces: 1 lb per 10,000 gallons, for 400 gallons.
            var smallSpa = await pools.CreatePoolProfileAsync(new PoolProfile { PoolName = "Small spa", PoolType = PoolType.SpaOnly, SizeInGallons = 400, Sanitization = "2" });
            response = await water.SubmitWaterTestAsync(new WaterTestRequest { PoolProfileId = smallSpa.Id, Bromine = 1f });
            // 400 / 10,000 of 1 lb is 0.04 lb, which is 0.64 oz, shown as 0.6 oz.
            Assert.Contains("Shock with 0.6 oz", Assert.Single(response.WaterTreatmentPlan.Prescriptions, p => p.WaterTestType == WaterTestType.Bromine).PrescriptionText);
            // A guest's bromine spa is sent with IsSalt set from the bromine check: its sanitizer is PoolSanitizerNo.
            response = await water.SubmitWaterTestGuestAsync(new WaterTestGuestRequest { IsSalt = true, PoolSanitizerNo = "2", PoolTypeNo = (int)PoolType.SpaOnly, PoolVolume = 400, Bromine = 1f });
            Assert.Contains("Shock with 0.6 oz", Assert.Single(response.WaterTreatmentPlan.Prescriptions, p => p.WaterTestType == WaterTestType.Bromine).PrescriptionText);

            // A spa's ranges are its own (free chlorine 2-5, calcium 150-250); a step's product is the one its text names.
            var hotTub = await pools.CreatePoolProfileAsync(new PoolProfile { PoolName = "Hot tub", PoolType = PoolType.SpaOnly, SizeInGallons = 400, Sanitization = "1" });
            // Free chlorine 1.5 is under the spa's 2-5 range and calcium 180 is inside 150-250. So
            // only chlorine and the algae flag give steps, in that order.
            response = await water.SubmitWaterTestAsync(new WaterTestRequest { PoolProfileId = hotTub.Id, FreeAvailableChlorine = 1.5f, Calcium = 180f, BlackAlgae = true });
            var steps = response.WaterTreatmentPlan.Prescriptions.Where(p => p.PrescriptionText != null).ToList();
            Assert.Equal(new[] { WaterTestType.FreeAvailableChlorine, WaterTestType.BlackAlgae }, steps.Select(p => p.WaterTestType));
            Assert.Equal("Algaecide 60 1 qt", steps[1].SolidProductName);

            // A salt pool's ranges are the app's (stabilizer 50-100, phosphates under 100 ppb, TDS under 2500): a step per reading it flags.
            var salt = await pools.CreatePoolProfileAsync(new PoolProfile { PoolName = "Salt", PoolType = PoolType.PoolOnly, SizeInGallons = 15000, Sanitization = "9" });
            // pH 7.4, stabilizer 55 and salt 3200 give no step. Phosphates 150, copper 0.5, iron
            // 0.5 and TDS 4000 each give one, in the order asserted below.
            response = await water.SubmitWaterTestAsync(new WaterTestRequest { PoolProfileId = salt.Id, Ph = 7.4f, CyanuricAcid = 55f, Salt = 3200f, Phosphates = 150f, TDS = 4000f, Copper = 0.5f, Iron = 0.5f });
            Assert.Equal(new[] { WaterTestType.Phosphates, WaterTestType.Copper, WaterTestType.Iron, WaterTestType.DissolvedSolids }, response.WaterTreatmentPlan.Prescriptions.Where(p => p.PrescriptionText != null).Select(p => p.WaterTestType));
        }

        [Fact]
        public async Task StorePickupGoesIntoAShipmentPerStoreThatNamesTheStore()
        {
            var (storage, _) = await SignUpAsync("pickup");
            var baskets = new BasketsClient(Environment, storage, new Online());
            var products = new ProductsClient(Environment, storage, new Online());

            var basket = await baskets.PostBasketsAsync(null);
            // The extra arguments put this item up for pickup at store S101; the next item, added
            // without them, ships to an address.
            basket = await baskets.PostBasketsByIdItemsAsync(basket.BasketId, new ProductItem { ProductId = "1001", Quantity = 1 }, DeliveryMethod.PickUpAtStore, "S101");
            basket = await baskets.PostBasketsByIdItemsAsync(basket.BasketId, new ProductItem { ProductId = "1101", Quantity = 1 });

            var pickup = basket.ProductItems.Single(i => i.ProductId == "1001");
            var store = basket.Shipments.Single(s => s.ShipmentId == pickup.ShipmentId);
            // One tuple compares delivery method, store id and address line, so a failure shows
            // all three at once.
            Assert.Equal((DeliveryMethod.PickUpAtStore, "S101", "120 W Camelback Rd"), (store.DeliveryMethod.Value, store.FromStoreId, store.ShippingAddress.Address1));
            Assert.Equal("S101", pickup.ShipToLocationId);
            var shipped = basket.ProductItems.Single(i => i.ProductId == "1101");
            Assert.Equal(DeliveryMethod.ShipToAddress, basket.Shipments.Single(s => s.ShipmentId == shipped.ShipmentId).DeliveryMethod);

            // Off the store's shelf today; from online stock, sent to a store without it, later.
            Assert.Equal("Today", (await products.GetProductByIdAsync("1001", "S101")).Availability.PickupDate);
            Assert.Equal("Later", (await products.GetProductByIdAsync("2001", "S101")).Availability.PickupDate);

            // The pickup person's name is the store address's name line.
            store.ShippingAddress.FirstName = "Pat";
            store.ShippingAddress.LastName = "Swimmer";
            // The whole shipment is sent back with the names set on its address; FullName is
            // expected to join them with a space.
            basket = await baskets.PatchBasketsByIdShipmentsByIdAsync(basket.BasketId, store.ShipmentId, store);
            Assert.Equal("Pat Swimmer", basket.Shipments.Single(s => s.ShipmentId == store.ShipmentId).ShippingAddress.FullName);

            // Switching the pickup item to shipping must leave one shipment, so the emptied store
            // shipment is expected to be dropped.
            basket = await baskets.PatchBasketsByIdItemsByIdAsync(basket.BasketId, pickup.ItemId, pickup, DeliveryMethod.ShipToAddress);
            Assert.Single(basket.Shipments);

            // A basket posted whole (a guest's, merged at sign-in) keeps its pickup item; its order holds only the shipments holding items.
            await baskets.DeleteBasketsByIdAsync(basket.BasketId);
            // pickup was read before that patch, so it still carries ShipToLocationId S101, and
            // the new basket holds a pickup item again.
            basket = await baskets.PostBasketsAsync(new Basket { ProductItems = new List<ProductItem> { pickup } });
            var order = await new OrdersClient(Environment, storage, new Online()).PostOrderAsync(basket);
            Assert.Equal("S101", Assert.Single(order.Shipments).FromStoreId);
        }

        [Fact]
        public async Task SearchHitsCarryStoreStockAndRefineByManufacturerAndAssignedCategory()
        {
            // Search needs no account, so it runs on a fresh storage with no session.
            var search = new ProductSearchClient(Environment, new MemorySecureStorage(), new Online());

            var brand = await search.GetProductSearchAsync(refine: new Dictionary<string, List<string>> { ["c_manufacturer"] = new List<string> { "FlowMax" } }, storeId: "S102");
            // Ids are sorted before comparing, so the order of hits does not matter.
            Assert.Equal(new[] { "2001", "2101" }, brand.Hits.Select(h => h.ProductId).OrderBy(id => id));
            // storeId S102 makes each hit carry that store's availability; neither FlowMax product
            // is expected in stock there.
            Assert.All(brand.Hits, h => Assert.False(h.StoreAvailability.IsAvailable()));
            // The price refinement is expected to offer exactly these two ranges, in this order,
            // for the FlowMax hits.
            Assert.Equal(new[] { "(100..500)", "(500..100000)" }, brand.Refinements.Single(r => r.AttributeId == "price").Values.Select(v => v.Value));

            var cleaner = Assert.Single((await search.GetProductSearchAsync("robotic", storeId: "S102")).Hits);
            Assert.True(cleaner.StoreAvailability.IsAvailable());
            Assert.Equal(0, cleaner.PriceMax);

            var bestSellers = await search.GetProductSearchAsync(refine: new Dictionary<string, List<string>> { ["cgid"] = new List<string> { "best-sellers" } });
            // cgid refines by assigned category. Five products are expected in best-sellers, and
            // their manufacturer refinement should list three brands in sorted order.
            Assert.Equal(5, bestSellers.Total);
            Assert.Equal(new[] { "AquaBasics", "BotSwim", "ClearPool" }, bestSellers.Refinements.Single(r => r.AttributeId == "c_manufacturer").Values.Select(v => v.Value));
        }

        [Fact]
        public async Task MemberDealBarcodesAndPerkCodesArePricedAsCoupons()
        {
            var (storage, _) = await SignUpAsync("deals");
            var baskets = new BasketsClient(Environment, storage, new Online());
            var rewards = new RewardsClient(Environment, storage, new Online());

            // The $119.99 tabs earn the points for $5 of perks (a dollar for each 20 of the subtotal, tax and shipping apart), a code per dollar.
            var basket = await baskets.PostBasketsAsync(null);
            basket = await baskets.PostBasketsByIdItemsAsync(basket.BasketId, new ProductItem { ProductId = "1001", Quantity = 1 });
            await new OrdersClient(Environment, storage, new Online()).PostOrderAsync(basket);
            var perks = (await rewards.GetRewardsAsync()).Rewards.Rewards.Select(r => r.RewardsBarcodeNumber).ToList();
            // $119.99 / 20 = 5.9995, and only whole dollars count: 5 perks, one barcode each.
            Assert.Equal(5, perks.Count);
            Assert.Equal(5, (await rewards.GetPerksHistoryAsync()).PerksTransactions.Single(t => t.TransactionType == PerkTransactionType.Purchase).Perks);

            basket = await baskets.PostBasketsAsync(null);
            basket = await baskets.PostBasketsByIdItemsAsync(basket.BasketId, new ProductItem { ProductId = "2201", Quantity = 1 });
            var deal = (await rewards.GetMemberDealsAsync()).Available.Single(d => d.OfferTitle == "20% off cleaners");
            basket = await baskets.PostBasketsByIdCouponsAsync(basket.BasketId, new CouponItem { Code = deal.OfferBarcodeNumber });
            // Two of the member's own perk codes plus PK0, which is none of them, sent by patching
            // the whole basket.
            basket.PerkCouponCodes = perks.Take(2).Append("PK0").ToList();
            basket = await baskets.PatchBasketsByIdAsync(basket);

            // 20% of $649.00 and two dollars of perks; a code that is no perk of the member is flashed.
            Assert.Equal(649.00 - 129.80 - 2, basket.ProductTotal, 2);
            Assert.Equal(2, basket.CouponItems.Count(c => c.IsPerkCoupon));
            // The code that is no perk of the member must come back as a flash entry marked as a
            // perk coupon, not as a silent drop.
            Assert.Contains(basket.Flash, f => f.Type == "COUPON_CODE_NOT_EXISTS" && f.Details.CouponItem.IsPerkCoupon);
            var order = await new OrdersClient(Environment, storage, new Online()).PostOrderAsync(basket);
            // The redemption entry's value is expected to equal this order's total, to two
            // decimals.
            Assert.Equal(order.OrderTotal, (await rewards.GetPerksHistoryAsync()).PerksTransactions.Single(t => t.TransactionType == PerkTransactionType.Redemption).TransactionValue, 2);
        }
    }
}
