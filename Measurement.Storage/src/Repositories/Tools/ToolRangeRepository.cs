/*
 * Reads tool ranges and shapes them into accuracy-field views or selector views for measurement
 * points, tools and assets. The LINQ methods filter `Source` from the base repository, or the unit
 * of work's repositories, and project it through `SelectAccuracyFieldsView`. The selector methods
 * run raw SQL through `_uow.QueryAsync`, with an anonymous object whose array members fill the `in
 * @...` lists. The primary and secondary queries share one value filter and differ only in which
 * tool column of the measurement point they join.
 */
using Measurement.Storage.Extensions;
using Measurement.Storage.Persistence.Context;
using Measurement.Storage.Repositories.Base;
using MeasurementCommon.Domain.Models.Tools;
using MeasurementCommon.Storage.Persistence.Uow;
using MeasurementCommon.Storage.Repositories.Tools.Interfaces;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Shared.Measurements.ToolRange;
using Sydabex.Data.Views.ToolRange;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Sydabex.Data.Extensions;
using MeasurementCommon.Domain.Models.Measurements;

namespace Measurement.Storage.Repositories.Tools;

/// <summary>
/// Repository for `ToolRange` rows that also reaches measurement data through the unit of work.
/// </summary>
public class ToolRangeRepository : BaseMeasurementRepository<ToolRange>, IToolRangeRepository
{
    /// <summary>
    /// Gives access to sibling repositories and to raw SQL queries; `Source` alone covers only tool
    /// ranges.
    /// </summary>
    private readonly IMeasurementUnitOfWork _uow;

    public ToolRangeRepository(IMeasurementUnitOfWork uow, MeasurementDbContext context) : base(context)
    {
        _uow = uow;
    }

    /// <summary>
    /// Looks up a single range by id; when no row matches, `FirstOrDefaultAsync` returns the type's
    /// default rather than throwing.
    /// </summary>
    public async Task<ToolRangeAccuracyFieldsView> GetAccuracyFieldsViewByToolRangeAsync(int toolRangeId)
    {
        return await Source
            .Where(item => item.Id == toolRangeId)
            .SelectAccuracyFieldsView()
            .FirstOrDefaultAsync();
    }

    /// <summary>
    /// Ids with no matching row are skipped, so the list can be shorter than the input, and an
    /// empty array yields an empty list.
    /// </summary>
    public async Task<List<ToolRangeAccuracyFieldsView>> GetAccuracyFieldViewsByToolRangeAsync(int[] toolRangeIds)
    {
        return await Source
            .Where(item => toolRangeIds.Contains(item.Id))
            .SelectAccuracyFieldsView()
            .ToListAsync();
    }

    /// <summary>
    /// Returns true as soon as one range exists for the tool, without loading any rows.
    /// </summary>
    public async Task<bool> IsToolRangesAvailableAsync(int toolId)
    {
        return await Source
            .Where(item => item.ToolId == toolId)
            .AnyAsync();
    }

    /// <summary>
    /// Starts from measurements on the given points and pairs each one with every range of the tool
    /// linked to its point. Several measurements on the same point therefore repeat each range. For
    /// example, two measurements and a tool with three ranges give six joined rows, and `Distinct`
    /// on the projected views brings them back to three.
    /// </summary>
    public async Task<List<ToolRangeAccuracyFieldsView>> GetAccuracyFieldViewsByPointsAsync(IEnumerable<int> measurementPointIds)
    {
        return await _uow.MeasurementRepository.Source
            .Where(item => measurementPointIds.Contains(item.MeasurementPointId))
            .Join(
                _uow.ToolRangeRepository.Source,
                measurement => measurement.MeasurementPoint.MeasurementTool.ToolId,
                toolRange => toolRange.ToolId,
                (measurement, toolRange) => toolRange
            )
            .SelectAccuracyFieldsView()
            .Distinct()
            .ToListAsync();
    }

