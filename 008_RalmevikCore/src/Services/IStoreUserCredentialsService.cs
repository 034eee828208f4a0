/*
 * Contract for storing, reading back and removing a single set of RalmevikCredentials, all
 * asynchronously.
 */
using System.Threading.Tasks;
using Ralmevik.Core.Models;

namespace Ralmevik.Core.Services
{
    public interface IStoreUserCredentialsService
    {
        Task StoreAsync(RalmevikCredentials ralmevikCredentials);
        Task<RalmevikCredentials> GetStoredRalmevikCredentialsAsync();
        Task RemoveAsync();
    }
}
