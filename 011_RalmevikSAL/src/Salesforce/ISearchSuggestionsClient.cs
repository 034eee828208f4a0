/*
 * Declares a single async call that returns search suggestions for a query, ten by default.
 */
using Ralmevik.DTO.Salesforce;
using System.Threading;
using System.Threading.Tasks;

namespace Ralmevik.SAL.Salesforce
{
	public interface ISearchSuggestionsClient
	{
		Task<SuggestionResult> GetSearchSuggestion(string q, int count = 10, string currency = null, string locale = null, CancellationToken token = default);
	}
}
