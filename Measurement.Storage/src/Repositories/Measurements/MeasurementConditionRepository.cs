/*
 * Reads, creates and deletes measurement condition records and their factors with Entity Framework
 * Core, starting either from the conditions themselves or from the measurements that point at a
 * condition. Each condition belongs to a service order item and carries an IsSandbox flag, and
 * many of the queries filter on that flag. Writes go through the injected unit of work: creation
 * links the factors to the condition, stages both and commits them. The bulk removal hands the
 * loaded rows to the inherited RemoveRange without calling CompleteAsync. One delete runs raw SQL
 * through the unit of work's QueryAsync instead of loading entities.
 */
using MeasurementCommon.Domain.Models.Measurements;
using MeasurementCommon.Storage.Persistence.Uow;
using MeasurementCommon.Storage.Repositories.Measurements.Interfaces;
using MeasurementCommon.Storage.Repositories.Measurements.Views.Conditions;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Core.Shared.Measurements.Conditions.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Measurement.Storage.Persistence.Context;
using MeasurementCommon.Storage.Repositories.Base.Interfaces;
using Measurement;
using Measurement.Storage.Repositories.Base;

namespace Measurement.Storage.Repositories.Measurements;

/// <summary>
/// Some methods query the inherited Source and others go through
/// _uow.MeasurementConditionRepository.Source, while measurement and factor data is always reached
/// through _uow.
/// </summary>
public class MeasurementConditionRepository : BaseMeasurementRepository<MeasurementCommon.Domain.Models.Measurements.MeasurementCondition>, IMeasurementConditionRepository
{
    /// <summary>
    /// Gives access to the measurement and factor repositories, raw SQL execution and the
    /// CompleteAsync commit used by CreateMeasurementConditionAsync.
    /// </summary>
    private readonly IMeasurementUnitOfWork _uow;
    public MeasurementConditionRepository(IMeasurementUnitOfWork uow, MeasurementDbContext context)
        : base(context)
    {
        _uow = uow;
    }
    /// <summary>
    /// Finds conditions through the measurements taken at the point, not through a column on the
    /// condition, so a condition with no measurement at that point is never returned. Distinct
    /// collapses shared conditions: three measurements at point 7 that all use condition 12 yield
    /// one row.
    /// </summary>
    public async Task<List<MeasurementCommon.Domain.Models.Measurements.MeasurementCondition>> GetMeasurementConditionsByPointAsync(int measurementPointId,
        bool includeConditionFactors = false)
    {
        var conditions = _uow.MeasurementRepository.Source
            .Where(item => item.MeasurementPointId == measurementPointId)
            .Where(item => item.MeasurementCondition != null)
            .Select(item => item.MeasurementCondition)
            .Distinct();

        // Factors are loaded only on request; otherwise the collection stays unloaded on the
        // returned entities.
        if (includeConditionFactors)
        {
            conditions = conditions.Include(item => item.MeasurementConditionFactors);
        }

        return await conditions.ToListAsync();
    }

    /// <summary>
    /// Deletes the non-sandbox conditions of the given items that no measurement references. The
    /// LEFT JOIN with m.Id IS NULL keeps only conditions without measurements. The trailing select
    /// 1 gives QueryAsync&lt;int&gt; a result set to read. The task is returned without being
    /// awaited, so the caller must await it to observe completion or errors.
    /// </summary>
    public Task DeleteLostConditionsByItemsAsync(int[] serviceOrderItemIds)
    {
        var query = @"
DELETE
FROM MeasurementCondition 
WHERE id IN (

    SELECT mc.Id
    FROM MeasurementCondition mc
    LEFT JOIN Measurement AS m ON mc.Id = m.MeasurementConditionId
    WHERE
    mc.IsSandbox = 0 AND
    m.Id IS NULL AND
    mc.ServiceOrderItemId in @ServiceOrderItemIds
);
select 1";

        // The property name must match the @ServiceOrderItemIds placeholder in the SQL text.
        var parameters = new { ServiceOrderItemIds = serviceOrderItemIds };
        return _uow.QueryAsync<int>(query, parameters);
    }

    /// <summary>
    /// Does the same measurement-based lookup as the single-point method for several points, with
    /// Contains becoming an SQL IN list. Factors are never loaded here, and an empty array matches
    /// nothing and gives an empty list.
    /// </summary>
    public async Task<List<MeasurementCommon.Domain.Models.Measurements.MeasurementCondition>> GetMeasurementConditionsByPointsAsync(int[] measurementPointIds)
    {
        var conditions = await _uow.MeasurementRepository.Source
            .Where(item => measurementPointIds.Contains(item.MeasurementPointId))
            .Where(item => item.MeasurementCondition != null)
            .Select(item => item.MeasurementCondition)
            .Distinct()
            .ToListAsync();

        return conditions;
    }

