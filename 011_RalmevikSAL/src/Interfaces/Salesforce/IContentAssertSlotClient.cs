/*
 * Contract for reading content data: one asset by ID, details for several asset IDs at once, slot
 * configurations searched by slot, context and context ID, and global slots.
 */
using Ralmevik.DTO.Salesforce;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace Ralmevik.SAL.Interfaces.Salesforce
{
    public interface IContentAssertSlotClient
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<ContentAssertData> GetContentAsset(string assertID, CancellationToken token = default);

        /// <summary>
        /// Takes a list of IDs and returns a single ContentAssertDetailResponse for the whole set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<ContentAssertDetailResponse> GetContentMultipleAssetDetail(List<string> assertID, CancellationToken token = default);

        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<ContentSlotConfigurationSearchResult> GetContenSlotConfigurationSearch(string slotId, string context, string contextId, CancellationToken token = default);

        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<ContentGlobalSlotsResult> GetContentGlobalSlots(string globalSlots, CancellationToken token = default);
    }
}
