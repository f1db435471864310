/*
 * Reads tolerance rows of measurement points in three forms: entities for a group of point ids,
 * AutoMapper form views for a whole service order, or hand-built models for one point. All three
 * queries start from the base repository's Source and return lists, which are empty rather than
 * null when nothing matches.
 */
using AutoMapper.QueryableExtensions;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Helpers;
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Repositories.Interfaces.Measurements;
using Sydabex.Data.Views.Measurements;
using Sydabex.Entities.Measurements;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace Sydabex.Data.Repositories.Measurements
{
    internal sealed class MeasurementPointToleranceRepository : Repository<MeasurementPointTolerance>, IMeasurementPointToleranceRepository
    {
        public MeasurementPointToleranceRepository(DatabaseContext context) : base(context)
        {
        }

        public async Task<List<MeasurementPointTolerance>> GetMeasurementPointTolerancesAsync(int[] measurementPointIds)
        {
            // Contains on the array becomes an IN filter in SQL. For ids {3, 7}, the list holds
            // every tolerance of point 3 and of point 7, in no set order. An empty array gives an
            // empty list.
            return await Source
                        .Where(item => measurementPointIds.Contains(item.MeasurementPointId))
                        .ToListAsync();
        }

        public async Task<List<MeasurementPointToleranceFormView>> GetMeasurementPointToleranceFormViewsAsync(int serviceOrderId)
        {
            // Reaches the service order through point, set, batch and item, so the list holds the
            // tolerances of all points in that order.
            return await Source
                        .Where(item => item.MeasurementPoint.MeasurementSet.MeasurementBatch.ServiceOrderItem.ServiceOrderId == serviceOrderId)
                        .ProjectTo<MeasurementPointToleranceFormView>()
                        .ToListAsync();
        }

        public Task<List<MeasurementPointToleranceModel>> GetMeasurementPointToleranceRelatedModelsAsync(int measurementPointId)
        {
            // Renames Id to MeasurementPointToleranceId, and Minimum, Maximum and their raw forms
            // to Tolerance-prefixed names. EvaluationOrder is carried across, but no ordering is
            // applied here.
            return Source.Where(item => item.MeasurementPointId == measurementPointId)
                         .Select(item => new MeasurementPointToleranceModel
                         {
                             MeasurementPointId = item.MeasurementPointId,
                             MeasurementPointToleranceId = item.Id,
                             Precision = item.Precision,
                             AccuracyClass = item.AccuracyClass,
                             EvaluationOrder = item.EvaluationOrder,
                             ResolutionCount = item.ResolutionCount,
                             ToleranceMaximum = item.Maximum,
                             ToleranceMinimum = item.Minimum,
                             ToleranceMinimumRaw = item.MinimumRaw,
                             ToleranceMaximumRaw = item.MaximumRaw
                         })
                         .ToListAsync();
        }
    }
}
