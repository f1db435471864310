/*
 * Extends the EmployeeToolSelection repository with two lookups. One returns a single selection
 * for a tool, employee, primary flag and parameter; the other returns a list for an asset, primary
 * flag and employee.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Entities.Measurements;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Interfaces.Measurements;

public interface IEmployeeToolSelectionRepository : IRepository<EmployeeToolSelection>
{
    /// <summary>
    /// Returns one EmployeeToolSelection entity, not a list, for the combination of all four
    /// arguments.
    /// </summary>
    Task<EmployeeToolSelection> GetEmployeeToolSelectionAsync(int toolId, int employeeId, bool isPrimaryTool, int parameterId);
    Task<List<EmployeeToolSelection>> GetEmployeeToolSelectionListAsync(int assetId, bool isPrimaryTool, int employeeId);
}
