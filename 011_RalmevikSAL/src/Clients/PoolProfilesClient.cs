/*
 * Wraps pool-profile endpoints on the Boomi base URL. Each method forwards straight to the base
 * RequestDataAsync helper and returns its task without awaiting. Reads go out as GET, and a single
 * profile is addressed by putting its id in the path. Create, update and delete share the
 * PoolProfile endpoint and differ in HTTP method and in where the id goes. The lookup lists for
 * sanitizers, surfaces and pool types are plain GETs with no parameters.
 */
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Ralmevik.DTO;
using Ralmevik.DTO.Responses;
using Ralmevik.SAL.Interfaces;

namespace Ralmevik.SAL.Clients
{
    public class PoolProfilesClient : RalmevikClient, IPoolProfilesClient
    {
        public PoolProfilesClient(IEnvironmentConfig configuration, ISecureStorageProvider secureStorage,
            IConnectionStatusProvider connectionStatusProvider) : base(configuration.BaseBoomiUrl, configuration,
            secureStorage, connectionStatusProvider)
        {
        }

        public Task<AppLaunchResponse> GetAppLaunchAsync(CancellationToken token = default)
        {
            return RequestDataAsync<AppLaunchResponse>(EndpointDefinitions.AppLaunch, HttpMethod.Get, token: token);
        }

        public Task<PoolProfileListResponse> GetPoolProfileListAsync(CancellationToken token = default)
        {
            return RequestDataAsync<PoolProfileListResponse>(EndpointDefinitions.PoolProfiles, HttpMethod.Get,
                token: token);
        }

        public Task<PoolProfileResponse> GetPoolProfileAsync(string poolProfileId, CancellationToken token = default)
        {
            // The id becomes the only extra path segment after the endpoint resource, the same as
            // in Save.
            return RequestDataAsync<PoolProfileResponse>(EndpointDefinitions.PoolProfile, HttpMethod.Get,
                new[] { poolProfileId }, token: token);
        }

        public Task<PoolProfile> SavePoolProfileAsync(PoolProfile poolProfile, CancellationToken token = default)
        {
            // Reads poolProfile.Id before sending, so poolProfile must not be null. The id goes in
            // the path and the whole object becomes the PUT body.
            return RequestDataAsync<PoolProfile>(EndpointDefinitions.PoolProfile, HttpMethod.Put, new[] { poolProfile.Id }, body: poolProfile, token: token);
        }

        public Task<PoolProfile> CreatePoolProfileAsync(PoolProfile poolProfile, CancellationToken token = default)
        {
            // Unlike Save, no path segment is added: a new profile is sent as the POST body alone.
            return RequestDataAsync<PoolProfile>(EndpointDefinitions.PoolProfile, HttpMethod.Post, body: poolProfile,
                token: token);
        }

        public Task DeletePoolProfileAsync(string poolProfileId, CancellationToken token = default)
        {
            // The id is sent in the body rather than the path, as an anonymous object whose one
            // property is named poolProfileId. This untyped overload returns no payload.
            return RequestDataAsync(EndpointDefinitions.PoolProfile, HttpMethod.Delete, body: new { poolProfileId },
                token: token);
        }

        public Task<PoolSanitizersResponse> GetSanitizersAsync(CancellationToken token = default)
        {
            return RequestDataAsync<PoolSanitizersResponse>(EndpointDefinitions.PoolSanitizers, HttpMethod.Get,
                token: token);
        }

        public Task<PoolSurfacesResponse> GetSurfacesAsync(CancellationToken token = default)
        {
            return RequestDataAsync<PoolSurfacesResponse>(EndpointDefinitions.PoolSurfaces, HttpMethod.Get,
                token: token);
        }

        public Task<PoolTypesResponse> GetPoolTypesAsync(CancellationToken token = default)
        {
            return RequestDataAsync<PoolTypesResponse>(EndpointDefinitions.PoolTypes, HttpMethod.Get,
                token: token);
        }
    }
}
