/*
 * Reads an employee's tool selections, looking one up by tool, parameter and primary flag, or
 * listing the non-auxiliary selections for one asset.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Repositories.Interfaces.Measurements;
using Sydabex.Entities.Measurements;

namespace Sydabex.Data.Repositories.Measurements
{
	/// <inheritdoc cref="IEmployeeToolSelectionRepository"/>
	internal sealed class EmployeeToolSelectionRepository : Repository<EmployeeToolSelection>, IEmployeeToolSelectionRepository
	{
		private readonly IUnitOfWork _uow;

		/// <summary>
		/// Both dependencies are required; the context goes to the base class and the unit of work
		/// is stored.
		/// </summary>
		public EmployeeToolSelectionRepository(IUnitOfWork uow, DatabaseContext context) : base(context)
		{
			_uow = uow;
		}

		/// <inheritdoc/>
		public async Task<EmployeeToolSelection> GetEmployeeToolSelectionAsync(int toolId, int employeeId, bool isPrimaryTool, int parameterId)
		{
			// The four filters are ANDed. The method returns null when nothing matches. With
			// several matches and no ordering, which row comes back is not fixed.
			return await Source
				.Where(item => item.ToolId == toolId)
				.Where(item => item.EmployeeId == employeeId)
				.Where(item => item.IsPrimaryTool == isPrimaryTool)
				.Where(item => item.ParameterId == parameterId)
				.FirstOrDefaultAsync();
		}

		/// <inheritdoc/>
		public Task<List<EmployeeToolSelection>> GetEmployeeToolSelectionListAsync(int assetId, bool isPrimaryTool, int employeeId)
		{
			// Returns the query task without awaiting it, so the caller awaits. Auxiliary tools
			// are dropped, and no match yields an empty list.
			return Source
				.Where(item => item.AssetId == assetId)
				.Where(item => item.EmployeeId == employeeId)
				.Where(item => item.IsPrimaryTool == isPrimaryTool)
				.Where(item => !item.IsAuxiliaryTool)
				.ToListAsync();
		}
	}
}
