using System;
using System.Linq;
using System.Threading.Tasks;
using Flurl.Http;
using Ralmevik.DTO;
using Ralmevik.DTO.Constants;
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
    public class BackendJobTests
    {
        private const string Password = "Pool2026x";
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
            var session = await customers.LoginAsync(email, Password);
            await storage.StoreAsync("Session", session);
            return (storage, session);
        }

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

            await storage.StoreAsync("Session", refreshed);
            var customer = await customers.GetCustomerAsync(refreshed.CustomerId);
            Assert.Equal(session.Customer.Email, customer.Email);
        }

        [Fact]
        public async Task WrongPasswordIsUnauthorized()
        {
            var (_, session) = await SignUpAsync("wrongpwd");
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
            var customers = new CustomerClient(Environment, new MemorySecureStorage(), new Online());

            await Assert.ThrowsAsync<LoginAlreadyInUseException>(() => customers.RegisterAsync(new CustomerRegistration
            {
                Customer = new Customer { Login = session.Customer.Email, Email = session.Customer.Email, LastName = "Again" },
                Password = Password
            }));
        }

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
            Assert.Equal(71.97, basket.ProductTotal, 2);
            Assert.Equal(7.99, basket.ShippingTotal, 2);
            Assert.Equal(5.04, basket.TaxTotal, 2);
            Assert.Equal(85.00, basket.OrderTotal, 2);
        }

        [Fact]
        public async Task OrderIsMadeFromTheBasketAndTakesItsStock()
        {
            var (storage, _) = await SignUpAsync("order");
            var baskets = new BasketsClient(Environment, storage, new Online());
            var orders = new OrdersClient(Environment, storage, new Online());
            var products = new ProductsClient(Environment, storage, new Online());
            var stockBefore = (await products.GetProductByIdAsync("1106")).Inventory.Ats;

            var basket = await baskets.PostBasketsAsync(null);
            basket = await baskets.PostBasketsByIdItemsAsync(basket.BasketId, new ProductItem { ProductId = "1106", Quantity = 3 });
            var order = await orders.PostOrderAsync(basket);

            Assert.False(string.IsNullOrEmpty(order.Id));
            Assert.Equal(basket.OrderTotal, order.OrderTotal, 2);
            Assert.Equal(3, order.ProductItems.Single(i => i.ProductId == "1106").Quantity);
            Assert.Equal(stockBefore - 3, (await products.GetProductByIdAsync("1106")).Inventory.Ats);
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
            var prescription = Assert.Single(response.WaterTreatmentPlan.Prescriptions);
            Assert.Equal(WaterTestType.pH, prescription.WaterTestType);
            Assert.Contains("42 oz", prescription.PrescriptionText);
            Assert.Equal(85, response.WaterTreatmentPlan.WaterTestScore);
        }
    }
}
