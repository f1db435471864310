/*
 * Returns AutoMapper form views of the measurement sets under one service order, the set-level
 * match to the point and tolerance form-view reads.
 */
using AutoMapper.QueryableExtensions;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Helpers;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Repositories.Interfaces.Measurements;
using Sydabex.Data.Views.Measurements;
using Sydabex.Entities.Measurements;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Measurements
{
    internal sealed class MeasurementSetRepository : Repository<MeasurementSet>, IMeasurementSetRepository
    {
        public MeasurementSetRepository(DatabaseContext context) : base(context)
        {
        }

        public async Task<List<MeasurementSetFormView>> GetMeasurementSetFormViewsAsync(int serviceOrderId)
        {
            // Matches sets through batch and item to the ServiceOrderId, and ProjectTo selects
            // only the mapped columns. An unknown order gives an empty list.
            return await Source
                        .Where(item => item.MeasurementBatch.ServiceOrderItem.ServiceOrderId == serviceOrderId)
                        .ProjectTo<MeasurementSetFormView>()
                        .ToListAsync();
        }
    }
}
