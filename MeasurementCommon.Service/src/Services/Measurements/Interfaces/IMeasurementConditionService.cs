/*
 * Contract for environmental conditions at two levels: measurement conditions keyed by condition
 * or point ID, and a sandbox condition keyed by service order item ID. Members create, read,
 * reset, override and update both levels. The members named FromSandbox take a measurement-side
 * key together with an order item key.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MeasurementCommon.Service.Descriptors;
using MeasurementCommon.Storage.Repositories.Measurements.Views.Conditions;
using MeasurementCommon.Storage.Views;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Measurements.Sandbox;

namespace MeasurementCommon.Service.Services.Measurements.Interfaces
{
    public interface IMeasurementConditionService
    {
        Task UpsertSandboxConditionAndRelatedAsync(int serviceOrderItemId,
            IList<EnvironmentMask> environmentMasks);

        /// <summary>
        /// Returns int?, so no condition ID may come back for a mask.
        /// </summary>
        Task<int?> CreateMeasurementConditionAsync(int serviceOrderItemId, EnvironmentMask environmentMask);

        /// <summary>
        /// values arrives as a single string.
        /// </summary>
        Task UpdateMeasurementConditionFromSandboxAsync(int measurementId, int serviceOrderItemId,
            int measurementConditionId, string values);

        Task<MeasurementConditionView> GetMeasurementConditionViewAsync(int measurementConditionId);

        Task<SandboxConditionView> GetSandboxConditionViewAsync(int serviceOrderItemId);

        Task<SandboxConditionStatusView> GetSandboxConditionStatusViewAsync(int serviceOrderItemId);

        /// <summary>
        /// Reset is offered either per point or for a whole batch.
        /// </summary>
        Task ResetMeasurementConditionsByPointAsync(int measurementPointId);

        Task ResetMeasurementConditionsByBatchAsync(int measurementBatchId);

        Task UpdateMeasurementConditionAndRelatedAsync(int measurementConditionId,
            ICollection<ConditionFactorDescriptor> factorDescriptors);

        Task OverrideMeasurementConditionsAsync(int measurementBatchId,
            List<ConditionFactorDescriptor> descriptors);

        Task UpdateSandboxAndRelatedAsync(int serviceOrderItemId,
            ICollection<ConditionFactorDescriptor> factorDescriptors);

        Task<List<ConditionFactorView>> GetSandboxConditionFactorViewsAsync(int serviceOrderItemId,
            IEnumerable<EnvironmentFactors> factors);

        /// <summary>
        /// measurementId is optional and defaults to null.
        /// </summary>
        Task PreSelectSandboxConditionAsync(int serviceOrderItemId, int? measurementId = null);

        Task UpdateSandboxConditionFromRecentlyUsedAsync(int serviceOrderItemId,
            ICollection<RecentlyUsedFactorDescriptor> recentlyFactors);

        /// <summary>
        /// This overload applies factor descriptors and returns no value; the next one takes only
        /// the IDs and returns an int.
        /// </summary>
        Task UpsertMeasurementConditionAndRelatedAsync(int measurementConditionId,
            int measurementPointId, ICollection<ConditionFactorDescriptor> conditionFactorDescriptors);

        Task<int> UpsertMeasurementConditionAndRelatedAsync(int measurementConditionId, int measurementPointId);

        Task UpdateEmptyMeasurementConditionsFromSandboxAsync(int measurementPointId, int serviceOrderItemId);
    }
}
