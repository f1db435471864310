/*
 * Removes sandbox conditions for the given service order items, keeping conditions whose item has
 * environment mask views and pruning only their factors. All removals are saved together by
 * CompleteAsync at the end.
 */
namespace MeasurementCommon.Service.Services.Measurements;

using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Utils;
using MeasurementCommon.Domain.Models.Measurements;
using MeasurementCommon.Service.Services.Measurements.Interfaces;
using MeasurementCommon.Storage.Persistence.Uow;
using MeasurementCommon.Storage.Repositories.Measurements.Views.Conditions;

/// <summary>
/// MeasurementInitService.
/// </summary>
public sealed partial class MeasurementInitService : IMeasurementInitService
{
    private async Task CleanUpSandboxConditionsAsync(
        int[] serviceOrderItemIds)
    {
        var sandboxConditions =
            await _uow.MeasurementConditionRepository.GetSandboxConditionsByItemsAsync(serviceOrderItemIds);

        // With no sandbox conditions, the mask view query and the save are skipped.
        if (sandboxConditions.Empty())
        {
            return;
        }

        var conditionMaskViews =
            await _uow.MeasurementSetRepository.GetEnvironmentMaskViewsAsync(serviceOrderItemIds);
        
        // A condition is dropped only when no mask view shares its item. With conditions on items
        // 1 and 2 and views only for item 2, the item 1 condition is dropped; with no views at
        // all, every condition is dropped.
        var sandboxConditionsToDelete = conditionMaskViews.Any()
            ? sandboxConditions.Where(item =>
                conditionMaskViews.All(mv => item.ServiceOrderItemId != mv.ServiceOrderItemId)).ToList()
            : sandboxConditions;

        // These kept conditions have mask views; this list is empty when every condition is
        // dropped.
        var factorConditions = sandboxConditions.Except(sandboxConditionsToDelete).ToList();

        if (factorConditions.Any())
        {
            var factorsToDelete = new List<MeasurementConditionFactor>();
            var factorConditionsIds = factorConditions.Select(item => item.Id).ToArray();
            foreach (var factor in await _uow.MeasurementConditionFactorRepository
                         .GetMeasurementConditionFactorsAsync(factorConditionsIds))
            {
                var factorCondition = factorConditions.First(item => item.Id == factor.MeasurementConditionId);
                
                // The masks of the item's views matching AsFound and AsLeft are combined
                // separately.
                var add = EnvironmentFactorUtil.Combine(conditionMaskViews
                    .Where(item => item.AsFound(factorCondition.ServiceOrderItemId))
                    .Select(item => item.Mask));
            
                var remove = EnvironmentFactorUtil.Combine(conditionMaskViews
                    .Where(item => item.AsLeft(factorCondition.ServiceOrderItemId))
                    .Select(item => item.Mask));

                // A factor is kept only if its id is among the environment factors of both masks
                // OR'd together.
                if(!EnvironmentFactorUtil.ToEnvironmentFactors(add | remove).Contains(factor.FactorId))
                {
                    factorsToDelete.Add(factor);
                }
            }
            
            _uow.MeasurementConditionFactorRepository.RemoveRange(factorsToDelete);
        }
        
        // Factors and conditions stay pending until CompleteAsync saves them.
        _uow.MeasurementConditionRepository.RemoveRange(sandboxConditionsToDelete);

        await _uow.CompleteAsync(false);
    }
}
