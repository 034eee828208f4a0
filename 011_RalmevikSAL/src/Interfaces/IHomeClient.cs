/*
 * Fetches the data for the home page in a single cancellable call.
 */
namespace Ralmevik.SAL.Interfaces
{
    using System.Threading;
    using System.Threading.Tasks;

    using Ralmevik.DTO.Responses;

    public interface IHomeClient
    {
        Task<HomeResponse> GetHomePageDataAsync(CancellationToken token = default(CancellationToken));
    }
}
