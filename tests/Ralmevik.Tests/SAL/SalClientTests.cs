/*
 * Exercises the SAL clients against Flurl's HttpTest, which intercepts each outgoing call, returns
 * the canned response and records the request for later assertions. Each test seeds a
 * MemorySecureStorage with a Session where one is needed and builds a client from a
 * TestEnvironment, that storage and Online. It then checks both the parsed result and the exact
 * request: URL, verb, headers, query and body. The error tests check that response status codes
 * and fault types become typed exceptions that carry an auth type.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Flurl.Http.Testing;
using Ralmevik.DTO.Salesforce;
using Ralmevik.SAL;
using Ralmevik.SAL.Clients;
using Ralmevik.SAL.Models;
using Ralmevik.SAL.Salesforce;
using Xunit;

namespace Ralmevik.Tests.SAL
{
    public class SalClientTests
    {
        public SalClientTests()
        {
            // xUnit creates a new instance for every test, so running Bootstrap.Run in the
            // constructor means it has run before each test.
            Bootstrap.Run();
        }

        [Fact]
        public async Task AppLaunchGoesToTheIntegrationApiWithBasicAuthAndTheCustomerHeader()
        {
            var storage = new MemorySecureStorage();
            // The stored customer's CRelateCustomerID is the value expected in the DDP_ID header
            // below.
            await storage.StoreAsync("Session", new Session { Customer = new Customer { CRelateCustomerID = "relate-7" } });
            // Each test passes its own name to TestEnvironment, and every asserted host contains
            // it ("applaunch" gives integration-applaunch.example), so the tests never share URLs.
            var client = new PoolProfilesClient(new TestEnvironment("applaunch"), storage, new Online());

            using (var httpTest = new HttpTest())
            {
                httpTest.RespondWith("{\"app_launch\":{\"version\":{\"minimum_supported_version\":\"2.1.0\"}}}");

                var response = await client.GetAppLaunchAsync();

                Assert.Equal("2.1.0", response.AppLaunch.Version.MinimumSupportedVersion);
                // The expected header is the base64 of "user:pass" in UTF-8. These credentials are
                // not in the stored Session.
                var basic = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("boomi-user:boomi-pass"));
                // Times(1) also fails the test if the client sends the request more than once.
                httpTest.ShouldHaveCalled("https://integration-applaunch.example/ws/rest/Mobile/appLaunch/v2")
                    .WithVerb(HttpMethod.Get)
                    .WithHeader("Authorization", basic)
                    .WithHeader("DDP_ID", "relate-7")
                    .Times(1);
            }
        }

        [Fact]
        public async Task AddToBasketPostsTheItemWithDeliveryAndStoreAndTheSessionToken()
        {
            var storage = new MemorySecureStorage();
            // The stored Token already carries its "Bearer " prefix and is expected unchanged as
            // the Authorization header.
            await storage.StoreAsync("Session", new Session { Token = "Bearer abc.def.ghi", CustomerId = "c-1" });
            var client = new BasketsClient(new TestEnvironment("basket"), storage, new Online());

            using (var httpTest = new HttpTest())
            {
                httpTest.RespondWith("{\"basket_id\":\"b-1\",\"product_items\":[{\"product_id\":\"chlorine-25\",\"quantity\":2}]}");

                var basket = await client.PostBasketsByIdItemsAsync("b-1", new ProductItem { ProductId = "chlorine-25", Quantity = 2 },
                    Ralmevik.DTO.Enums.DeliveryMethod.PickUpAtStore, "store-12");

                Assert.Equal(2, basket.ProductItems.Single().Quantity);
                // The delivery method enum is sent by name as dm. The single item is posted as a
                // one-element array with snake_case keys, and the * wildcards allow other
                // properties around them.
                httpTest.ShouldHaveCalled("https://shop-basket.example/s/lpm_site/dw/shop/v20_4/baskets/b-1/items")
                    .WithVerb(HttpMethod.Post)
                    .WithQueryParam("dm", "PickUpAtStore")
                    .WithQueryParam("sid", "store-12")
                    .WithHeader("Authorization", "Bearer abc.def.ghi")
                    .WithRequestBody("[{*\"product_id\":\"chlorine-25\"*\"quantity\":2*}]");
            }
        }

        [Fact]
        public async Task IntegrationApi401BecomesUnauthorizedException()
        {
            // The storage holds no Session, yet the test expects the exception to report
            // AuthTypeEnum.Guest.
            var client = new PoolProfilesClient(new TestEnvironment("boomi401"), new MemorySecureStorage(), new Online());

            using (var httpTest = new HttpTest())
            {
                httpTest.RespondWith("{\"message\":\"expired\"}", 401);

                var exception = await Assert.ThrowsAsync<UnauthorizedException>(() => client.GetPoolProfileListAsync());

                Assert.Equal(System.Net.HttpStatusCode.Unauthorized, exception.StatusCode);
                Assert.Equal(AuthTypeEnum.Guest, exception.AuthType);
            }
        }

        [Fact]
        public async Task ShopFaultTypeBecomesItsOwnException()
        {
            var client = new BasketsClient(new TestEnvironment("fault"), new MemorySecureStorage(), new Online());

            using (var httpTest = new HttpTest())
            {
                httpTest.RespondWith("{\"_v\":\"20.4\",\"fault\":{\"type\":\"BasketNotFoundException\",\"message\":\"No basket with ID 'b-9'\"}}", 404);

                // The fault type named in the body, BasketNotFoundException, selects the exception
                // class, and fault.message becomes its Message.
                var exception = await Assert.ThrowsAsync<BasketNotFoundException>(() => client.GetBasketsByIdAsync("b-9"));

                Assert.Equal("No basket with ID 'b-9'", exception.Message);
                // client_id is expected as a query parameter even on a plain GET to the shop API.
                httpTest.ShouldHaveCalled("https://shop-fault.example/s/lpm_site/dw/shop/v20_4/baskets/b-9")
                    .WithQueryParam("client_id", "client-123");
            }
        }

        [Fact]
        public async Task Shop401BecomesSalesforceUnauthorizedWithTheStoredCustomersAuthType()
        {
            var storage = new MemorySecureStorage();
            // Here a customer is stored, so the exception should take its auth type, Registered,
            // from that customer.
            await storage.StoreAsync("Session", new Session { Customer = new Customer { AuthType = AuthTypeEnum.Registered } });
            var client = new BasketsClient(new TestEnvironment("shop401"), storage, new Online());

            using (var httpTest = new HttpTest())
            {
                // The fault type here is InvalidCustomerException, but the 401 status is what
                // leads to SalesforceUnauthorizedException, which keeps the fault message.
                httpTest.RespondWith("{\"fault\":{\"type\":\"InvalidCustomerException\",\"message\":\"token expired\"}}", 401);

                var exception = await Assert.ThrowsAsync<SalesforceUnauthorizedException>(() => client.GetBasketsByIdAsync("b-1"));

                Assert.Equal("token expired", exception.Message);
                Assert.Equal(AuthTypeEnum.Registered, exception.AuthType);
            }
        }

        [Fact]
        public async Task LoginReadsTheJwtFromTheAuthorizationHeaderIntoTheSession()
        {
            var client = new CustomerClient(new TestEnvironment("login"), new MemorySecureStorage(), new Online());
            // exp is set to iat + 1800 seconds. That is why ExpireTime should be issuedAt plus 30
            // minutes, and the UTC kind lets the Unix seconds round-trip exactly.
            var issuedAt = new DateTime(2026, 12, 1, 8, 0, 0, DateTimeKind.Utc);
            var iat = new DateTimeOffset(issuedAt).ToUnixTimeSeconds();
            var jwt = UnsignedJwt($"{{\"iat\":{iat},\"exp\":{iat + 1800},\"sub\":\"c-42\"}}");

            using (var httpTest = new HttpTest())
            {
                // The token arrives in the response's Authorization header and the customer fields
                // come from the body. The session must combine both.
                httpTest.RespondWith("{\"customer_id\":\"c-42\",\"email\":\"ann@example.com\",\"auth_type\":\"registered\"}", 200,
                    new { Authorization = "Bearer " + jwt });

                var session = await client.LoginAsync("ann@example.com", "secret");

                Assert.Equal("Bearer " + jwt, session.Token);
                Assert.Equal("c-42", session.CustomerId);
                Assert.Equal("ann@example.com", session.Customer.Email);
                Assert.Equal(issuedAt, session.StartTime);
                Assert.Equal(issuedAt.AddMinutes(30), session.ExpireTime);

                // At login, the email and password themselves form the Basic Authorization header.
                var basic = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("ann@example.com:secret"));
                httpTest.ShouldHaveCalled("https://shop-login.example/s/lpm_site/dw/shop/v20_4/customers/auth")
                    .WithVerb(HttpMethod.Post)
                    .WithQueryParam("client_id", "client-123")
                    .WithHeader("Authorization", basic);
            }
        }

        /// <summary>
        /// Builds a token with alg "none" and an empty signature, so the client's reading of iat,
        /// exp and sub can be tested without a key. Each part is base64url: standard base64 with
        /// the '=' padding removed and '+' and '/' replaced by '-' and '_'. The trailing dot leaves
        /// the third segment empty.
        /// </summary>
        private static string UnsignedJwt(string payload)
        {
            string Encode(string text) => Convert.ToBase64String(Encoding.UTF8.GetBytes(text)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            return Encode("{\"alg\":\"none\",\"typ\":\"JWT\"}") + "." + Encode(payload) + ".";
        }
    }
}
