/*
 * Fetches promotions from the Promotions endpoint in three ways: filtered by campaign with an
 * optional date range, looked up by one id, or looked up by several ids packed into a single
 * segment. Dates are converted to universal time and formatted to minute precision before they go
 * into the query.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Ralmevik.DTO.Salesforce;
using Ralmevik.SAL.Clients;
using Ralmevik.SAL.Exceptions;
using Ralmevik.SAL.Extensions;
using Ralmevik.SAL.Interfaces;

namespace Ralmevik.SAL.Salesforce
{
    public class PromotionsClient : SalesforceClient, IPromotionsClient
    {
        #region Query Parameter Constants

        private const string CampaignId = "campaign_id";
        private const string Currency = "currency";
        private const string Locale = "locale";
        private const string StartDate = "start_date";
        private const string EndDate = "end_date";

        #endregion

        public PromotionsClient(IEnvironmentConfig configuration, ISecureStorageProvider secureStorage, 
            IConnectionStatusProvider connectionStatusProvider) : base(configuration, secureStorage, connectionStatusProvider)
        {
            // Empty
        }
        
        public Task<PromotionResult> GetPromotionsAsync(string campaignId, DateTime? startDate = null, 
            DateTime? endDate = null, string? currency = null, CancellationToken token = default)
        {
            // campaign_id and currency are added even when they are null; each date is added only
            // when supplied, so an open-ended range simply leaves out start_date or end_date.
            var query = new Dictionary<string, string>
            {
                {CampaignId, campaignId}, 
                {Currency, currency}
            };

            if (startDate.HasValue)
            {
                // ToUniversalTime treats Local and Unspecified values as local time and leaves Utc
                // values unchanged; the format drops seconds and appends a literal Z.
                query.Add(StartDate, startDate.Value.ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mmZ"));
            }

            if (endDate.HasValue)
            {
                // Uses the same conversion and format as the start date, so both ends of the range
                // share one time basis.
                query.Add(EndDate, endDate.Value.ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mmZ"));
            }

            return RequestDataAsync<PromotionResult>(EndpointDefinitions.Promotions, HttpMethod.Get,
                queryParams: query, token: token);
        }

        public Task<Promotion> GetPromotionsByIdAsync(string id, string? locale = null, CancellationToken token = default)
        {
            var query = new Dictionary<string, string>
            {
                {Locale, locale}
            };

            return RequestDataAsync<Promotion> (EndpointDefinitions.Promotions, HttpMethod.Get, new[] { id }, query, token: token);
        }

        public Task<PromotionResult> GetPromotionsByIdsAsync(List<string> ids, string? locale = null, CancellationToken token = default)
        {
            var query = new Dictionary<string, string>
            {
                {Locale, locale}
            };

            // ids [a, b] become the single segment (a,b), as in the other by-ids lookups.
            var idString = string.Join(",", ids);
            var idWithWhiteSpace = "(" + idString + ")";

            return RequestDataAsync<PromotionResult> (EndpointDefinitions.Promotions, HttpMethod.Get,
                new[] { idWithWhiteSpace }, query, token: token);
        }
    }
}
