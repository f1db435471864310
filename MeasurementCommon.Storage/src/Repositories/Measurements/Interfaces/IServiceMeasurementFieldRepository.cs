/*
 * Loads measurement field configurations for an array of service measurement ids, without deriving
 * from the base repository.
 */
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Core.Lib.Models.Measurements.Init;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MeasurementCommon.Storage.Repositories.Measurements.Interfaces;

public interface IServiceMeasurementFieldRepository
{
    Task<List<MeasurementFieldConfiguration>> GetMeasurementFieldConfigurationsAsync(int[] serviceMeasurementIds);
}
