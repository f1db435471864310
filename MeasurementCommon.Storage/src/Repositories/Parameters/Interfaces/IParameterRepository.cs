/*
 * Adds a parameterless query returning every unit-of-measure conversion view alongside the base
 * Parameter repository.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Core.Shared.Views;
using MeasurementCommon.Domain.Models;
using MeasurementCommon.Storage.Repositories.Base.Interfaces;

namespace MeasurementCommon.Storage.Repositories.Parameters.Interfaces;

public interface IParameterRepository : IBaseMeasurementRepository<Parameter>
{
    Task<List<UnitOfMeasureConversionView>> GetUnitOfMeasureConversionViewsAsync();
}
