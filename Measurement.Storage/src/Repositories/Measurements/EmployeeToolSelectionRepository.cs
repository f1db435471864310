/*
 * Answers read-only queries about the tools each employee has selected, stored as
 * EmployeeToolSelection rows read through the inherited Source query. Each method chains Where
 * filters on employee, tool, parameter, primary flag and auxiliary flag, then ends with one EF
 * Core call that runs the query and returns a list, a single row, or an Any/All answer.
 * Non-auxiliary selections are matched by parameter and primary role, while auxiliary ones are
 * matched by employee and tool alone. Where company scope applies, it is reached through the
 * tool's asset and site, and the view methods also drop assets that are deleted or carry a
 * RetirmentDate.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MeasurementCommon.Domain.Models.Tools;
using MeasurementCommon.Storage.Repositories.Base.Interfaces;
using MeasurementCommon.Storage.Repositories.Measurements.Interfaces;
using MeasurementCommon.Storage.Repositories.Tools.Filters;
using Measurement.Storage.Repositories.Base;
using Measurement.Storage.Persistence.Context;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Core.Lib.Enums;

namespace Measurement.Storage.Repositories.Measurements
{
    public class EmployeeToolSelectionRepository : BaseMeasurementRepository<EmployeeToolSelection>, IEmployeeToolSelectionRepository, IBaseMeasurementRepository<EmployeeToolSelection>
    {
        /// <summary>
        /// The context is passed straight to the base class, and every query below reads through
        /// the inherited Source.
        /// </summary>
        public EmployeeToolSelectionRepository(MeasurementDbContext context) : base(context)
        {
        }
        /// <summary>
        /// Only ids that match a row are checked, so unknown ids do not make the result false, and
        /// since All is true over an empty set, an empty array also returns true. Example: ids {4,
        /// 9}, where 4 belongs to company 2 and 9 does not exist, with companyId 2, returns true.
        /// </summary>
        public async Task<bool> IsEmployeeToolSelectionsValidAsync(int companyId, int[] employeeToolSelectionIds)
        {
            return await Source.Where(item => employeeToolSelectionIds.Contains(item.Id))
                .AllAsync(item => item.Tool.Asset.Site.CompanyId == companyId);
        }
        /// <summary>
        /// Unlike the other parameter lookups, this one does not exclude auxiliary rows, and with
        /// no ordering the database decides which row comes back when several match; it returns
        /// null when none match.
        /// </summary>
        public async Task<EmployeeToolSelection?> GetEmployeeToolSelectionAsync(int toolId, int employeeId, bool isPrimaryTool, int parameterId)
        {
            // ParameterId is nullable here, so rows whose ParameterId is null never equal the int
            // argument and are never returned.
            return await Source.Where(item => item.ToolId == toolId)
                .Where(item => item.EmployeeId == employeeId)
                .Where(item => item.IsPrimaryTool == isPrimaryTool)
                .Where(item => item.ParameterId == parameterId)
                .FirstOrDefaultAsync();
        }
        /// <summary>
        /// Checks for a non-auxiliary selection that matches all four keys exactly, such as before
        /// adding one for the same employee, parameter, tool and role.
        /// </summary>
        public async Task<bool> IsExistAsync(int employeeId, int parameterId, int toolId, bool isPrimary)
        {
            return await Source.Where(item => !item.IsAuxiliaryTool)
                .Where(item => item.IsPrimaryTool == isPrimary)
                .Where(item => item.ParameterId == parameterId)
                .Where(item => item.ToolId == toolId)
                .Where(item => item.EmployeeId == employeeId)
                .AnyAsync();
        }
        /// <summary>
        /// Auxiliary selections carry no parameter or primary role in this check, so any auxiliary
        /// row for this employee and tool counts as existing.
        /// </summary>
        public async Task<bool> IsAuxiliaryToolExistAsync(int employeeId, int toolId)
        {
            return await Source.Where(item => item.IsAuxiliaryTool)
                .Where(item => item.ToolId == toolId)
                .Where(item => item.EmployeeId == employeeId)
                .AnyAsync();
        }
        /// <summary>
        /// Obtiene la lista de seleccion de herramientas de empleado por [herramienta]
        /// </summary>
        public async Task<List<EmployeeToolSelection>> GetEmployeeToolSelectionsByToolAsync(int toolId)
        {
            // Returns rows for every employee and both auxiliary and non-auxiliary kinds, as long
            // as they point at this tool.
            return await Source.Where(item => item.ToolId == toolId).ToListAsync();
        }
        /// <summary>
        /// Obtiene la lista de seleccion de herramientas de empleado por [colaborador y herramienta]
        /// </summary>
        public Task<List<EmployeeToolSelection>> GetEmployeeToolSelectionsByToolAsync(int employeeId, int toolId)
        {
            // This overload narrows to one employee but, like the one above, keeps auxiliary rows;
            // it returns the EF Core task directly instead of awaiting it.
            return Source.Where(item => item.EmployeeId == employeeId)
                .Where(item => item.ToolId == toolId)
                .ToListAsync();
        }
        /// <summary>
        /// Contains on the array becomes an IN list, so an empty toolIds array yields an empty
        /// list.
        /// </summary>
        public async Task<List<EmployeeToolSelection>> GetAuxiliaryToolSelectionsAsync(int[] toolIds, int employeeId)
        {
            return await Source.Where(item => toolIds.Contains(item.ToolId))
                .Where(item => item.EmployeeId == employeeId)
                .Where(item => item.IsAuxiliaryTool)
                .ToListAsync();
        }

        /// <summary>
        /// Scoped to the current company through tool, asset and site, and only assets that are not
        /// deleted and have no RetirmentDate are kept; the rows come back in no set order.
        /// </summary>
        public async Task<List<AuxiliaryToolSelectionView>> GetAuxiliaryToolSelectionViewsAsync(int employeeId, int currentCompanyId)
        {
            return await Source.Where(item => item.Tool.Asset.Site.CompanyId == currentCompanyId)
                .Where(item => !item.Tool.Asset.IsDeleted)
                .Where(item => item.Tool.Asset.RetirmentDate == null)
                .Where(item => item.EmployeeId == employeeId)
                .Where(item => item.IsAuxiliaryTool)
                .Select(item => new AuxiliaryToolSelectionView
                {
                    ToolId = item.ToolId,
                    RuleSelectionScope = item.SelectionScope,
                    SessionToken = item.SessionToken,
                    ServiceOrderId = item.ServiceOrderId,
                    SelectionDate = item.SelectionDate
                }).ToListAsync();
        }
        /// <summary>
        /// Obtiene la lista de seleccion de herramientas de empleado usando el filtro
        /// </summary>
        public async Task<List<EmployeeToolSelectionView>> GetEmployeeToolSelectionViewsAsync(EmployeeToolSelectionViewFilter filter)
        {
            // Keeps a selection when its parameter is in ParameterIds or its parameter's tool type
            // is in ToolTypeIds, so an empty list on one side just leaves the other to match. A
            // tool whose NextServiceDate equals ClientLocalTime is already left out because the
            // comparison is strict. Results come highest SelectionScope first, and within a scope
            // the oldest (lowest Id) first, so callers reading the first match per scope get the
            // earliest pick.
            return await Source.Where(item => item.Tool.Asset.Site.CompanyId == filter.CompanyId)
                .Where(item => item.EmployeeId == filter.EmployeeId)
                .Where(item => !item.IsAuxiliaryTool)
                .Where(item => filter.ParameterIds.Contains(item.ParameterId)
                    || filter.ToolTypeIds.Contains(item.Parameter.ToolTypeId)
                ).Where(item => !item.Tool.Asset.IsDeleted)
                .Where(item => item.Tool.Asset.RetirmentDate == null)
                .Where(item => item.Tool.NextServiceDate == null || item.Tool.NextServiceDate > filter.ClientLocalTime)
                .OrderByDescending(item => item.SelectionScope)
                .ThenBy(item => item.Id)
                .Select(item => new EmployeeToolSelectionView
                {
                    ToolId = item.ToolId,
                    ParameterId = item.ParameterId,
                    ToolTypeId = item.Parameter.ToolTypeId,
                    IsPrimary = item.IsPrimaryTool,
                    RuleSelectionScope = item.SelectionScope,
                    SessionToken = item.SessionToken,
                    AssetId = item.AssetId,
                    ServiceOrderId = item.ServiceOrderId,
                    SelectionDate = item.SelectionDate
                }).ToListAsync();
        }
        /// <summary>
        /// Obtiene la lista de seleccion de herramientas de empleado por [colaborador]
        /// </summary>
        public async Task<List<EmployeeToolSelection>> GetEmployeeToolSelectionsByEmployeeAsync(int employeeId)
        {
            // Returns every selection of the employee, of every kind, with no company or asset
            // filter.
            return await Source.Where(item => item.EmployeeId == employeeId).ToListAsync();
        }
        /// <summary>
        /// The asset-scoped lookup, one of a family with the order, session and scope lookups below
        /// that share the same employee, parameter, role and non-auxiliary filters and differ only
        /// in their first condition.
        /// </summary>
        public Task<List<EmployeeToolSelection>> GetEmployeeToolSelectionByAssetListAsync(int assetId, bool isPrimaryTool, int employeeId, int parameterId)
        {
            return Source.Where(item => item.AssetId == assetId)
                .Where(item => item.EmployeeId == employeeId)
                .Where(item => item.ParameterId == parameterId)
                .Where(item => item.IsPrimaryTool == isPrimaryTool)
                .Where(item=> !item.IsAuxiliaryTool)
                .ToListAsync();
        }
        /// <summary>
        /// Service-order-scoped lookup; rows with a different or empty ServiceOrderId are left out.
        /// </summary>
        public Task<List<EmployeeToolSelection>> GetEmployeeToolSelectionByOrderListAsync(int serviceOrderId, bool isPrimaryTool, int employeeId, int parameterId)
        {
            return Source.Where(item => item.ServiceOrderId == serviceOrderId)
                .Where(item => item.EmployeeId == employeeId)
                .Where(item => item.ParameterId == parameterId)
                .Where(item => item.IsPrimaryTool == isPrimaryTool)
                .Where(item => !item.IsAuxiliaryTool)
                .ToListAsync();
        }
        /// <summary>
        /// Login-session-scoped lookup, matching SessionToken exactly as stored.
        /// </summary>
        public Task<List<EmployeeToolSelection>> GetEmployeeToolSelectionByLoginSessionListAsync(string sessionToken, bool isPrimaryTool, int employeeId, int parameterId)
        {
            return Source.Where(item => item.SessionToken == sessionToken)
                .Where(item => item.EmployeeId == employeeId)
                .Where(item => item.ParameterId == parameterId)
                .Where(item => item.IsPrimaryTool == isPrimaryTool)
                .Where(item => !item.IsAuxiliaryTool)
                .ToListAsync();
        }
        /// <summary>
        /// A null ParameterId becomes 0 before the IN check, so a row without a parameter is
        /// returned only when parameterIds contains 0. Example: parameterIds {0, 7} matches rows
        /// with ParameterId 7 and rows with no parameter.
        /// </summary>
        public Task<List<EmployeeToolSelection>> GetEmployeeToolSelectionAsync(int employeeId, bool isPrimaryTool, List<int> parameterIds)
        {
            return Source.Where(item => item.EmployeeId == employeeId)
                .Where(item => parameterIds.Contains(item.ParameterId ?? 0))
                .Where(item => item.IsPrimaryTool == isPrimaryTool)
                .Where(item => !item.IsAuxiliaryTool)
                .ToListAsync();
        }
        /// <summary>
        /// All five conditions must hold, and an empty toolIds array gives an empty list.
        /// </summary>
        public Task<List<EmployeeToolSelection>> GetEmployeeToolSelectionsAsync(int employeeId, bool isPrimaryTool, int parameterId, int[] toolIds)
        {
            return Source.Where(item => item.EmployeeId == employeeId)
                .Where(item => item.ParameterId == parameterId)
                .Where(item => item.IsPrimaryTool == isPrimaryTool)
                .Where(item => !item.IsAuxiliaryTool)
                .Where(item => toolIds.Contains(item.ToolId))
                .ToListAsync();
        }
        public Task<List<EmployeeToolSelection>> GetEmployeeToolSelectionBySelectionDateListAsync(bool isPrimaryTool, int employeeId, int parameterId)
        {
            // Only rows saved under the RecentSelectionDate scope are returned, whatever their
            // asset, order or session.
            return Source.Where(item => item.SelectionScope == RuleSelectionScope.RecentSelectionDate)
                .Where(item => item.EmployeeId == employeeId)
                .Where(item => item.ParameterId == parameterId)
                .Where(item => item.IsPrimaryTool == isPrimaryTool)
                .Where(item => !item.IsAuxiliaryTool)
                .ToListAsync();
        }
        public Task<List<EmployeeToolSelection>> GetEmployeeToolSelectionByAllOrdersListAsync(bool isPrimaryTool, int employeeId, int parameterId)
        {
            // Only rows saved under the AllOrders scope are returned, with the same employee,
            // parameter, role and non-auxiliary filters as the lookups above.
            return Source.Where(item => item.SelectionScope == RuleSelectionScope.AllOrders)
                .Where(item => item.EmployeeId == employeeId)
                .Where(item => item.ParameterId == parameterId)
                .Where(item => item.IsPrimaryTool == isPrimaryTool)
                .Where(item => !item.IsAuxiliaryTool)
                .ToListAsync();

        }
    }
}