    /// <summary>
    /// Selects the ranges offered for the tool linked through the point's `MeasurementToolId`,
    /// limited to the given tools.
    /// </summary>
    public Task<List<ToolRangeSelectorView>> GetPrimaryToolRangeSelectorViewsAsync(int[] measurementPointIds, List<int> toolIds)
    {
        var queryParams = new
        {
            MeasurementPointIds = measurementPointIds,
            ToolIds = toolIds,
        };

        // For each point, only ranges with the point's parameter are kept. If the point has no
        // target value (ExpectedValue when the set uses expected values, otherwise Nominal), every
        // such range is returned, selectable or not. Otherwise the range must be selectable and
        // contain OriginalExpectedValue, or NominalRaw falling back to Nominal. RangeMode 0 treats
        // the range as closed. RangeMode 1 includes the upper bound only when IsRangeEndInclusive
        // is set. With min 0, max 10 and value 10, mode 0 and inclusive mode 1 match, while
        // non-inclusive mode 1 does not.
        var query = @"SELECT
DISTINCT
    mPoint.Id as MeasurementPointId,
    toolRange.ParameterId as ParameterId,
    toolRange.RangeTitle as RangeTitle,
    toolRange.Id AS ToolRangeId,
    tool.Id AS ToolId,
    toolRange.Resolution as Resolution,
    toolRange.RangeMode as RangeMode,
    toolRange.RangeMax as RangeMax,
    toolRange.RangeMin as RangeMin,
    toolRange.IsRangeEndInclusive as IsRangeEndInclusive,
    parameter.UnitOfMeasure as UnitOfMeasure,
    parameter.ConversionGroup as ConversionGroup
FROM MeasurementPoint AS mPoint
JOIN MeasurementSet AS mSet ON mPoint.MeasurementSetId = mSet.Id
JOIN MeasurementTool AS mTool ON mPoint.MeasurementToolId = mTool.Id
JOIN Tool AS tool ON mTool.ToolId = tool.Id
JOIN ToolRange AS toolRange ON tool.Id = toolRange.ToolId
JOIN Parameter AS parameter ON toolRange.ParameterId = parameter.Id
WHERE 
mPoint.Id in @MeasurementPointIds AND
toolRange.ToolId in @ToolIds AND
mPoint.ParameterId = toolRange.ParameterId AND
(
    (mSet.UseExpectedValue = 1 AND mPoint.ExpectedValue IS NULL) OR	(mSet.UseExpectedValue = 0 AND mPoint.Nominal IS NULL)
    OR
    (
        toolRange.IsSelectable = 1 AND
        (
            (mSet.UseExpectedValue = 1 AND mPoint.OriginalExpectedValue >= toolRange.RangeMin 
				AND (
					(toolRange.RangeMode = 0 AND mPoint.OriginalExpectedValue <= toolRange.RangeMax) OR
					(toolRange.RangeMode = 1 AND (toolRange.IsRangeEndInclusive = 1 and mPoint.OriginalExpectedValue <= toolRange.RangeMax OR mPoint.OriginalExpectedValue < toolRange.RangeMax)) 
				)
			) OR
            (mSet.UseExpectedValue = 0 AND coalesce(mPoint.NominalRaw, mPoint.Nominal) >= toolRange.RangeMin
				AND (
					(toolRange.RangeMode = 0 AND coalesce(mPoint.NominalRaw, mPoint.Nominal) <= toolRange.RangeMax) OR
					(toolRange.RangeMode = 1 AND (toolRange.IsRangeEndInclusive = 1 and coalesce(mPoint.NominalRaw, mPoint.Nominal) <= toolRange.RangeMax OR coalesce(mPoint.NominalRaw, mPoint.Nominal) < toolRange.RangeMax)) 
				)
			)
        )
    )
)";

        return _uow.QueryAsync<ToolRangeSelectorView>(query, queryParams);
    }

