/*
 * Reads environment factor rows through the base repository's Source query. It returns them either
 * as FactorView projections filtered by tool or environment ids and by factor kinds, or as full
 * entities for one environment. The view queries skip rows that carry a station id. Because each
 * filter uses array Contains, an empty id array or factor array gives an empty list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Measurement.Storage.Repositories.Base;
using Measurement.Storage.Persistence.Context;
using MeasurementCommon.Domain.Models;
using MeasurementCommon.Storage.Repositories.Factors.Interfaces;
using MeasurementCommon.Storage.Persistence.Uow;
using Microsoft.EntityFrameworkCore;
using MeasurementCommon.Storage.Views;
using Sydabex.Core.Lib.Enums;

namespace Measurement.Storage.Repositories.Factors
{
    public class EnvironmentFactorRepository : BaseMeasurementRepository<EnvironmentFactor>, IEnvironmentFactorRepository
    {
        private readonly IMeasurementUnitOfWork _uow;
        public EnvironmentFactorRepository(IMeasurementUnitOfWork uow, MeasurementDbContext context) : base(context)
        {
            _uow = uow;
        }

        /// <summary>
        /// A factor qualifies when any of the given tools has an asset in the same environment.
        /// That tool check is written as a subquery over the unit of work's tool source rather than
        /// as a separate lookup.
        /// </summary>
        public async Task<List<FactorView>> GetToolEnvironmentFactorViewsAsync(int[] toolIds, EnvironmentFactors[] factors)
        {
            return await Source
                .Where(item => item.StationId == null)
                .Where(item => _uow.ToolRepository.Source.Any(tool => toolIds.Contains(tool.Id) && tool.Asset.EnvironmentId == item.EnvironmentId))
                .Where(item => factors.Contains(item.FactorId))
                .Select(
                    item => new FactorView()
                    {
                        EnvironmentId = item.EnvironmentId,
                        FactorName = item.FactorName,
                        FactorValue = item.FactorValue,
                        FactorUom = item.FactorUom,
                        ValidUom = item.ValidUom,
                        FactorId = item.FactorId,
                        ValidRangeMin = item.ValidRangeMin,
                        ValidRangeMax = item.ValidRangeMax,
                        LastModifiedOnUtc = item.UpdatedOnUtc,
                    }
                ).ToListAsync();
        }

        /// <summary>
        /// Uses the same projection as the tool-based lookup but matches environment ids directly.
        /// LastModifiedOnUtc carries the row's UpdatedOnUtc.
        /// </summary>
        public async Task<List<FactorView>> GetEnvironmentFactorViewsAsync(int[] environmentIds, EnvironmentFactors[] factors)
        {
            return await Source
                .Where(item => item.StationId == null)
                .Where(item => environmentIds.Contains(item.EnvironmentId))
                .Where(item => factors.Contains(item.FactorId))
                .Select(
                    item => new FactorView()
                    {
                        EnvironmentId = item.EnvironmentId,
                        FactorName = item.FactorName,
                        FactorValue = item.FactorValue,
                        FactorUom = item.FactorUom,
                        ValidUom = item.ValidUom,
                        FactorId = item.FactorId,
                        ValidRangeMin = item.ValidRangeMin,
                        ValidRangeMax = item.ValidRangeMax,
                        LastModifiedOnUtc = item.UpdatedOnUtc,
                    }
                ).ToListAsync();
        }

        /// <summary>
        /// Unlike the view lookups, this returns every factor of the environment as full entities,
        /// with no station or factor-kind filter, so rows bound to a station are included.
        /// </summary>
        public async Task<List<EnvironmentFactor>> GetEnvironmentFactorsByEnvironmentAsync(int environmentId)
        {
            return await Source.Where(item => item.EnvironmentId == environmentId).ToListAsync();
        }
    }
}
