/*
 * Contract for marking one order as exported by ID. It returns a bare Task, so callers learn of
 * failure only through exceptions.
 */
using Ralmevik.DTO.Demandware;
using Ralmevik.DTO.Responses;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace Ralmevik.SAL.Interfaces.Salesforce
{
    public interface IDemandWareOrdersClient
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task UpdateExportStatus(string orderId, CancellationToken token = default);
    }
}
