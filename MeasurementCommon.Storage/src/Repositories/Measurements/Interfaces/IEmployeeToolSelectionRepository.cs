/*
 * Declares queries over employee tool selections on top of the base repository: existence and
 * validity checks, lookups by tool, employee, asset, service order, login session or selection
 * date, and view projections for auxiliary tools and for filtered lists. Most lookups are narrowed
 * by a primary-tool flag and a parameter id.
 */
using MeasurementCommon.Storage.Repositories.Base.Interfaces;
using MeasurementCommon.Storage.Repositories.Tools.Filters;
using Sydabex.Core.Lib.Models.Measurements;
using System.Collections.Generic;
using System.Threading.Tasks;
using EmployeeToolSelection = MeasurementCommon.Domain.Models.Tools.EmployeeToolSelection;

namespace MeasurementCommon.Storage.Repositories.Measurements.Interfaces
{
	public interface IEmployeeToolSelectionRepository : IBaseMeasurementRepository<EmployeeToolSelection>
	{
		Task<bool> IsEmployeeToolSelectionsValidAsync(int companyId, int[] employeeToolSelectionIds);
		/// <summary>
		/// Its int arguments run tool, employee, then parameter, while IsExistAsync below takes
		/// employee, parameter, then tool; swapped ints still compile, so match each call to its
		/// own signature.
		/// </summary>
		Task<EmployeeToolSelection> GetEmployeeToolSelectionAsync(int toolId, int employeeId, bool isPrimaryTool, int parameterId);
        Task<bool> IsExistAsync(int employeeId, int parameterId, int toolId, bool isPrimary);
        Task<bool> IsAuxiliaryToolExistAsync(int employeeId, int toolId);
        Task<List<EmployeeToolSelection>> GetEmployeeToolSelectionsByToolAsync(int toolId);
        /// <summary>
        /// In this overload the first int is the employee id, whereas the one-argument overload
        /// above takes a tool id.
        /// </summary>
        Task<List<EmployeeToolSelection>> GetEmployeeToolSelectionsByToolAsync(int employeeId, int toolId);
        Task<List<EmployeeToolSelection>> GetAuxiliaryToolSelectionsAsync(int[] toolIds, int employeeId);
        Task<List<AuxiliaryToolSelectionView>> GetAuxiliaryToolSelectionViewsAsync(int employeeId, int currentCompanyId);
        Task<List<EmployeeToolSelectionView>> GetEmployeeToolSelectionViewsAsync(EmployeeToolSelectionViewFilter filter);
        Task<List<EmployeeToolSelection>> GetEmployeeToolSelectionsByEmployeeAsync(int employeeId);
        Task<List<EmployeeToolSelection>> GetEmployeeToolSelectionByAssetListAsync(int assetId, bool isPrimaryTool, int employeeId, int parameterId);
        Task<List<EmployeeToolSelection>> GetEmployeeToolSelectionByOrderListAsync(int serviceOrderId, bool isPrimaryTool, int employeeId,int parameterId);
        Task<List<EmployeeToolSelection>> GetEmployeeToolSelectionByLoginSessionListAsync(string sessionToken, bool isPrimaryTool, int employeeId, int parameterId);
        /// <summary>
        /// Shares its name with the single-selection lookup above but returns a list and matches
        /// several parameter ids at once.
        /// </summary>
        Task<List<EmployeeToolSelection>> GetEmployeeToolSelectionAsync(int employeeId, bool isPrimaryTool, List<int> parameterIds);
        Task<List<EmployeeToolSelection>> GetEmployeeToolSelectionsAsync(int employeeId, bool isPrimaryTool, int parameterId, int[] toolIds);
        Task<List<EmployeeToolSelection>> GetEmployeeToolSelectionBySelectionDateListAsync(bool isPrimaryTool, int employeeId, int parameterId);
        Task<List<EmployeeToolSelection>> GetEmployeeToolSelectionByAllOrdersListAsync(bool isPrimaryTool, int employeeId, int parameterId);
    }
}
