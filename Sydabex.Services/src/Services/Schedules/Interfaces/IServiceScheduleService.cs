/*
 * Declares awaitable reads of service schedules, their segments and next tasks, keyed by order
 * item id or by schedule id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Core.Lib.Models;
using Sydabex.Data.Views.Schedules;

namespace Sydabex.Services.Services.Schedules.Interfaces
{
    public interface IServiceScheduleService
    {
        Task<List<ServiceScheduleView>> GetServiceScheduleViewsAsync(int serviceOrderItemId);
        Task<List<ServiceSegmentView>> GetServiceSegmentViewsAsync(int serviceScheduleId);
        /// <summary>
        /// Needs both the order item id and the schedule id, unlike the single-key members around
        /// it.
        /// </summary>
        Task<List<NextServiceTaskView>> GetNextServiceTaskViewsAsync(int serviceOrderItemId, int serviceScheduleId);
        /// <summary>
        /// Schedule and segment lists come back as CoreListItem pairs typed string and int.
        /// </summary>
        Task<List<CoreListItem<string, int>>> GetScheduleListAsync(int serviceOrderItemId);
        Task<List<ScheduleSegmentShortInfo>> GetScheduleSegmentShortInfoListAsync(int serviceScheduleId);
        Task<List<CoreListItem<string, int>>> GetScheduleSegmentsAsync(int serviceScheduleId);
    }
}
