/*
 * Declares asynchronous access to MeasurementCondition entities through the shared base
 * measurement repository. Lookups are keyed by condition, service order item, measurement point or
 * batch ids. Several of them take an includeConditionFactors flag that defaults to false and
 * chooses whether related factors are requested. Creation takes the condition and its factor list
 * together in one call. Deletion is offered both by condition ids and, for lost conditions, by
 * item ids.
 */
using MeasurementCommon.Domain.Models.Measurements;
using MeasurementCommon.Storage.Repositories.Measurements.Views;
using MeasurementCommon.Storage.Repositories.Measurements.Views.Conditions;
using MeasurementConditionView = MeasurementCommon.Storage.Repositories.Measurements.Views.Conditions.MeasurementConditionView;
using MeasurementCommon.Storage.Repositories.Base.Interfaces;
using Sydabex.Core.Lib.Measurements.Sandbox;
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Core.Shared.Measurements.Conditions.Views;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace MeasurementCommon.Storage.Repositories.Measurements.Interfaces
{
    public interface IMeasurementConditionRepository : IBaseMeasurementRepository<MeasurementCondition>
    {
        Task<List<MeasurementCondition>> GetMeasurementConditionsWithFactorsAsync(int[] measurementConditionIds);
        Task<MeasurementCondition> GetMeasurementConditionAsync(int measurementConditionId, bool includeConditionFactors = false);
        Task<List<MeasurementCondition>> GetMeasurementConditionsAsync(int[] measurementConditionIds);
        Task<MeasurementCondition> GetSandboxConditionByItemAsync(int serviceOrderItemId, bool includeConditionFactors = false);
        Task<List<MeasurementCondition>> GetSandboxConditionsByItemsAsync(int[] serviceOrderItemIds);
        Task<List<MeasurementCondition>> GetMeasurementConditionsByPointAsync(int measurementPointId, bool includeConditionFactors = false);
        Task<List<MeasurementCondition>> GetMeasurementConditionsByPointsAsync(int[] measurementPointIds);
        Task<List<MeasurementCondition>> GetMeasurementConditionsByBatchesAsync(int[] measurementBatchIds, bool includeConditionFactors = false);
        /// <summary>
        /// In this generic overload the caller supplies the projection as an expression tree, so
        /// the shape of TResult is chosen on each call; the non-generic overload below returns the
        /// fixed SandboxConditionView.
        /// </summary>
        Task<TResult> GetSandboxConditionViewAsync<TResult>(int serviceOrderItemId, Expression<Func<MeasurementCondition, TResult>> selectExpression);
        Task<SandboxConditionView> GetSandboxConditionViewAsync(int serviceOrderItemId);
        Task CreateMeasurementConditionAsync(MeasurementCondition measurementCondition, IList<MeasurementConditionFactor> measurementConditionFactors);
        Task<List<MeasurementCondition>> GetMeasurementConditionsByItemsAsync(IEnumerable<int> serviceOrderItemIds);
        Task<MeasurementConditionModel> LoadSandboxConditionModelAsync(int serviceOrderItemId);
        Task<MeasurementConditionView> GetMeasurementConditionViewAsync(int measurementConditionId);
        /// <summary>
        /// The result is a nullable bool, so callers must handle null as a third outcome besides
        /// true and false.
        /// </summary>
        Task<bool?> IsConditionAlreadyEnteredAsync(int measurementConditionId);
        Task<List<ConditionFactorValueView>> GetConditionFactorViewsByPointAsync(int measurementPointId);
        Task<List<MeasurementCondition>> GetLostConditionsByItemsAsync(int[] serviceOrderItemIds);
        Task<int[]> GetMeasurementConditionIdsByBatchesAsync(int[] measurementBatchIds);
        Task DeleteMeasurementConditionsAsync(int[] measurementConditionIds);
        Task DeleteLostConditionsByItemsAsync(int[] serviceOrderItemIds);
    }
}
