/*
 * Declares asynchronous update, add and delete of measurement point tolerances. Update and add
 * take read-only collections of MeasurementPointToleranceView, while delete takes only point ids.
 */
using Sydabex.Core.Lib.Measurements.MeasurementForm;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MeasurementCommon.Service.Services.Measurements.Interfaces
{
    public interface IMeasurementPointToleranceService
    {
        Task UpdateMeasurementPointTolerancesAsync(IReadOnlyCollection<MeasurementPointToleranceView> measurementPointToleranceViews);

        Task AddMeasurementPointTolerancesAsync(IReadOnlyCollection<MeasurementPointToleranceView> measurementPointToleranceViews);

        Task DeleteMeasurementPointTolerancesAsync(int[] measurementPointIds);
    }
}
