/*
 * Turns every Parameter row into a unit-of-measure conversion view. The public method loads all
 * parameters through a private helper, sorted by name and then unit, and copies each one's
 * conversion settings into a view.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Measurement.Storage.Persistence.Context;
using Measurement.Storage.Repositories.Base;
using MeasurementCommon.Domain.Models;
using MeasurementCommon.Storage.Repositories.Parameters.Interfaces;
using Sydabex.Core.Shared.Views;
using Microsoft.EntityFrameworkCore;
using EntityFrameworkQueryableExtensions = Microsoft.EntityFrameworkCore.EntityFrameworkQueryableExtensions;

namespace Measurement.Storage.Repositories.Parameters
{
    public class ParameterRepository : BaseMeasurementRepository<Parameter>, IParameterRepository
    {
        public ParameterRepository(MeasurementDbContext context) : base(context)
        {
        }

        # region IMeasurementUnitOfMeasureConversionRepository

        public async Task<List<UnitOfMeasureConversionView>> GetUnitOfMeasureConversionViewsAsync()
        {
            var parameters = await GetCachedParametersAsync();

            // Produces one view per parameter in the helper's order. The base parameter id,
            // formula, scale factors, offset and group are copied as stored, with no calculation
            // here.
            return parameters.Select(item => new UnitOfMeasureConversionView
            {
                ParameterId = item.Id,
                BaseParameterId = item.BaseParameterId,
                ConversionFormula = item.ConversionFormula,
                ConversionScaleFactor = item.ConversionScaleFactor,
                ConversionLogScaleFactor = item.ConversionLogScaleFactor,
                ConversionOffset = item.ConversionOffset,
                ConversionGroup = item.ConversionGroup
            }).ToList();
        }

        /// <summary>
        /// Each call runs a new query over the whole table and keeps nothing between calls. The
        /// name-then-unit order decides the order of the returned views.
        /// </summary>
        private async Task<List<Parameter>> GetCachedParametersAsync()
        {
            return await Source.OrderBy(item => item.ParameterName).ThenBy(item => item.UnitOfMeasure).ToListAsync();
        }
        #endregion
    }
}
