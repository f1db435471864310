/*
 * Declares asynchronous access to MeasurementPointToolRange entities on the shared base
 * measurement repository. Ranges are read by one or many measurement point ids, optionally
 * narrowed by a MeasurementToolType, or by their own ids or by batch ids. It also provides
 * attribute and parameter views for a point and a delete keyed by batch.
 */
using MeasurementCommon.Domain.Models.Measurements;
using MeasurementCommon.Storage.Repositories.Base.Interfaces;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Shared.Models.Attributes;
using Sydabex.Core.Shared.Models.Tools;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MeasurementCommon.Storage.Repositories.Measurements.Interfaces
{
    public interface IMeasurementPointToolRangeRepository : IBaseMeasurementRepository<MeasurementPointToolRange>
    {
        Task<List<MeasurementPointToolRange>> GetByMeasurementPointIdAsync(int measurementPointId, MeasurementToolType measurementToolType);
        Task<List<MeasurementPointToolRange>> GetByMeasurementPointIdsAsync(int[] measurementPointIds, MeasurementToolType measurementToolType);
        /// <summary>
        /// This overload drops the MeasurementToolType argument of the one above and takes only the
        /// point ids.
        /// </summary>
        Task<List<MeasurementPointToolRange>> GetByMeasurementPointIdsAsync(int[] measurementPointIds);
        Task<List<ToolRangeAttributeView>> GetPointToolRangeAttributeViewsAsync(int measurementPointId);
        Task<List<ToolRangeParameterView>> GetToolRangeParameterViewsAsync(int measurementPointId);
        Task<List<MeasurementPointToolRange>> GetMeasurementPointToolRangesAsync(int[] measurementPointToolRangeIds);
        Task<int[]> GetMeasurementPointToolRangeIdsByBatchesAsync(int[] measurementBatchIds);
        Task DeleteMeasurementPointToolRangeByBatchAsync(int[] measurementBatchIds);
        /// <summary>
        /// The result is an array of nullable decimals, so any entry may be null and each must be
        /// checked before use.
        /// </summary>
        Task<decimal?[]> GetToolUncertaintyAsync(int measurementPointId);
    }
}
