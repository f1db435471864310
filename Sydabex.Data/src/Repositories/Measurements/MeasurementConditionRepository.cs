/*
 * Loads measurement conditions, either by a list of ids or for every item of one service order.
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
	/// <inheritdoc cref="IMeasurementConditionRepository"/>
	internal sealed class MeasurementConditionRepository : Repository<MeasurementCondition>, IMeasurementConditionRepository
	{
		private readonly IUnitOfWork _uow;

		/// <summary>
		/// Keeps the unit of work so lookups can go through its repository instances.
		/// </summary>
		public MeasurementConditionRepository(IUnitOfWork uow, DatabaseContext context) : base(context)
		{
			_uow = uow;
		}

		/// <inheritdoc/>
		public async Task<List<MeasurementCondition>> GetMeasurementConditionsAsync(int[] measurementConditionIds)
		{
			// Delegates to the inherited GetEntitiesAsync on the repository held by the unit of
			// work, not on this instance. That method decides how ids with no row are handled.
			return await _uow.MeasurementConditionRepository.GetEntitiesAsync(measurementConditionIds);
		}

		/// <inheritdoc/>
		public async Task<List<MeasurementCondition>> GetMeasurementConditionsByOrder(int serviceOrderId)
		{
			// Matches the conditions whose service order item belongs to the given order. There is
			// no ordering, and no match gives an empty list.
			return await Source
					.Where(item => item.ServiceOrderItem.ServiceOrderId == serviceOrderId)
					.ToListAsync();
		}
	}
}
