/*
 * Contract for getting store-owned transactions by relate ID; StoreTransactionClient implements it
 * by posting the ID to a query endpoint.
 */
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Ralmevik.DTO.Responses;

namespace Ralmevik.SAL.Interfaces
{
    public interface IStoreTransactionClient
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<StoreTransactionsResponses> GetStoreTransactionsAsync(string relateId, CancellationToken token = default);
    }
}