    /// <summary>
    /// Does the batch-based version of the point lookup: a condition is returned once if any
    /// measurement in any listed batch uses it.
    /// </summary>
    public async Task<List<MeasurementCommon.Domain.Models.Measurements.MeasurementCondition>> GetMeasurementConditionsByBatchesAsync(int[] measurementBatchIds,
        bool includeConditionFactors = false)
    {
        var conditions = _uow.MeasurementRepository.Source
            .Where(item => measurementBatchIds.Contains(item.MeasurementBatchId))
            .Where(item => item.MeasurementCondition != null)
            .Select(item => item.MeasurementCondition)
            .Distinct();

        if (includeConditionFactors)
        {
            conditions = conditions.Include(item => item.MeasurementConditionFactors);
        }

        return await conditions.ToListAsync();
    }

    /// <summary>
    /// The caller's projection is translated into SQL, so it may only use members EF Core can
    /// translate. If no sandbox condition exists for the item, the result is default(TResult). If
    /// several exist, FirstOrDefault takes one without an ordering.
    /// </summary>
    public async Task<TResult> GetSandboxConditionViewAsync<TResult>(int serviceOrderItemId,
        Expression<Func<MeasurementCommon.Domain.Models.Measurements.MeasurementCondition, TResult>> selectExpression)
    {
        return await _uow.MeasurementConditionRepository.Source
            .Where(item => item.ServiceOrderItemId == serviceOrderItemId)
            .Where(item => item.IsSandbox)
            .Select(selectExpression)
            .FirstOrDefaultAsync();
    }

    /// <summary>
    /// Builds the view in one query, reaching the vendor site name through the item, order and site
    /// navigations and mapping each factor to a ConditionFactorView. The result is null when the
    /// item has no sandbox condition.
    /// </summary>
    public async Task<SandboxConditionView> GetSandboxConditionViewAsync(int serviceOrderItemId)
    {
        var result = await Source
            .Where(item => item.ServiceOrderItemId == serviceOrderItemId)
            .Where(item => item.IsSandbox)
            .Select(item => new SandboxConditionView
            {
                MeasurementConditionId = item.Id,
                VendorSiteName = item.ServiceOrderItem.ServiceOrder.VendorSite.SiteName,
                ConditionFactorViews = item.MeasurementConditionFactors
                    .Select(factor => new Sydabex.Core.Lib.Measurements.Sandbox.ConditionFactorView
                    {
                        FactorId = factor.FactorId,
                        FactorName = factor.FactorName,
                        FactorValue = factor.FactorValue,
                        IsCalculated = factor.IsCalculated,
                        FactorUom = factor.FactorUom,
                        ValidRangeMax = factor.ValidRangeMax,
                        ValidRangeMin = factor.ValidRangeMin,
                        UpdatedOnUtc = factor.UpdatedOnUtc,
                        ValidUom = factor.ValidUom,
                        LastModifiedOnUtc = factor.LastModifiedOnUtc
                    }).ToList()
            }).FirstOrDefaultAsync();

        return result;
    }

    /// <summary>
    /// Forces the condition to be non-sandbox and clears LastModifiedOnUtc, so
    /// IsConditionAlreadyEnteredAsync reports false for it until the timestamp is set elsewhere.
    /// </summary>
    public async Task CreateMeasurementConditionAsync(
        MeasurementCommon.Domain.Models.Measurements.MeasurementCondition measurementCondition,
        IList<MeasurementConditionFactor> measurementConditionFactors)
    {
        measurementCondition.IsSandbox = false;
        measurementCondition.LastModifiedOnUtc = null;

        // Factors are linked through the navigation property, so their foreign key can be taken
        // from the new condition when both are saved in the same commit.
        foreach (var measurementConditionFactor in measurementConditionFactors)
        {
            measurementConditionFactor.MeasurementCondition = measurementCondition;
        }

        _uow.MeasurementConditionRepository.Add(measurementCondition);
        _uow.MeasurementConditionFactorRepository.AddRange(measurementConditionFactors);

        // Commits the staged condition and its factors in a single CompleteAsync call.
        await _uow.CompleteAsync(false);
    }

    /// <summary>
    /// Returns conditions of every kind, sandbox and regular, for the given items, without their
    /// factors.
    /// </summary>
    public async Task<List<MeasurementCommon.Domain.Models.Measurements.MeasurementCondition>> GetMeasurementConditionsByItemsAsync(IEnumerable<int> serviceOrderItemIds)
    {
        var conditions = Source.Where(item => serviceOrderItemIds.Contains(item.ServiceOrderItemId));
        return await conditions.ToListAsync();
    }