    /// <summary>
    /// Same selection as the primary query, but the tool comes from the point's
    /// `MeasurementAdditionalToolId`.
    /// </summary>
    public Task<List<ToolRangeSelectorView>> GetSecondaryToolRangeSelectorViewsAsync(int[] measurementPointIds, List<int> toolIds)
    {
        var queryParams = new
        {
            MeasurementPointIds = measurementPointIds,
            ToolIds = toolIds
        };

        // Only the `MeasurementTool` join differs from the primary query; the parameter and value
        // filter are identical.
        var query = @"SELECT
DISTINCT
    mPoint.Id as MeasurementPointId,
    toolRange.ParameterId as ParameterId,
    toolRange.RangeTitle as RangeTitle,
    toolRange.Id AS ToolRangeId,
    tool.Id AS ToolId,
    toolRange.Resolution as Resolution,
    toolRange.RangeMode as RangeMode,
    toolRange.RangeMax as RangeMax,
    toolRange.RangeMin as RangeMin,
    toolRange.IsRangeEndInclusive as IsRangeEndInclusive,
    parameter.UnitOfMeasure as UnitOfMeasure,
    parameter.ConversionGroup as ConversionGroup
FROM MeasurementPoint AS mPoint
JOIN MeasurementSet AS mSet ON mPoint.MeasurementSetId = mSet.Id
JOIN MeasurementTool AS mTool ON mPoint.MeasurementAdditionalToolId = mTool.Id
JOIN Tool AS tool ON mTool.ToolId = tool.Id
JOIN ToolRange AS toolRange ON tool.Id = toolRange.ToolId
JOIN Parameter AS parameter ON toolRange.ParameterId = parameter.Id
WHERE 
mPoint.Id in @MeasurementPointIds AND
toolRange.ToolId in @ToolIds AND
mPoint.ParameterId = toolRange.ParameterId AND
(
    (mSet.UseExpectedValue = 1 AND mPoint.ExpectedValue IS NULL) OR	(mSet.UseExpectedValue = 0 AND mPoint.Nominal IS NULL)
    OR
    (
        toolRange.IsSelectable = 1 AND
        (
            (mSet.UseExpectedValue = 1 AND mPoint.OriginalExpectedValue >= toolRange.RangeMin 
				AND (
					(toolRange.RangeMode = 0 AND mPoint.OriginalExpectedValue <= toolRange.RangeMax) OR
					(toolRange.RangeMode = 1 AND (toolRange.IsRangeEndInclusive = 1 and mPoint.OriginalExpectedValue <= toolRange.RangeMax OR mPoint.OriginalExpectedValue < toolRange.RangeMax)) 
				)
			) OR
            (mSet.UseExpectedValue = 0 AND coalesce(mPoint.NominalRaw, mPoint.Nominal) >= toolRange.RangeMin
				AND (
					(toolRange.RangeMode = 0 AND coalesce(mPoint.NominalRaw, mPoint.Nominal) <= toolRange.RangeMax) OR
					(toolRange.RangeMode = 1 AND (toolRange.IsRangeEndInclusive = 1 and coalesce(mPoint.NominalRaw, mPoint.Nominal) <= toolRange.RangeMax OR coalesce(mPoint.NominalRaw, mPoint.Nominal) < toolRange.RangeMax)) 
				)
			)
        )
    )
)";

        return _uow.QueryAsync<ToolRangeSelectorView>(query, queryParams);
    }
    
    /// <summary>
    /// Returns every range of every listed tool attached to the same service order item as the
    /// point's batch, with no parameter, value or selectability filter.
    /// </summary>
    public Task<List<ToolRangeSelectorView>> GetToolRangeApplicableSelectorViewsAsync(int[] measurementPointIds, List<int> toolIds)
    {
        var queryParams = new
        {
            MeasurementPointIds = measurementPointIds,
            ToolIds = toolIds,
        };

        // The tool is reached through MeasurementBatch.ServiceOrderItemId rather than through a
        // column on the point. A point is therefore paired with every listed tool of its batch's
        // service order item.
        var query = @"SELECT
DISTINCT
    mPoint.Id as MeasurementPointId,
    toolRange.ParameterId as ParameterId,
    toolRange.RangeTitle as RangeTitle,
    toolRange.Id AS ToolRangeId,
    tool.Id AS ToolId,
    toolRange.Resolution as Resolution,
    toolRange.RangeMode as RangeMode,
    toolRange.RangeMax as RangeMax,
    toolRange.RangeMin as RangeMin,
    toolRange.IsRangeEndInclusive as IsRangeEndInclusive,
    parameter.UnitOfMeasure as UnitOfMeasure,
    parameter.ConversionGroup as ConversionGroup
FROM MeasurementTool AS mTool 
JOIN MeasurementBatch AS mBatch ON mTool.ServiceOrderItemId = mBatch.ServiceOrderItemId
JOIN MeasurementSet AS mSet ON mBatch.Id = mSet.MeasurementBatchId
JOIN MeasurementPoint AS mPoint ON mSet.Id = mPoint.MeasurementSetId
JOIN Tool AS tool ON mTool.ToolId = tool.Id
JOIN ToolRange AS toolRange ON tool.Id = toolRange.ToolId
JOIN Parameter AS parameter ON toolRange.ParameterId = parameter.Id
WHERE 
mPoint.Id in @MeasurementPointIds AND
toolRange.ToolId in @ToolIds";

        return _uow.QueryAsync<ToolRangeSelectorView>(query, queryParams);
    }
    
