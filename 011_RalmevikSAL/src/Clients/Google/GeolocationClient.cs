/*
 * Wraps the Google place endpoints behind IGeolocationClient. Each method fills a dictionary of
 * query parameters and, where needed, an array of path segments, then hands them to the inherited
 * RequestDataAsync as a GET with no body, passing the caller's cancellation token through.
 * Predictions and details share the EndpointDefinitions.Place endpoint and differ only by their
 * path segment. Geocoding uses its own endpoint with no segments.
 */
namespace Ralmevik.SAL.Clients.Google
{
    using System.Collections.Generic;
    using System.Net.Http;
    using System.Threading;
    using System.Threading.Tasks;

    using global::Ralmevik.DTO.Google;
    using global::Ralmevik.SAL.Interfaces;
    using global::Ralmevik.SAL.Interfaces.Google;

    public class GeolocationClient : GoogleClient, IGeolocationClient
    {
        private const string PlaceId = "place_id";
        private const string Query = "input";
        private const string Types = "types";
        private const string Components = "components";
        private const string AutoCompleteSegment = "autocomplete";
        private const string Details = "details";
        /// <summary>
        /// Added as the components value on every prediction request, so predictions are always
        /// filtered by this country component whatever the caller passes.
        /// </summary>
        private const string USComponentFilter = "country:us";

        public GeolocationClient(
            IEnvironmentConfig configuration,
            ISecureStorageProvider secureStorage,
            IConnectionStatusProvider connectionStatusProvider)
            : base(configuration, secureStorage, connectionStatusProvider)
        {
        }

        public Task<PlaceGeocodeResult> GetPlaceGeocodeAsync(string placeId, CancellationToken token = default(CancellationToken))
        {
            var queryParams = new Dictionary<string, string>
            {
                {PlaceId, placeId}
            };

            // The two nulls are the path segments and the request body, since the PlaceGeocode
            // endpoint needs only the place id query parameter.
            return RequestDataAsync<PlaceGeocodeResult>(
                EndpointDefinitions.PlaceGeocode,
                HttpMethod.Get,
                null,
                queryParams,
                null,
                token);
        }

        public Task<PlacePredictionsResult> GetPlacePredictionsAsync(string query, string[] types, CancellationToken token = default(CancellationToken))
        {
            // Types are joined with commas, so ["address", "geocode"] is sent as "address,geocode"
            // and an empty array as an empty string; string.Join throws ArgumentNullException if
            // types is null.
            var queryParams = new Dictionary<string, string>
            {
                { Query, query },
                { Types, string.Join(",", types) },
                { Components, USComponentFilter}
            };
            // This segment is what separates a prediction call from a details call, because both
            // target EndpointDefinitions.Place.
            var segments = new []
            {
                AutoCompleteSegment
            };

            return RequestDataAsync<PlacePredictionsResult>(
                EndpointDefinitions.Place,
                HttpMethod.Get,
                segments,
                queryParams,
                null,
                token);
        }

        public Task<PlaceDetailsResult> GetPlaceDetailsAsync(string placeId, CancellationToken token = default(CancellationToken))
        {
            var queryParams = new Dictionary<string, string>
            {
                {PlaceId, placeId}
            };
            // The details segment selects the details call on the shared Place endpoint, with the
            // place id sent as a query parameter.
            var segments = new[]
            {
                Details
            };

            return RequestDataAsync<PlaceDetailsResult>(
                EndpointDefinitions.Place,
                HttpMethod.Get,
                segments,
                queryParams,
                null,
                token);
        }
    }
}