    /// <summary>
    /// Maps the sandbox condition to the model used for editing: FactorValue becomes Value and
    /// FactorUom becomes UnitOfMeasurement. Only the listed factor fields are carried; names and
    /// valid ranges are not. The result is null when the item has no sandbox condition.
    /// </summary>
    public async Task<MeasurementConditionModel> LoadSandboxConditionModelAsync(int serviceOrderItemId)
    {
        var sandboxCondition = await _uow.MeasurementConditionRepository.Source
            .Where(item => item.ServiceOrderItemId == serviceOrderItemId)
            .Where(item => item.IsSandbox)
            .Select(item => new MeasurementConditionModel
            {
                Id = item.Id,
                Sandbox = item.IsSandbox,
                LastModifiedOnUtc = item.LastModifiedOnUtc,
                MeasurementConditionFactors = item.MeasurementConditionFactors
                    .Select(factor => new MeasurementConditionFactorModel
                    {
                        FactorId = factor.FactorId,
                        Value = factor.FactorValue,
                        UnitOfMeasurement = factor.FactorUom,
                        Max = factor.Max,
                        Min = factor.Min,
                        Fluctuation = factor.Fluctuation,
                        LastModifiedOnUtc = factor.LastModifiedOnUtc
                    }).ToList()
            }).FirstOrDefaultAsync();

        return sandboxCondition;
    }

    /// <summary>
    /// GetEntityAsSource yields a query filtered to the id, so Include and FirstOrDefaultAsync can
    /// be composed onto it. The result is null when no row has that id.
    /// </summary>
    public async Task<MeasurementCommon.Domain.Models.Measurements.MeasurementCondition> GetMeasurementConditionAsync(int measurementConditionId, bool includeConditionFactors = false)
    {
        var condition = GetEntityAsSource(measurementConditionId);
        if (includeConditionFactors)
        {
            condition = condition.Include(item => item.MeasurementConditionFactors);
        }

        return await condition.FirstOrDefaultAsync();
    }

    public async Task<List<MeasurementCommon.Domain.Models.Measurements.MeasurementCondition>> GetMeasurementConditionsAsync(int[] measurementConditionIds)
    {
        return await Source
            .Where(item => measurementConditionIds.Contains(item.Id))
            .ToListAsync();
    }

    /// <summary>
    /// Loads the single sandbox condition of one item together with its factors, or null when the
    /// item has none.
    /// </summary>
    public async Task<MeasurementCommon.Domain.Models.Measurements.MeasurementCondition> GetSandboxConditionByItemAsync(int serviceOrderItemId,
        bool includeConditionFactors = false)
    {
        var condition = await Source
            .Where(item => item.ServiceOrderItemId == serviceOrderItemId)
            .Where(item => item.IsSandbox)
            .Include(item => item.MeasurementConditionFactors)
            .FirstOrDefaultAsync();

        return condition;
    }

    /// <summary>
    /// Gives the sandbox conditions of several items, without factors. An item with no sandbox
    /// condition simply adds nothing.
    /// </summary>
    public async Task<List<MeasurementCommon.Domain.Models.Measurements.MeasurementCondition>> GetSandboxConditionsByItemsAsync(int[] serviceOrderItemIds)
    {
        var conditions = await Source
            .Where(item => serviceOrderItemIds.Contains(item.ServiceOrderItemId))
            .Where(item => item.IsSandbox)
            .ToListAsync();

        return conditions;
    }

    /// <summary>
    /// Starts from measurements rather than the condition, so tool, asset, batch, point and set
    /// data can come from a measurement that uses it. When several measurements share the
    /// condition, the first row returned supplies those fields. A condition with no measurement
    /// gives null.
    /// </summary>
    public async Task<MeasurementConditionView> GetMeasurementConditionViewAsync(int measurementConditionId)
    {
        var measurementCondition = await _uow.MeasurementRepository.Source
            .Where(item => item.MeasurementConditionId == measurementConditionId)
            .Select(item => new MeasurementConditionView
            {
                ToolId = item.MeasurementTool.ToolId,
                AssetId = item.MeasurementTool.Tool.AssetId,
                MeasurementPointId = item.MeasurementPointId,
                BatchType = item.MeasurementBatch.BatchType,
                MeasurementBatchId = item.MeasurementBatchId,
                ServiceOrderItemId = item.ServiceOrderItemId,
                VendorSiteName = item.ServiceOrderItem.ServiceOrder.VendorSite.SiteName,
                TrackEnvironmentConditionsSeparately = item.MeasurementPoint.MeasurementSet.TrackEnvironmentConditionsSeparately,
                MeasurementMean = item.Mean,
                LastModifiedOnUtc = item.MeasurementCondition.LastModifiedOnUtc,
                ConditionFactorViews = item.MeasurementCondition.MeasurementConditionFactors
                    .Select(factor => new Sydabex.Core.Lib.Measurements.Sandbox.ConditionFactorView
                    {
                        FactorId = factor.FactorId,
                        FactorName = factor.FactorName,
                        FactorValue = factor.FactorValue,
                        IsCalculated = factor.IsCalculated,
                        FactorUom = factor.FactorUom,
                        Min = factor.Min,
                        Max = factor.Max,
                        ValidRangeMax = factor.ValidRangeMax,
                        ValidRangeMin = factor.ValidRangeMin,
                        UpdatedOnUtc = factor.UpdatedOnUtc,
                        ValidUom = factor.ValidUom,
                        LastModifiedOnUtc = factor.LastModifiedOnUtc,

                    }).ToList()
            }).FirstOrDefaultAsync();

        return measurementCondition;
    }

