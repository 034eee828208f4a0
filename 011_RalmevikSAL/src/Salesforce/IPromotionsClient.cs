/*
 * Declares async promotion lookups by campaign, optionally bounded by start and end dates and
 * currency, or by one id or a list of ids.
 */
using Ralmevik.DTO.Salesforce;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Ralmevik.SAL.Salesforce
{
	public interface IPromotionsClient
	{
		Task<PromotionResult> GetPromotionsAsync(string campaignId, DateTime? startDate = null, DateTime? endDate = null, string currency = null, CancellationToken token = default);
		Task<Promotion> GetPromotionsByIdAsync(string id, string locale = null, CancellationToken token = default);
		/// <summary>
		/// A batch lookup yields one PromotionResult for the whole list, unlike the single
		/// Promotion from the by-id method.
		/// </summary>
		Task<PromotionResult> GetPromotionsByIdsAsync(List<string> ids, string locale = null, CancellationToken token = default);
	}
}
