/*
 * Sends a gift certificate code and pin and returns the matching gift certificate.
 */
namespace Ralmevik.SAL.Interfaces.Salesforce
{
    using System.Threading;
    using System.Threading.Tasks;

    using Ralmevik.DTO.Salesforce;

    public interface IGiftCertificateClient
    {
        Task<ClutchGiftCertificate> PostAsync(string gcCode, string gcPin, CancellationToken token = default(CancellationToken));
    }
}