    /// <summary>
    /// Gives the same rows as GetMeasurementConditionsAsync, but with the factor collections
    /// loaded.
    /// </summary>
    public async Task<List<MeasurementCommon.Domain.Models.Measurements.MeasurementCondition>> GetMeasurementConditionsWithFactorsAsync(int[] measurementConditionIds)
    {
        return await Source
            .Where(item => measurementConditionIds.Contains(item.Id))
            .Include(item => item.MeasurementConditionFactors)
            .ToListAsync();
    }

    /// <summary>
    /// Gives a three-valued answer: null when no condition has the id, true when LastModifiedOnUtc
    /// is set, and false while it is still null. CreateMeasurementConditionAsync leaves it null.
    /// Only the timestamp column is read.
    /// </summary>
    public async Task<bool?> IsConditionAlreadyEnteredAsync(int measurementConditionId)
    {
        var foundMeasurementCondition = await Source
            .Where(item => item.Id == measurementConditionId)
            .Select(item => new
            {
                item.LastModifiedOnUtc
            })
            .FirstOrDefaultAsync();

        return foundMeasurementCondition?.LastModifiedOnUtc.HasValue;
    }

    /// <summary>
    /// Flattens the factors of every condition used by measurements at the point into FactorId and
    /// value pairs. GroupJoin followed by SelectMany acts as an inner join per measurement, so a
    /// shared condition repeats its factors: two measurements on a condition with three factors
    /// give six rows.
    /// </summary>
    public async Task<List<ConditionFactorValueView>> GetConditionFactorViewsByPointAsync(int measurementPointId)
    {
        var conditionFactorViews = await _uow.MeasurementRepository.Source
            .Where(item => item.MeasurementPointId == measurementPointId)
            .Where(item => item.MeasurementCondition != null)
            .GroupJoin(_uow.MeasurementConditionFactorRepository.Source,
                measurement => measurement.MeasurementConditionId,
                measurementConditionFactors => measurementConditionFactors.MeasurementConditionId,
                (measurement, measurementConditionFactorsJoin) =>
                new
                {
                    measurement,
                    measurementConditionFactorsJoin
                })
            .SelectMany(x => x.measurementConditionFactorsJoin,
                (x, measurementConditionFactors) => new ConditionFactorValueView
                {
                    FactorId = measurementConditionFactors.FactorId,
                    FactorValue = measurementConditionFactors.FactorValue
                }).ToListAsync();

        return conditionFactorViews;
    }

    /// <summary>
    /// Runs the LINQ counterpart of the SQL in DeleteLostConditionsByItemsAsync: it selects
    /// non-sandbox conditions of the items that have no measurements and returns them instead of
    /// deleting them.
    /// </summary>
    public async Task<List<MeasurementCommon.Domain.Models.Measurements.MeasurementCondition>> GetLostConditionsByItemsAsync(int[] serviceOrderItemIds)
    {
        var conditions = await _uow.MeasurementConditionRepository.Source
            .Where(item => !item.IsSandbox)
            .Where(item => serviceOrderItemIds.Contains(item.ServiceOrderItemId))
            .Where(item => !item.Measurements.Any())
            .ToListAsync();

        return conditions;
    }

    /// <summary>
    /// Gives the ids of conditions with at least one measurement in any of the batches. Each id
    /// appears once, because the query runs over conditions rather than measurements.
    /// </summary>
    public Task<int[]> GetMeasurementConditionIdsByBatchesAsync(int[] measurementBatchIds)
    {
        var ids = Source
            .Where(item => item.Measurements.Any(i => measurementBatchIds.Contains(i.MeasurementBatchId)))
            .Select(item => item.Id);

        return ids.ToArrayAsync();
    }

    /// <summary>
    /// Loads the matching rows first, then passes them to the inherited RemoveRange. Ids with no
    /// row are ignored, and this method does not call CompleteAsync.
    /// </summary>
    public async Task DeleteMeasurementConditionsAsync(int[] measurementConditionIds)
    {
        var conditions = await Source
            .Where(item => measurementConditionIds.Contains(item.Id))
            .ToListAsync();

        RemoveRange(conditions);
    }
}
