/*
 * Wraps the Google geolocation client for place lookups: geocoding by place id, autocomplete
 * predictions for an address query, and place details flattened into the app's Address model.
 * Geocode and prediction results are passed through as returned, while GetPlaceDetailsAsync maps
 * the address components field by field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.DTO;
using Ralmevik.DTO.Google;
using Ralmevik.SAL.Interfaces.Google;
using Microsoft.Extensions.Caching.Memory;

namespace Ralmevik.Core.Services
{
    public class GeolocationService : BaseService, IGeolocationService
    {
        protected readonly IGeolocationClient GeolocationClient;

        public GeolocationService(
            IGoogleApi googleApi, IRootStore rootStore, IMemoryCache memoryCache
        ) : base(rootStore, memoryCache)
        {
            GeolocationClient = googleApi.GeolocationClient;
        }

        public Task<PlaceGeocodeResult> GetPlaceGeocodeAsync(string placeId, CancellationToken token = default)
        {
            return GeolocationClient.GetPlaceGeocodeAsync(placeId);
        }

        public async Task<List<Prediction>> GetPlacePredictionsAsync(string addressQuery, string[] types,
            CancellationToken token = default)
        {
            return (await GeolocationClient.GetPlacePredictionsAsync(addressQuery, types)).Predictions;
        }
        
        public async Task<Address> GetPlaceDetailsAsync(string placeId, CancellationToken token)
        {
            var resultDetails = await GeolocationClient.GetPlaceDetailsAsync(placeId);

            var addLine1Builder = new System.Text.StringBuilder();
            
            // A component can carry several types, and each type is matched case-insensitively; a
            // later component with the same type overwrites City, State, ZipCode or Country, and
            // unknown types are ignored.
            var addressObject = resultDetails.Result.AddressComponents.Aggregate(new Address(), (res, ad) =>
            {
                foreach (var type in ad.Types)
                {
                    var shortName = ad.ShortName;

                    switch (type.ToLower())
                    {
                        case "street_number":
                        case "route":
                            // Street number and route are appended in the order the components
                            // arrive, each followed by a space, so "12" then "Main St" gives "12
                            // Main St ".
                            addLine1Builder.Append(shortName + " ");
                            break;
                        case "locality":
                            res.City = shortName;
                            break;
                        case "administrative_area_level_1":
                            res.State = shortName;
                            break;
                        case "postal_code":
                            res.ZipCode = shortName;
                            break;
                        case "country":
                            res.Country = shortName;
                            break;
                    }
                }

                return res;
            });

            // The trailing space is trimmed here; with no street components the line is an empty
            // string.
            addressObject.Address_1 = addLine1Builder.ToString().TrimEnd();
            
            return addressObject;
        }
    }
}
