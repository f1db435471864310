/*
 * Adds to the base environment factor repository reads of factor views, filtered by tool ids or by
 * environment ids together with a set of factor kinds, and a read of the factor entities for one
 * environment.
 */
using MeasurementCommon.Domain.Models;
using Sydabex.Core.Lib.Enums;
using MeasurementCommon.Storage.Repositories.Base.Interfaces;
using MeasurementCommon.Storage.Views;
using System.Collections.Generic;
using System.Threading.Tasks;
using EnvironmentFactor = MeasurementCommon.Domain.Models.EnvironmentFactor;

namespace MeasurementCommon.Storage.Repositories.Factors.Interfaces
{
    public interface IEnvironmentFactorRepository : IBaseMeasurementRepository<EnvironmentFactor>
    {
        Task<List<FactorView>> GetToolEnvironmentFactorViewsAsync(int[] toolIds, EnvironmentFactors[] factors);
        Task<List<FactorView>> GetEnvironmentFactorViewsAsync(int[] environmentIds, EnvironmentFactors[] factors);
        Task<List<EnvironmentFactor>> GetEnvironmentFactorsByEnvironmentAsync(int environmentId);
    }
}
