/*
 * Calls the PayPal REST API through one shared HttpClient to get an OAuth client-credentials
 * token, create a checkout order from the server-side checkout state, and capture an order.
 * CreateOrder and CaptureOrder each fetch a fresh token first: GetAccessTokenAsync clears the
 * default headers and sets Basic auth, then the caller swaps in a Bearer header and Prefer.
 * Because these headers live on the shared client, that order matters, and concurrent calls share
 * header state. A non-success status throws an Exception naming the status code.
 */
using Ralmevik.SAL;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Flurl;
using Newtonsoft.Json;
using System.Collections.Generic;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models.ModelState;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.DTO.Salesforce;

/// <summary>
/// Implements the paypal api as per https://developer.paypal.com/docs/api/overview/ and
/// https://developer-paypal-com.global.ssl.fastly.net/studio/checkout/standard/externalfundingandvaultingsample
/// </summary>
public class PayPalApiService
{
    private readonly HttpClient _httpClient;
    /// <summary>
    /// Overwritten on every token request and used by the order calls right after it.
    /// </summary>
    private string _accessToken;
    private readonly string _clientId;
    private readonly string _clientSecret;

    private readonly string _apiBaseUrl;


    Ralmevik.SAL.IEnvironmentConfig _configuration;

    public PayPalApiService(Ralmevik.SAL.IEnvironmentConfig configuration)
    {
        _configuration = configuration;

        _httpClient = new HttpClient();
        _clientId = configuration.PayPalConfig.PayPalClientId;
        _clientSecret = configuration.PayPalConfig.PayPalClientSecret;
        _apiBaseUrl = configuration.PayPalConfig.PayPalApiBaseUrl;
    }

    public async Task GetAccessTokenAsync()
    {
        // Basic credentials are the Base64 of the UTF-8 bytes of clientId:clientSecret.
        var credentials = $"{_clientId}:{_clientSecret}";
        var authHeader = "Basic " + Convert.ToBase64String(
            System.Text.Encoding.UTF8.GetBytes(credentials)
        );

        // Clearing drops the Bearer and Prefer headers of an earlier order call, which is why
        // CreateOrder can add Prefer without removing it first.
        _httpClient.DefaultRequestHeaders.Clear();
        _httpClient.DefaultRequestHeaders.Add("Authorization", authHeader);
        _httpClient.DefaultRequestHeaders.Add("Accept", "application/json");

        // StringContent defaults to text/plain, so the type is replaced with the form encoding the
        // OAuth token endpoint expects.
        var content = new StringContent("grant_type=client_credentials");
        content.Headers.ContentType = MediaTypeHeaderValue.Parse("application/x-www-form-urlencoded");

        var response = await _httpClient.PostAsync(
            Url.Combine(_apiBaseUrl, "/v1/oauth2/token"),
            content
        );

        var responseContent = await response.Content.ReadAsStringAsync();
        if (!response.IsSuccessStatusCode)
        {
            throw new Exception($"Failed to get PayPal token: {response.StatusCode}");
        }

        var tokenResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<dynamic>(responseContent);
        _accessToken = tokenResponse.access_token;
    }

    /// <summary>
    /// Creates an order and returns the approvalUrl and currency code
    /// </summary>
    public async Task<(string orderId, string approvalUrl, string currencyCode)> CreateOrder(IModelState<CheckoutState> _checkoutState, string currencyCode)
    {

        // The checkout state is refreshed from the server first; the string from GetToken is then
        // posted unchanged as the JSON order body.
        await _checkoutState.ReadFromServerAsync();

        var orderRequest = await _checkoutState.GetToken();

        await GetAccessTokenAsync(); // Ensure token is set
        // Replaces the Basic Authorization header that GetAccessTokenAsync added.
        _httpClient.DefaultRequestHeaders.Authorization =
            new AuthenticationHeaderValue("Bearer", _accessToken);
        // Asks PayPal to return the full order, including the links read below.
        _httpClient.DefaultRequestHeaders.Add("Prefer", "return=representation");

        var content = new StringContent(orderRequest, System.Text.Encoding.UTF8, "application/json");

        var response = await _httpClient.PostAsync(
            Url.Combine(_apiBaseUrl, "/v2/checkout/orders"),
            content
        );

        var responseContent = await response.Content.ReadAsStringAsync();
        if (!response.IsSuccessStatusCode)
        {
            throw new Exception($"Failed to create order: {response.StatusCode}");
        }

        var order = Newtonsoft.Json.JsonConvert.DeserializeObject<dynamic>(responseContent);

        // Only approvalUrl comes from the response: orderId is null and currencyCode is the
        // caller's own argument.
        return (
            null,
            (string)order.links[1].href, // Approval URL is second link
            currencyCode
        );
    }

    public async Task<PayPalApiService.Order> CaptureOrder(string orderId)
    {
        await GetAccessTokenAsync();

        _httpClient.DefaultRequestHeaders.Authorization =
            new AuthenticationHeaderValue("Bearer", _accessToken);
        // Removing before adding keeps a single Prefer value.
        _httpClient.DefaultRequestHeaders.Remove("Prefer");
        _httpClient.DefaultRequestHeaders.Add("Prefer", "return=representation");

        var content = new StringContent("{}", System.Text.Encoding.UTF8, "application/json");

        var response = await _httpClient.PostAsync(
            Url.Combine(_apiBaseUrl, $"/v2/checkout/orders/{orderId}/capture"),
            content
        );

        var responseContent = await response.Content.ReadAsStringAsync();
        if (!response.IsSuccessStatusCode)
        {
            throw new Exception($"Failed to capture order: {response.StatusCode}");
        }

        // The dynamic fields convert to string at run time; payer?. leaves PayerId null when the
        // response has no payer.
        var orderResponse = JsonConvert.DeserializeObject<dynamic>(responseContent);

        // Convert dynamic to Order class
        return new PayPalApiService.Order
        {
            Id = orderResponse.id,
            Intent = orderResponse.intent,
            Status = orderResponse.status,
            Payer = new PayPalApiService.Payer
            {
                PayerId = orderResponse.payer?.payer_id
            }
        };
    }

    /// <summary>
    /// Holds only the capture-response fields that CaptureOrder maps.
    /// </summary>
    public class Order
    {
        public string Id { get; set; }
        public string Intent { get; set; }
        public string Status { get; set; }
        public Payer Payer { get; set; }
    }

    public class Payer
    {
        public string PayerId { get; set; }
    }
}
