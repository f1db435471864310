/*
 * Declares tool service record data access, adding one asynchronous query that turns an array of
 * asrIds into tool service update views.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Views.Measurements;
using Sydabex.Entities.Assets;

namespace Sydabex.Data.Repositories.Interfaces.Assets
{
    public interface IToolServiceRecordRepository : IRepository<ToolServiceRecord>
    {
        Task<List<ToolServiceUpdateView>> GetToolServiceUpdateViewsAsync(int[] asrIds);
    }
}
