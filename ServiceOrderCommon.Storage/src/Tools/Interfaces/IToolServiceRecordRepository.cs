/*
 * Defines the repository contract for ToolServiceRecord, inheriting the base order repository
 * members and adding one batch query for update views.
 */
using ServiceOrderCommon.Domain.Models.Tools;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;
using ServiceOrderCommon.Storage.Repositories.Tools.Views;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ServiceOrderCommon.Storage.Repositories.Tools.Interfaces
{
    public interface IToolServiceRecordRepository : IBaseOrderRepository<ToolServiceRecord>
    {
        /// <summary>
        /// Takes several ids in one call and returns their views together as a single list.
        /// </summary>
        Task<List<ToolServiceUpdateView>> GetToolServiceUpdateViewsAsync(int[] asrIds);
    }
}
