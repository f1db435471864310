/*
 * Loads every measurement field of a service order as MeasurementFieldFormView rows, mapping them
 * inside the database query.
 */
using AutoMapper.QueryableExtensions;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Helpers;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Repositories.Interfaces.Measurements;
using Sydabex.Data.Views.Measurements;
using Sydabex.Entities.Measurements;

namespace Sydabex.Data.Repositories.Measurements
{
	/// <inheritdoc cref="IMeasurementFieldRepository"/>
	internal sealed class MeasurementFieldRepository : Repository<MeasurementField>, IMeasurementFieldRepository
	{
		public MeasurementFieldRepository(DatabaseContext context) : base(context)
		{
		}

		/// <inheritdoc/>
		public async Task<List<MeasurementFieldFormView>> GetMeasurementFieldFormViewsAsync(int serviceOrderId)
		{
			// Reaches the order through the set, batch and order item navigations. ProjectTo then
			// maps each field to the view as part of the query, so whole entities are not loaded
			// first.
			return await Source
				.Where(item => item.MeasurementSet.MeasurementBatch.ServiceOrderItem.ServiceOrderId == serviceOrderId)
				.ProjectTo<MeasurementFieldFormView>()
				.ToListAsync();
		}
	}
}
