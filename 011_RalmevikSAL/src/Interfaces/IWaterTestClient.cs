/*
 * Sends water tests and reads treatment results for a pool profile. Signed-in and guest tests each
 * have their own request type, and both return a treatment plan.
 */
namespace Ralmevik.SAL.Interfaces
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;

    using Ralmevik.DTO.Requests;
    using Ralmevik.DTO.Responses;

    public interface IWaterTestClient
    {
        Task<TreatmentPlanResponse> SubmitWaterTestAsync(WaterTestRequest request, CancellationToken token = default(CancellationToken));

        Task<TreatmentPlanResponse> SubmitWaterTestGuestAsync(WaterTestGuestRequest request, CancellationToken token = default(CancellationToken));

        Task<TreatmentPlanResponse> GetTreatmentPlanAsync(string poolProfileId, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// History is bounded by startDate and endDate, both passed as DateTime values.
        /// </summary>
        Task<WaterTestHistoryResponse> GetWaterTestHistoryAsync(string poolProfileId, DateTime startDate, DateTime endDate, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// The PDF is written to the given file path rather than returned, so the Task has no
        /// result. The path must include the file name and extension.
        /// </summary>
        Task GetTreatmentPlanPdfAsync(
                string poolProfileId,
                string resultId,
                string downloadPathWithFileNameAndExtension,
                CancellationToken token = default(CancellationToken));
    }
}
