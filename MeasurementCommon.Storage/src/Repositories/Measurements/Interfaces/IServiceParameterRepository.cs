/*
 * Extends the base repository for ServiceParameter with one settings query keyed by service level,
 * several service options, a leaf category and a client company.
 */
using MeasurementCommon.Domain.Models.ServiceCapabilities;
using MeasurementCommon.Storage.Repositories.Base.Interfaces;
using Sydabex.Core.Lib.Models.Measurements.Init;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MeasurementCommon.Storage.Repositories.Measurements.Interfaces;

public interface IServiceParameterRepository : IBaseMeasurementRepository<ServiceParameter>
{
    Task<List<ServiceParameterSettingsView>> GetServiceParameterSettingsViewsAsync(
        int serviceLevelId,
        int[] serviceOptionIds,
        int leafCategoryId,
        int clientCompanyId);
}
