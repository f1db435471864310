/*
 * Fetches measurement condition factors, either for a set of condition ids or for every condition
 * belonging to one service order.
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
	/// <inheritdoc cref="IMeasurementConditionFactorRepository"/>
	internal sealed class MeasurementConditionFactorRepository : Repository<MeasurementConditionFactor>, IMeasurementConditionFactorRepository
	{
		private readonly IUnitOfWork _uow;

		/// <summary>
		/// Stores the unit of work for queries routed through it.
		/// </summary>
		public MeasurementConditionFactorRepository(IUnitOfWork uow, DatabaseContext context) : base(context)
		{
			_uow = uow;
		}

		/// <inheritdoc />
		public async Task<List<MeasurementConditionFactor>> GetMeasurementFactorsByConditionsAsync(int[] mConditionIds)
		{
			// Reads through the unit of work's factor repository instead of this instance's
			// Source. Contains on the array becomes an IN filter, and an empty array yields an
			// empty list.
			return await _uow.MeasurementConditionFactorRepository.Source
				.Where(item => mConditionIds.Contains(item.MeasurementConditionId))
				.ToListAsync();
		}

		/// <inheritdoc/>
		public async Task<List<MeasurementConditionFactor>> GetMeasurementConditionFactorsByOrder(int serviceOrderId)
		{
			// Navigates from the condition to the service order item and then to the order id.
			// This returns factors for all items of the order, unordered.
			return await Source
				.Where(item => item.MeasurementCondition.ServiceOrderItem.ServiceOrderId == serviceOrderId)
				.ToListAsync();
		}
	}
}
