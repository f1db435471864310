/*
 * Reads the tool ranges linked to one measurement point. Each link row is flattened, together with
 * details of its range and that range's parameter, into a MeasurementPointToolRangeModel.
 */
using System.Linq;
using System.Threading.Tasks;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Repositories.Interfaces.Measurements;
using Sydabex.Entities.Measurements;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Lib.Models.Measurements;

namespace Sydabex.Data.Repositories.Measurements
{
    internal sealed class MeasurementPointToolRangeRepository : Repository<MeasurementPointToolRange>, IMeasurementPointToolRangeRepository
    {
        public MeasurementPointToolRangeRepository(DatabaseContext context) : base(context)
        {
        }

        public Task<List<MeasurementPointToolRangeModel>> GetMeasurementPointToolRangeRelatedModelsAsync(int measurementPointId)
        {
            // ToolRange and its Parameter are reached inside the Select, so the database joins
            // them and fills title, bounds, mode and unit of measure in one query.
            // MeasurementToolType and ToolRangeId come from the link row itself. A point with no
            // linked ranges gives an empty list.
            return Source.Where(item => item.MeasurementPointId == measurementPointId)
                         .Select(mptr => new MeasurementPointToolRangeModel
                         {
                             MeasurementPointId = mptr.MeasurementPointId,
                             MeasurementToolType = mptr.MeasurementToolType,
                             ToolRangeId = mptr.ToolRangeId,
                             ToolRangeTitle = mptr.ToolRange.RangeTitle,
                             ToolRangeMin = mptr.ToolRange.RangeMin,
                             ToolRangeMax = mptr.ToolRange.RangeMax,
                             ToolRangeMode = mptr.ToolRange.RangeMode,
                             UnitOfMeasure = mptr.ToolRange.Parameter.UnitOfMeasure
                         })
                         .ToListAsync();
        }
    }
}
