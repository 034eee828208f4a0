/*
 * Water-test calls against the Boomi base URL, each a thin forward to the base request or
 * file-download helper. Ids are passed as query parameters rather than path segments. Treatment
 * plans come back either from a GET or from a POST that submits a test. History takes a date
 * range, and the PDF variant writes to a caller-given file path instead of returning data. Member
 * and guest submissions share one endpoint and differ only in whether pool_profile_id is in the
 * query.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Ralmevik.DTO.Requests;
using Ralmevik.DTO.Responses;
using Ralmevik.SAL.Interfaces;

namespace Ralmevik.SAL.Clients
{
    public class WaterTestClient : RalmevikClient, IWaterTestClient
    {
        public WaterTestClient(IEnvironmentConfig configuration, ISecureStorageProvider secureStorage,
            IConnectionStatusProvider connectionStatusProvider) : base(configuration.BaseBoomiUrl, configuration,
            secureStorage, connectionStatusProvider)
        {
        }

        public Task<TreatmentPlanResponse> GetTreatmentPlanAsync(string poolProfileId,
            CancellationToken token = default)
        {
            var queryParams = new Dictionary<string, string>
            {
                { "pool_profile_id", poolProfileId }
            };

            return RequestDataAsync<TreatmentPlanResponse>(EndpointDefinitions.WaterTesting, HttpMethod.Get,
                queryParams: queryParams, token: token);
        }

        public Task GetTreatmentPlanPdfAsync(string poolProfileId, string resultId,
            string downloadPathWithFileNameAndExtension, CancellationToken token = default)
        {
            var queryParams = new Dictionary<string, string>
            {
                { "pool_profile_id", poolProfileId },
                { "results_id", resultId }
            };

            // Completion of the returned task is the only result; the file itself lands at the
            // given full path, including name and extension.
            return DownloadFileAsync(EndpointDefinitions.TreatmentPlanPdf, downloadPathWithFileNameAndExtension,
                queryParams: queryParams, cancellationToken: token);
        }

        public Task<WaterTestHistoryResponse> GetWaterTestHistoryAsync(string poolProfileId, DateTime startDate,
            DateTime endDate, CancellationToken token = default)
        {
            var queryParams = new Dictionary<string, string>
            {
                { "pool_profile_id", poolProfileId },
                { "start_date", startDate.ToString("yyyyMMdd HHmmss.fff") },
                { "end_date", endDate.ToString("yyyyMMdd HHmmss.fff") }
            };

            return RequestDataAsync<WaterTestHistoryResponse>(EndpointDefinitions.WaterTestHistory, HttpMethod.Get,
                queryParams: queryParams, token: token);
        }

        public Task<TreatmentPlanResponse> SubmitWaterTestAsync(WaterTestRequest request,
            CancellationToken token = default)
        {
            // Reads request.PoolProfileId up front, so request must not be null. The same object
            // is also sent as the POST body.
            var queryParams = new Dictionary<string, string>
            {
                {"pool_profile_id", request.PoolProfileId}
            };
            
            return RequestDataAsync<TreatmentPlanResponse>(EndpointDefinitions.WaterTesting,
                HttpMethod.Post, queryParams: queryParams, body: request, token: token);
        }

        public Task<TreatmentPlanResponse> SubmitWaterTestGuestAsync(WaterTestGuestRequest request, CancellationToken token = default)
        {
            // No query parameter is added here; only the guest request body is sent.
            return RequestDataAsync<TreatmentPlanResponse>(EndpointDefinitions.WaterTesting,
                HttpMethod.Post, body: request, token: token);
        }
    }
}
