/*
 * Marks a storefront order as exported by POSTing a small JSON export_status payload to the shop
 * API orders endpoint, authorized through SetAuth.
 */
using Ralmevik.DTO;
using Ralmevik.DTO.Salesforce;
using Ralmevik.DTO.Responses;
using Ralmevik.SAL.Interfaces;
using Ralmevik.SAL.Interfaces.Salesforce;
using Flurl;
using Flurl.Http;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Ralmevik.DTO.Demandware;
using System.Net.Http;
using Ralmevik.DTO.Requests;

namespace Ralmevik.SAL.Clients.Salesforce
{
    public class DemandWareOrdersClient : SalesforceClient, IDemandWareOrdersClient
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task UpdateExportStatus(string orderId, CancellationToken token = default)
        {
            // Serializes to a nested object with the status "exported" under export_status.
            ExportStatus status = new ExportStatus
            {
                export_status = new ExportStatusValues
                {
                    status = "exported"
                }
            };
            var content = new StringContent(status.ToJson(), System.Text.Encoding.UTF8, "application/json");
            var url = $"{GetUrl()}s-sflex/to_MainStore/dw/shop/v21_3/orders/{orderId}";
            var request = await new Url(url).SetAuth(token);
            // Flurl throws on a non-success status, so a failure reaches the caller as an
            // exception.
            var orderResults = await request.WithTimeout(DefaultTimeout).PostAsync(content);
        }
    }
}
