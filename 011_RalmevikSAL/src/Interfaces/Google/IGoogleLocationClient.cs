/*
 * Contract for getting GoogleCoordinates; the shown implementation returns default values when the
 * lookup finds nothing.
 */
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Ralmevik.DTO.Google;

namespace Ralmevik.SAL.Interfaces.Google
{
    public interface IGoogleLocationClient
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<GoogleCoordinates> GetLocationAsync(CancellationToken token = default);
    }
}