    /// <summary>
    /// Unlike the other selector queries, the tool comes from each Measurement row, so points
    /// without measurements return nothing.
    /// </summary>
    public async Task<List<ToolRangeSelectorView>> GetToolRangeSelectorViewsAsync(int[] measurementPointIds)
    {
        var queryParams = new
        {
            MeasurementPointIds = measurementPointIds,
        };
        
        // The range test compares ExpectedValue or Nominal directly, without the original or raw
        // values, and is closed at both ends whatever RangeMode says. It returns fewer columns
        // than the other selector queries.
        var query = @"SELECT
DISTINCT
    mPoint.Id as MeasurementPointId,
    toolRange.RangeTitle as RangeTitle,
    toolRange.Id AS ToolRangeId,
    toolRange.Resolution as Resolution,
    toolRange.RangeMax as RangeMax,
    toolRange.RangeMin as RangeMin,
    parameter.UnitOfMeasure as UnitOfMeasure
FROM Measurement AS measurement
JOIN MeasurementPoint AS mPoint ON measurement.MeasurementPointId = mPoint.Id
JOIN MeasurementSet AS mSet ON mPoint.MeasurementSetId = mSet.Id
JOIN MeasurementTool AS mTool ON measurement.MeasurementToolId = mTool.Id
JOIN Tool AS tool ON mTool.ToolId = tool.Id
JOIN ToolRange AS toolRange ON tool.Id = toolRange.ToolId
JOIN Parameter AS parameter ON toolRange.ParameterId = parameter.Id
WHERE (mPoint.ParameterId = toolRange.ParameterId AND mPoint.Id in @MeasurementPointIds) AND
(
    (mSet.UseExpectedValue = 1 AND mPoint.ExpectedValue IS NULL) OR	(mSet.UseExpectedValue = 0 AND mPoint.Nominal IS NULL)
    OR
    (
        ((mSet.UseExpectedValue = 1 AND mPoint.ExpectedValue <= toolRange.RangeMax AND mPoint.ExpectedValue >= toolRange.RangeMin) OR 
            (mSet.UseExpectedValue = 0 AND mPoint.Nominal <= toolRange.RangeMax AND mPoint.Nominal >= toolRange.RangeMin))
        AND
        toolRange.IsSelectable = 1
    )
)";
        return  await _uow.QueryAsync<ToolRangeSelectorView>(query, queryParams);
    }
    
    /// <summary>
    /// Collects the ranges of all tools belonging to the asset for one parameter, with duplicate
    /// projected views removed.
    /// </summary>
    public Task<List<ToolRangeAccuracyFieldsView>> GetAccuracyFieldViewsByAssetAsync(int assetId, int parameterId)
    {
        return _uow.ToolRangeRepository.Source
            .Where(item => item.Tool.AssetId == assetId)
            .Where(item => item.ParameterId == parameterId)
            .SelectAccuracyFieldsView()
            .Distinct()
            .ToListAsync();
    }

    /// <summary>
    /// Same as the per-parameter asset lookup but across all parameters of the asset's tools.
    /// </summary>
    public Task<List<ToolRangeAccuracyFieldsView>> GetAssetRangeViewsAsync(int assetId)
    {
        return _uow.ToolRangeRepository.Source
            .Where(item => item.Tool.AssetId == assetId)
            .SelectAccuracyFieldsView()
            .Distinct()
            .ToListAsync();
    }
}
