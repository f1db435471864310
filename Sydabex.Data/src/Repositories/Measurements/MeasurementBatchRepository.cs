/*
 * Reads measurement batches for service orders. It resolves a batch id from a measurement set,
 * lists the batches of one order item as small views sorted by type, and builds form views for
 * every batch in a whole order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Repositories.Interfaces.Measurements;
using Sydabex.Data.Views.Measurements;
using Sydabex.Entities.Measurements;


namespace Sydabex.Data.Repositories.Measurements
{
	/// <inheritdoc cref="IMeasurementBatchRepository"/>
	internal sealed class MeasurementBatchRepository : Repository<MeasurementBatch>, IMeasurementBatchRepository
	{
		private readonly IUnitOfWork _uow;

		/// <summary>
		/// The unit of work is kept so queries can reach sibling repositories such as the
		/// measurement set repository.
		/// </summary>
		public MeasurementBatchRepository(IUnitOfWork uow, DatabaseContext context) : base(context)
		{
			_uow = uow;
		}

		/// <inheritdoc/>
		public async Task<int> GetMeasurementBatchIdBySetAsync(int measurementSetId)
		{
			// Queries the measurement set table through the unit of work rather than this
			// repository's Source, selecting only the foreign key. An unknown set id gives 0, the
			// int default.
			return await _uow.MeasurementSetRepository.Source.Where(item => item.Id == measurementSetId)
				.Select(item => item.MeasurementBatchId)
				.FirstOrDefaultAsync();
		}

		/// <inheritdoc/>
		public async Task<List<MeasurementBatchView>> GetMeasurementBatchTypesByServiceOrderItemIdAsync(int serviceOrderItemId)
		{
			// Each batch becomes a view holding type, id and result, and the rows are sorted by
			// BatchType. An item with no batches gives an empty list.
			return await Source.Where(item => item.ServiceOrderItemId == serviceOrderItemId)
				.Select(item => new MeasurementBatchView
				{
					BatchType = item.BatchType,
					MeasurementBatchId = item.Id,
					BatchResult = item.BatchResult
				})
				.OrderBy(item => item.BatchType)
				.ToListAsync();
		}

		/// <inheritdoc/>
		public async Task<List<MeasurementBatchFormView>> GetMeasurementBatchFormViewsAsync(int serviceOrderId)
		{
			// Filters through the ServiceOrderItem navigation, so the batches of every item in the
			// order come back in one query. The rows are not ordered.
			return await Source
				.Where(item => item.ServiceOrderItem.ServiceOrderId == serviceOrderId)
				.Select(item => new MeasurementBatchFormView
				{
					BatchType = item.BatchType,
					MeasurementBatchId = item.Id,
					ServiceOrderItemId = item.ServiceOrderItemId,
					StandardId = item.StandardId,
					StandardGroup = item.StandardGroup,
					StandardSubtitle = item.StandardSubtitle,
					StandardTitle = item.StandardTitle
				})
				.ToListAsync();
		}
	}
}
