// Stand-in for the app's servers: one Kestrel host (HTTPS with a certificate per requested host,
// and plain HTTP) behind the CONNECT proxy, routing by path whatever the host (but the image host).
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Microsoft.AspNetCore.Server.Kestrel.Core;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace Ralmevik.Backend
{
    /// <summary>
    /// StartAsync first creates the certificate authority and writes its PEM. It then builds a slim
    /// Kestrel host with an HTTPS and a plain HTTP listener, both on loopback ports the system
    /// picks, and places error and path-prefix middleware ahead of routing. Every handler object
    /// shares one BackendState. Only after the host has started does it read the bound ports back
    /// and hand them to the ConnectProxy. Unlike the real services, which sit on separate hosts,
    /// every route except the image one matches on path alone. DisposeAsync stops the proxy before
    /// the host and releases the certificates last.
    /// </summary>
    public sealed class BackendServer : IAsyncDisposable
    {
        private const string Shop = "/s/lpm_site/dw/shop/v20_4";
        private const string Mobile = "/ws/rest/Mobile";

        private readonly WebApplication _app;
        private readonly CertificateAuthority _authority;
        private readonly ConnectProxy _proxy;

        private BackendServer(WebApplication app, CertificateAuthority authority, ConnectProxy proxy, string caFile, BackendState state)
        {
            _app = app;
            _authority = authority;
            _proxy = proxy;
            CaFile = caFile;
            State = state;
        }

        public string CaFile { get; }
        public int ProxyPort => _proxy.Port;
        public string ProxyUrl => "http://127.0.0.1:" + ProxyPort;
        public BackendState State { get; }

        /// <summary>Cancelled when the host begins to stop (Ctrl+C, SIGTERM).</summary>
        public System.Threading.CancellationToken Stopping => _app.Lifetime.ApplicationStopping;

        /// <summary>Starts the HTTPS and HTTP listeners on loopback, writes the CA file, then opens the proxy port.</summary>
        public static async Task<BackendServer> StartAsync(int proxyPort, string caFile, string seedPath = null)
        {
            var authority = new CertificateAuthority();
            caFile = Path.GetFullPath(caFile);
            authority.WritePem(caFile);
            var state = new BackendState(Seed.Load(seedPath));

            var builder = WebApplication.CreateSlimBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.ClearProviders();
            builder.WebHost.ConfigureKestrel(kestrel =>
            {
                kestrel.AddServerHeader = false;
                kestrel.Listen(IPAddress.Loopback, 0, listen =>
                {
                    listen.Protocols = HttpProtocols.Http1AndHttp2;
                    listen.UseHttps(https => https.ServerCertificateSelector = (connection, name) => authority.GetServerCertificate(name));
                });
                kestrel.Listen(IPAddress.Loopback, 0, listen => listen.Protocols = HttpProtocols.Http1);
            });
            builder.Services.AddRouting();
            var app = builder.Build();

            app.Use(async (context, next) =>
            {
                try
                {
                    await next();
                }
                catch (ShopFault fault)
                {
                    await fault.ToResult().ExecuteAsync(context);
                }
                catch (ApiError error)
                {
                    await error.ToResult().ExecuteAsync(context);
                }
                catch (Exception e) when (!context.Response.HasStarted)
                {
                    Console.Error.WriteLine(context.Request.Method + " " + context.Request.Path + ": " + e);
                    await new ShopFault(500, "InternalServerErrorException", e.Message).ToResult().ExecuteAsync(context);
                }
            });
            app.Use((context, next) =>
            {
                // Environments may put a site prefix before the API root: route by the API root.
                var path = context.Request.Path.Value ?? string.Empty;
                foreach (var root in new[] { "/s/lpm_site/dw/shop/", "/s/-/dw/data/", "/ws/rest/", "/store-owned-transaction/" })
                {
                    var at = path.IndexOf(root, StringComparison.Ordinal);
                    if (at > 0)
                    {
                        context.Request.Path = new PathString(path.Substring(at));
                        break;
                    }
                }
                return next();
            });
            app.UseRouting();
            MapRoutes(app, state);

            await app.StartAsync();
            var addresses = app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses;
            int PortOf(string scheme) => new Uri(addresses.First(a => a.StartsWith(scheme + "://", StringComparison.OrdinalIgnoreCase))).Port;

            var proxy = new ConnectProxy(proxyPort, PortOf("https"), PortOf("http"));
            proxy.Start();
            return new BackendServer(app, authority, proxy, caFile, state);
        }

        private static void MapRoutes(IEndpointRouteBuilder app, BackendState state)
        {
            var customers = new ShopCustomers(state);
            var baskets = new ShopBaskets(state, customers);

            // customers
            app.MapPost(Shop + "/customers/auth", H(c => customers.Auth(c)));
            app.MapDelete(Shop + "/customers/auth", H(c => customers.Logout(c)));
            app.MapPost(Shop + "/customers", H(c => customers.Register(c)));
            app.MapPost(Shop + "/customers/password_reset", H(c => customers.PasswordReset(c)));
            app.MapPost(Shop + "/customers/password/actions/create_reset_token", H(c => customers.CreateResetToken(c)));
            app.MapPost(Shop + "/customers/password/actions/reset", H(c => customers.ResetWithToken(c)));
            app.MapGet(Shop + "/customers/{id}", (HttpContext c, string id) => customers.Get(c, id));
            app.MapMethods(Shop + "/customers/{id}", new[] { "PATCH" }, (HttpContext c, string id) => customers.Patch(c, id));
            app.MapPut(Shop + "/customers/{id}/password", (HttpContext c, string id) => customers.ChangePassword(c, id));
            app.MapPost(Shop + "/customers/{id}/password_reset", (HttpContext c, string id) => customers.ResetForCustomer(c, id));
            app.MapGet(Shop + "/customers/{id}/addresses", (HttpContext c, string id) => customers.Addresses(c, id));
            app.MapPost(Shop + "/customers/{id}/addresses", (HttpContext c, string id) => customers.CreateAddress(c, id));
            app.MapGet(Shop + "/customers/{id}/addresses/{name}", (HttpContext c, string id, string name) => customers.Address(c, id, name));
            app.MapMethods(Shop + "/customers/{id}/addresses/{name}", new[] { "PATCH" }, (HttpContext c, string id, string name) => customers.UpdateAddress(c, id, name));
            app.MapDelete(Shop + "/customers/{id}/addresses/{name}", (HttpContext c, string id, string name) => customers.DeleteAddress(c, id, name));
            app.MapGet(Shop + "/customers/{id}/payment_instruments", (HttpContext c, string id) => customers.PaymentInstruments(c, id));
            app.MapPost(Shop + "/customers/{id}/payment_instruments", (HttpContext c, string id) => customers.CreatePaymentInstrument(c, id));
            app.MapGet(Shop + "/customers/{id}/payment_instruments/{pi}", (HttpContext c, string id, string pi) => customers.PaymentInstrument(c, id, pi));
            app.MapDelete(Shop + "/customers/{id}/payment_instruments/{pi}", (HttpContext c, string id, string pi) => customers.DeletePaymentInstrument(c, id, pi));
            app.MapGet(Shop + "/customers/{id}/baskets", (HttpContext c, string id) => customers.Baskets(c, id, baskets));
            app.MapGet(Shop + "/customers/{id}/orders", (HttpContext c, string id) => customers.Orders(c, id));
            var subscriptions = new ShopSubscriptions(state, customers);
            app.MapGet(Shop + "/customers/{id}/subscriptions", (HttpContext c, string id) => subscriptions.List(c, id));
            app.MapGet(Shop + "/customers/{id}/subscriptions/{sid}", (HttpContext c, string id, string sid) => subscriptions.Get(c, id, sid));
            app.MapPost(Shop + "/customers/{id}/subscriptions/{sid}/{action}", (HttpContext c, string id, string sid, string action) => subscriptions.Act(c, id, sid, action));

            // baskets
            app.MapPost(Shop + "/baskets", H(c => baskets.Create(c)));
            app.MapPost(Shop + "/baskets/reference", H(c => baskets.CreateFromReference(c)));
            app.MapGet(Shop + "/baskets/{id}", (HttpContext c, string id) => baskets.Get(c, id));
            app.MapMethods(Shop + "/baskets/{id}", new[] { "PATCH" }, (HttpContext c, string id) => baskets.Patch(c, id));
            app.MapDelete(Shop + "/baskets/{id}", (HttpContext c, string id) => baskets.Delete(c, id));
            app.MapPost(Shop + "/baskets/{id}/items", (HttpContext c, string id) => baskets.AddItems(c, id));
            app.MapMethods(Shop + "/baskets/{id}/items/{item}", new[] { "PATCH" }, (HttpContext c, string id, string item) => baskets.PatchItem(c, id, item));
            app.MapDelete(Shop + "/baskets/{id}/items/{item}", (HttpContext c, string id, string item) => baskets.DeleteItem(c, id, item));
            app.MapPost(Shop + "/baskets/{id}/coupons", (HttpContext c, string id) => baskets.AddCoupon(c, id));
            app.MapDelete(Shop + "/baskets/{id}/coupons/{coupon}", (HttpContext c, string id, string coupon) => baskets.DeleteCoupon(c, id, coupon));
            app.MapMethods(Shop + "/baskets/{id}/price_adjustments/{pa}", new[] { "PATCH" }, (HttpContext c, string id, string pa) => baskets.PatchPriceAdjustment(c, id, pa));
            app.MapDelete(Shop + "/baskets/{id}/price_adjustments/{pa}", (HttpContext c, string id, string pa) => baskets.DeletePriceAdjustment(c, id, pa));
            app.MapPost(Shop + "/baskets/{id}/shipments", (HttpContext c, string id) => baskets.AddShipment(c, id));
            app.MapMethods(Shop + "/baskets/{id}/shipments/{s}", new[] { "PATCH" }, (HttpContext c, string id, string s) => baskets.PatchShipment(c, id, s));
            app.MapDelete(Shop + "/baskets/{id}/shipments/{s}", (HttpContext c, string id, string s) => baskets.DeleteShipment(c, id, s));
            app.MapGet(Shop + "/baskets/{id}/shipments/{s}/shipping_methods", (HttpContext c, string id, string s) => baskets.ShippingMethods(c, id, s));
            app.MapPut(Shop + "/baskets/{id}/shipments/{s}/shipping_method", (HttpContext c, string id, string s) => baskets.SetShippingMethod(c, id, s));
            app.MapPut(Shop + "/baskets/{id}/shipments/{s}/shipping_address", (HttpContext c, string id, string s) => baskets.SetShippingAddress(c, id, s));
            app.MapPut(Shop + "/baskets/{id}/billing_address", (HttpContext c, string id) => baskets.SetBillingAddress(c, id));
            app.MapPut(Shop + "/baskets/{id}/customer", (HttpContext c, string id) => baskets.SetCustomer(c, id));
            app.MapPut(Shop + "/baskets/{id}/storefront", (HttpContext c, string id) => baskets.SetStorefront(c, id));
            app.MapGet(Shop + "/baskets/{id}/payment_methods", (HttpContext c, string id) => baskets.PaymentMethods(c, id));
            app.MapGet(Shop + "/baskets/{id}/approaching_discounts", (HttpContext c, string id) => baskets.ApproachingDiscounts(c, id));
            app.MapPost(Shop + "/baskets/{id}/payment_instruments", (HttpContext c, string id) => baskets.AddPaymentInstrument(c, id));
            app.MapMethods(Shop + "/baskets/{id}/payment_instruments/{pi}", new[] { "PATCH" }, (HttpContext c, string id, string pi) => baskets.PatchPaymentInstrument(c, id, pi));
            app.MapDelete(Shop + "/baskets/{id}/payment_instruments/{pi}", (HttpContext c, string id, string pi) => baskets.DeletePaymentInstrument(c, id, pi));

            // orders
            app.MapPost(Shop + "/orders", H(c => baskets.PlaceOrder(c)));
            app.MapGet(Shop + "/orders/{no}", (HttpContext c, string no) => baskets.GetOrder(c, no));
            app.MapMethods(Shop + "/orders/{no}", new[] { "PATCH", "PUT" }, (HttpContext c, string no) => baskets.PatchOrder(c, no));
            app.MapPost(Shop + "/orders/{no}/notes", (HttpContext c, string no) => baskets.AddNote(c, no));
            app.MapDelete(Shop + "/orders/{no}/notes/{note}", (HttpContext c, string no, string note) => baskets.DeleteNote(c, no, note));
            app.MapPost(Shop + "/orders/{no}/payment_instruments", (HttpContext c, string no) => baskets.AddOrderPayment(c, no));
            app.MapMethods(Shop + "/orders/{no}/payment_instruments/{pi}", new[] { "PATCH" }, (HttpContext c, string no, string pi) => baskets.PatchOrderPayment(c, no, pi));
            app.MapDelete(Shop + "/orders/{no}/payment_instruments/{pi}", (HttpContext c, string no, string pi) => baskets.DeleteOrderPayment(c, no, pi));
            app.MapGet(Shop + "/orders/{no}/payment_methods", (HttpContext c, string no) => baskets.OrderPaymentMethods(c, no));
            app.MapPost(Shop + "/order_search", H(c => baskets.SearchOrders(c)));

            // catalog
            var catalog = new ShopCatalog(state, customers);
            app.MapGet(Shop + "/categories/{id}", (HttpContext c, string id) => catalog.Category(c, id));
            app.MapGet(Shop + "/products/{id}", (HttpContext c, string id) => catalog.Product(c, id));
            app.MapGet(Shop + "/products/{id}/{part}", (HttpContext c, string id, string part) => catalog.Product(c, id, part));
            app.MapGet(Shop + "/product_search", H(c => catalog.Search(c)));
            app.MapGet(Shop + "/product_search/{part}", (HttpContext c, string part) => catalog.Search(c, part));
            app.MapGet(Shop + "/search_suggestion", H(c => catalog.Suggestions(c)));
            app.MapGet(Shop + "/stores", H(c => catalog.Stores(c)));
            app.MapGet(Shop + "/stores/{id}", (HttpContext c, string id) => catalog.Store(c, id));
            app.MapGet(Shop + "/promotions", H(c => catalog.Promotions(c)));
            app.MapGet(Shop + "/promotions/{id}", (HttpContext c, string id) => catalog.Promotion(c, id));
            app.MapGet(Shop + "/product_lists", H(c => catalog.ProductLists(c)));
            app.MapGet(Shop + "/product_lists/{id}", (HttpContext c, string id) => catalog.ProductList(c, id));
            app.MapGet(Shop + "/product_lists/{id}/items", (HttpContext c, string id) => catalog.ProductListItems(c, id));
            app.MapGet(Shop + "/product_lists/{id}/items/{item}", (HttpContext c, string id, string item) => catalog.ProductListItem(c, id, item));
            app.MapPost(Shop + "/gift_certificate", H(c => catalog.GiftCertificate(c)));

            // content assets and the data API's content slots
            var content = new Content(state, customers);
            app.MapGet(Shop + "/content/{id}", (HttpContext c, string id) => content.Asset(c, id));
            app.MapPost("/s/-/dw/data/v20_4/sites/lpm_site/slot_configuration_search", H(c => content.SearchSlotConfigurations(c)));
            app.MapGet("/s/-/dw/data/v20_4/sites/lpm_site/slots/{slot}", (HttpContext c, string slot) => content.Slot(c, slot));

            // anything else under the shop root is a fault the SAL can read
            app.Map(Shop + "/{**rest}", H(c => Task.FromResult(new ShopFault(404, "ResourcePathNotFoundException", "No resource at " + c.Request.Method + " " + c.Request.Path).ToResult())));

            // integration API
            var integration = new Integration(state);
            var water = new WaterTesting(state, integration);
            app.MapGet(Mobile + "/appLaunch/v2", H(c => integration.AppLaunch(c)));
            app.MapGet(Mobile + "/poolProfiles/v1", H(c => integration.PoolProfiles(c)));
            app.MapGet(Mobile + "/poolProfile/v1/{id}", (HttpContext c, string id) => integration.PoolProfile(c, id));
            app.MapPut(Mobile + "/poolProfile/v1/{id}", (HttpContext c, string id) => integration.SavePoolProfile(c, id));
            app.MapPost(Mobile + "/poolProfile/v1", H(c => integration.CreatePoolProfile(c)));
            app.MapDelete(Mobile + "/poolProfile/v1", H(c => integration.DeletePoolProfile(c)));
            app.MapGet(Mobile + "/poolSanitizers/v1", H(c => integration.Sanitizers(c)));
            app.MapGet(Mobile + "/poolSurfaces/v1", H(c => integration.Surfaces(c)));
            app.MapGet(Mobile + "/poolTypes/v1", H(c => integration.Types(c)));
            app.MapGet(Mobile + "/home/v4", H(c => integration.Home(c)));
            app.MapGet(Mobile + "/notifications/v1", H(c => integration.Notifications(c)));
            app.MapPost(Mobile + "/notifications/v1/{id}", (HttpContext c, string id) => integration.UpdateNotification(c, id));
            app.MapGet(Mobile + "/memberRewards/v1", H(c => integration.Rewards(c)));
            app.MapGet(Mobile + "/memberDeals/v1", H(c => integration.Deals(c)));
            app.MapPost("/ws/rest/Omni/Loyalty/GetPerksProfile", H(c => integration.PerksProfile(c)));
            app.MapPost(Mobile + "/Loyalty/GetPerksHistory", H(c => integration.PerksHistory(c)));
            app.MapGet(Mobile + "/waterTesting/v2", H(c => water.Latest(c)));
            app.MapPost(Mobile + "/waterTesting/v2", H(c => water.Submit(c)));
            app.MapGet(Mobile + "/waterTesting/history/v2", H(c => water.History(c)));
            app.MapGet(Mobile + "/waterTestPDF/v1", H(c => water.Pdf(c)));

            var devices = new Devices(state, integration);
            app.MapGet(Mobile + "/devices/v1", H(c => devices.List(c)));
            app.MapGet(Mobile + "/devices/v1/{id}", (HttpContext c, string id) => devices.Get(c, id));
            app.MapPost(Mobile + "/devices/v1", H(c => devices.Save(c)));
            app.MapPut(Mobile + "/devices/v1/{id}", (HttpContext c, string id) => devices.Update(c, id));
            var storeTransactions = new StoreTransactions(state, integration);
            app.MapPost("/store-owned-transaction/query", H(c => storeTransactions.Query(c)));

            // Google Maps
            var maps = new GoogleMaps(state);
            app.MapGet("/maps/api/geocode/json", H(c => maps.Geocode(c)));
            app.MapGet("/maps/api/place/autocomplete/json", H(c => maps.Autocomplete(c)));
            app.MapGet("/maps/api/place/details/json", H(c => maps.Details(c)));

            // Yotpo
            var yotpo = new YotpoReviews(state);
            app.MapGet("/v1/widget/{key}/products/{id}/{what}", (HttpContext c, string key, string id, string what) => yotpo.Handle(c, key, id, what));
            app.MapGet("/products/{key}/{id}/bottomline", (HttpContext c, string key, string id) => yotpo.Handle(c, key, id, "bottomline"));

            // PayPal
            var paypal = new PayPal(state);
            app.MapPost("/v1/oauth2/token", H(c => paypal.Token(c)));
            app.MapPost("/v2/checkout/orders", H(c => paypal.CreateOrder(c)));
            app.MapGet("/v2/checkout/orders/{id}", (HttpContext c, string id) => paypal.GetOrder(c, id));
            app.MapPost("/v2/checkout/orders/{id}/capture", (HttpContext c, string id) => paypal.Capture(c, id));
            app.MapGet("/checkoutnow", H(c => paypal.Approve(c)));

            // the image host of products, categories, promotions and deals: one plain picture for every path
            app.MapGet("/{**path}", H(c => Wire.Bytes(PlainImage, "image/png"))).RequireHost("images.example");
        }

        /// <summary>A PNG of one grey pixel.</summary>
        private static readonly byte[] PlainImage = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGO4e/cuAAUyApjDDfqPAAAAAElFTkSuQmCC");

        // A handler taking only the context would bind as a RequestDelegate and drop its result;
        // these keep it a Delegate whose IResult is written.
        private static Delegate H(Func<HttpContext, Task<IResult>> handler) => handler;

        private static Delegate H(Func<HttpContext, IResult> handler) => handler;

        public async ValueTask DisposeAsync()
        {
            _proxy.Dispose();
            await _app.StopAsync();
            await _app.DisposeAsync();
            _authority.Dispose();
        }
    }
}
