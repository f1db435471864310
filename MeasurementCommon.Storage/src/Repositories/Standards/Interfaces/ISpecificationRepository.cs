/*
 * Here Specification is the standards entity imported from Domain.Models.Standards, not the
 * generic filter type. Both queries return ApplySpecificationView lists, one from company ids and
 * one from a batch id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Core.Lib.Measurements.MeasurementForm;
using MeasurementCommon.Domain.Models.Standards;
using MeasurementCommon.Storage.Repositories.Base.Interfaces;

namespace MeasurementCommon.Storage.Repositories.Standards.Interfaces;

public interface ISpecificationRepository : IBaseMeasurementRepository<Specification>
{
    Task<List<ApplySpecificationView>> GetApplySpecificationViewsAsync(int standardId, int vendorCompanyId,
        int clientCompanyId, int assetCompanyId);
    Task<List<ApplySpecificationView>> GetPreviousAppliedSpecificationViewsAsync(int measurementBatchId,
        int clientVendorId);
}
