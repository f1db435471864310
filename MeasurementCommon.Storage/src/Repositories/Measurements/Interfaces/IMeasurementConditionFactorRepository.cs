/*
 * Declares asynchronous lookups over MeasurementConditionFactor entities, built on the shared base
 * measurement repository. Factors can be filtered by EnvironmentFactors values. Results are
 * entities, bare enum lists, or ConditionFactorView and SandboxFactorView projections, keyed by
 * service order item, condition or batch id.
 */
using MeasurementCommon.Domain.Models.Measurements;
using MeasurementCommon.Storage.Views;
using MeasurementCommon.Storage.Repositories.Measurements.Views;
using MeasurementCommon.Storage.Repositories.Base.Interfaces;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Measurements.Sandbox;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MeasurementCommon.Storage.Repositories.Measurements.Interfaces
{
    public interface IMeasurementConditionFactorRepository : IBaseMeasurementRepository<MeasurementConditionFactor>
    {
        Task<List<MeasurementConditionFactor>> GetSandboxConditionFactorsAsync(int serviceOrderItemId, IEnumerable<EnvironmentFactors> factorIds);
        Task<List<EnvironmentFactors>> GetFactorsAsync(int measurementConditionId);
        Task<List<MeasurementConditionFactor>> GetMeasurementConditionFactorsAsync(int[] measurementConditionIds);
        /// <summary>
        /// Takes the same item id and factor filter as GetSandboxConditionFactorsAsync but returns
        /// views instead of entities.
        /// </summary>
        Task<List<ConditionFactorView>> GetSandboxConditionFactorViewsAsync(int serviceOrderItemId, IEnumerable<EnvironmentFactors> factors);
        Task<List<SandboxFactorView>> GetSandboxConditionFactorsByBatchAsync(int measurementBatchId);
    }
}
