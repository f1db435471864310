/*
 * Declares six schedule-related Get calls. Each takes a SyncRequest body, token and domain, and
 * returns a RestResponse around a list of its own response type.
 */
using Sydabex.Http.Rest;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Models;
using Sydabex.Sync.Models.Responses.Schedules;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Interfaces
{
    public interface IScheduleService
    {
        /// <summary>
        /// Unlike the other DataRequest interfaces, no method here takes a CancellationToken.
        /// Callers cannot cancel these calls through this contract.
        /// </summary>
        Task<RestResponse<List<ServiceScheduleResponse>>> GetServiceSchedulesAsync(SyncRequest body, string token, string domain);
        Task<RestResponse<List<ScheduleCategoryResponse>>> GetScheduleCategoriesAsync(SyncRequest body, string token, string domain);
        Task<RestResponse<List<ServiceScheduleSegmentResponse>>> GetServiceScheduleSegmentsAsync(SyncRequest body, string token, string domain);
        Task<RestResponse<List<AssetServiceScheduleResponse>>> GetAssetServiceSchedulesAsync(SyncRequest body, string token, string domain);
        Task<RestResponse<List<ServiceScheduleOptionResponse>>> GetServiceScheduleOptionsAsync(SyncRequest body, string token, string domain);
        Task<RestResponse<List<SegmentEmployeeResponse>>> GetSegmentEmployeesAsync(SyncRequest body, string token, string domain);
    }
}
