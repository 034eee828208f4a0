/*
 * Contract for getting a DemandWareToken asynchronously, with optional cancellation.
 */
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Ralmevik.DTO.Demandware;

namespace Ralmevik.SAL.Interfaces.Demandware
{
    public interface IAuthorizationClient
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<DemandWareToken> GetAuth(CancellationToken token = default);
    }
}
