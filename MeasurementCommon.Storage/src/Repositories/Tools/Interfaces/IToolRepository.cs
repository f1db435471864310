/*
 * Declares tool queries on top of the base Tool repository. Members cover security verification
 * checks and views, vendor tool validation, and measurement tool views by id or by filter. Others
 * resolve tool ids, tool type ids, asset ids and the ToolApplicationMode for a tool.
 */
using MeasurementCommon.Domain.Models.Tools;
using MeasurementCommon.Storage.Repositories.Base.Interfaces;
using MeasurementCommon.Storage.Repositories.Tools.Filters;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Core.Shared.Models.Tools;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MeasurementCommon.Storage.Repositories.Tools.Interfaces
{
    public interface IToolRepository : IBaseMeasurementRepository<Tool>
    {
        Task<bool> IsToolRequiredSecurityVerificationAsync(int toolId);
        Task<bool> IsVendorToolsValidAsync(int[] toolIds, int vendorCompanyId);
        Task<List<SecurityVerificationView>> GetSecurityVerificationViewsAsync(IEnumerable<int> toolIds);
        /// <summary>
        /// Despite its name, toolIds is a single int here. clientCompanyId is optional and defaults
        /// to null.
        /// </summary>
        Task<MeasurementToolView> GetMeasurementToolViewAsync(int toolIds, int companyId, int? clientCompanyId = null);
        Task<List<MeasurementToolView>> GetMeasurementToolViewsAsync(MeasurementToolViewsSearchFilter filter);
        Task<List<MeasurementToolView>> GetMeasurementToolViewsAsync(int[] toolIds, int companyId);
        /// <summary>
        /// Returns a nullable id, so callers must handle the case where no value is returned.
        /// </summary>
        Task<int?> GetSpecificationToolIdSingleOrDefaultAsync(int toolTypeId, int employeeId);
        Task<int> GetToolTypeIdAsync(int toolId);
        Task<int?> GetToolIdAsync(int assetId, int? toolTypeId);
        /// <summary>
        /// Each identifier is passed twice, as given and in trimmed form, so callers must supply
        /// both versions of the serial number, asset tag and equipment id.
        /// </summary>
        Task<List<int>> GetAssetIdsAsync(int companyId, string serialNumber, string trimmedSerialNumber, string assetTag, string trimmedAssetTag, string equipmentId, string trimmedEquipmentId);
        Task<ToolApplicationMode> GetToolApplicationModeAsync(int toolId);

    }
}
