/*
 * Extends the MeasurementPointToolRange repository with one query that returns
 * MeasurementPointToolRangeModel lists for a single measurement point id.
 */
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Entities.Measurements;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Interfaces.Measurements;

public interface IMeasurementPointToolRangeRepository : IRepository<MeasurementPointToolRange>
{
    Task<List<MeasurementPointToolRangeModel>> GetMeasurementPointToolRangeRelatedModelsAsync(int measurementPointId);
}
