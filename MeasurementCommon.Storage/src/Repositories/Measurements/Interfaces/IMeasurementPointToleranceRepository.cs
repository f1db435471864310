/*
 * Declares asynchronous access to MeasurementPointTolerance entities on the shared base
 * measurement repository. It offers a company-scoped validity check over an id array, and two list
 * lookups overloaded on either a caller-built Specification or an array of measurement point ids.
 */
using MeasurementCommon.Domain.Models.Measurements;
using MeasurementCommon.Storage.Repositories.Base.Interfaces;
using Sydabex.Core.Lib.Specifications;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MeasurementCommon.Storage.Repositories.Measurements.Interfaces
{
    public interface IMeasurementPointToleranceRepository : IBaseMeasurementRepository<MeasurementPointTolerance>
    {
        Task<bool> IsMeasurementPointToleranceValidAsync(int companyId, int[] measurementPointToleranceIds);
        Task<List<MeasurementPointTolerance>> GetMeasurementPointTolerancesAsync(Specification<MeasurementPointTolerance> specification);
        Task<List<MeasurementPointTolerance>> GetMeasurementPointTolerancesAsync(int[] measurementPointIds);
    }
}
