/*
 * Queries and removes MeasurementPointToolRange rows through the inherited Source query. Rows are
 * filtered by measurement point, tool type, their own id, or the batch reached through the point's
 * measurement set. Some methods project rows into ToolRangeParameterView or ToolRangeAttributeView
 * instead of returning entities. The attribute view joins this repository's rows with the
 * ToolRangeAttributeRepository source from the injected unit of work, and the whole join is
 * composed as one query before ToListAsync runs it.
 */
using MeasurementCommon.Domain.Models.Measurements;
using Measurement.Storage.Repositories.Base;
using MeasurementCommon.Storage.Repositories.Measurements.Interfaces;
using Microsoft.EntityFrameworkCore;
using Measurement.Storage.Persistence.Context;
using Sydabex.Core.Shared.Models.Tools;
using Sydabex.Core.Lib.Enums;
using System.Collections.Generic;
using System.Threading.Tasks;
using MeasurementCommon.Storage.Persistence.Uow;
using Sydabex.Core.Shared.Models.Attributes;
using System.Linq;

namespace Measurement.Storage.Repositories.Measurements
{
    public class MeasurementPointToolRangeRepository : BaseMeasurementRepository<MeasurementPointToolRange>, IMeasurementPointToolRangeRepository
    {
        /// <summary>
        /// Used only to reach the tool range attribute source for the join in
        /// GetPointToolRangeAttributeViewsAsync.
        /// </summary>
        private readonly IMeasurementUnitOfWork _uow;
        public MeasurementPointToolRangeRepository(IMeasurementUnitOfWork uow, MeasurementDbContext context) : base(context)
        {
            _uow = uow;
        }

        public Task<List<MeasurementPointToolRange>> GetByMeasurementPointIdAsync(int measurementPointId, MeasurementToolType measurementToolType)
        {
            return Source
                .Where(item => item.MeasurementPointId == measurementPointId)
                .Where(item => (int)item.MeasurementToolType == (int)measurementToolType)
                .ToListAsync();
        }

        public Task<List<MeasurementPointToolRange>> GetByMeasurementPointIdsAsync(int[] measurementPointIds, MeasurementToolType measurementToolType)
        {
            return Source
                .Where(item => measurementPointIds.Contains(item.MeasurementPointId))
                .Where(item => (int)item.MeasurementToolType == (int)measurementToolType)
                .ToListAsync();
        }

        public Task<List<MeasurementPointToolRange>> GetByMeasurementPointIdsAsync(int[] measurementPointIds)
        {
            return Source.Where(item => measurementPointIds.Contains(item.MeasurementPointId)).ToListAsync();
        }

        /// <summary>
        /// Projects inside the query, so only the five listed columns are read and no entities are
        /// returned.
        /// </summary>
        public async Task<List<ToolRangeParameterView>> GetToolRangeParameterViewsAsync(int measurementPointId)
        {
            return await Source.Where(item => item.MeasurementPointId == measurementPointId).Select(item => new ToolRangeParameterView
            {
                MeasurementPointId = item.MeasurementPointId,
                ToolRangeId = item.ToolRangeId,
                MeasurementToolType = item.MeasurementToolType,
                ToolResolution = item.ToolResolution,
                ToolUncertainty = item.ToolUncertainty
            }).ToListAsync();
        }

        public Task<List<MeasurementPointToolRange>> GetMeasurementPointToolRangesAsync(int[] measurementPointToolRangeIds)
        {
            return Source
                .Where(item => measurementPointToolRangeIds.Contains(item.Id))
                .ToListAsync();
        }

        /// <summary>
        /// Returns only ids, reaching each row's batch through its point's measurement set. An
        /// empty batch array yields an empty array.
        /// </summary>
        public Task<int[]> GetMeasurementPointToolRangeIdsByBatchesAsync(int[] measurementBatchIds)
        {
            return Source
                .Where(item => measurementBatchIds.Contains(item.MeasurementPoint.MeasurementSet.MeasurementBatchId))
                .Select(item => item.Id)
                .ToArrayAsync();
        }

        /// <summary>
        /// Loads every tool range under the given batches first, then hands the loaded entities to
        /// the inherited RemoveRange.
        /// </summary>
        public async Task DeleteMeasurementPointToolRangeByBatchAsync(int[] measurementBatchIds)
        {
            var items = await Source
                .Where(item => measurementBatchIds.Contains(item.MeasurementPoint.MeasurementSet.MeasurementBatchId))
                .ToListAsync();

            RemoveRange(items);
        }

        /// <summary>
        /// Joins the point's tool ranges to tool range attributes on ToolRangeId and keeps only the
        /// attribute side. Each attribute therefore appears once per matching point tool range.
        /// Distinct then collapses rows that repeat the same id, attribute, name and value. For
        /// example, two point tool ranges that share tool range 5 would otherwise list its
        /// attributes twice.
        /// </summary>
        public async Task<List<ToolRangeAttributeView>> GetPointToolRangeAttributeViewsAsync(int measurementPointId)
        {
            // Left as an unexecuted query, so the join below runs in the database.
            var pointToolRanges = Source.Where(item => item.MeasurementPointId == measurementPointId);

            var toolRangeAttributes = _uow.ToolRangeAttributeRepository.Source;

            return await pointToolRanges.Join(toolRangeAttributes, point => point.ToolRangeId, attr => attr.ToolRangeId, (point, attr) => attr)
            .Select(item => new ToolRangeAttributeView
            {
                ToolRangeId = item.ToolRangeId,
                AttributeId = item.AttributeId,
                Name = item.Attribute.Name,
                Value = item.Value
            }).Distinct().ToListAsync();
        }

        /// <summary>
        /// Returns one entry per tool range of the point, including nulls where uncertainty is
        /// unset. No ordering is applied.
        /// </summary>
        public Task<decimal?[]> GetToolUncertaintyAsync(int measurementPointId)
        {
            return Source
                .Where(item => item.MeasurementPointId == measurementPointId)
                .Select(item => item.ToolUncertainty)
                .ToArrayAsync();
        }
    }
}
