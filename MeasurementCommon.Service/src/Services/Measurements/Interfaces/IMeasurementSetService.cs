/*
 * Declares asynchronous updates to measurement set formatting (decimal places, significant figures
 * and custom field results) plus reading decimal-place views by point ids.
 * UpdateDecimalPlacesAsync has three overloads. They take a single set within a batch, a
 * collection of descriptors within a batch, or an array of set ids that all receive one value.
 */
using MeasurementCommon.Storage.Repositories.Measurements.Views;
using Sydabex.Core.Lib.Enums;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MeasurementCommon.Service.Services.Measurements.Interfaces
{
    public interface IMeasurementSetService
    {
        Task UpdateDecimalPlacesAsync(int measurementBatchId, int measurementSetId, int decimalPlaces);

        Task UpdateDecimalPlacesAsync(ICollection<MeasurementSetDescriptor> descriptors, int measurementBatchId);
        Task UpdateDecimalPlacesAsync(int[] measurementSetIds, int decimalPlaces);

        Task UpdateSignificantFiguresAsync(ICollection<MeasurementSetDescriptor> descriptors, int measurementBatchId);

        Task<List<DecimalPlacesView>> GetDecimalPlacesViewsByPointsAsync(int[] measurementPointIds);

        Task UpdateCustomFieldResultAsync(int measurementSetId, CustomFieldResult customFieldResult);

        Task PreSelectDecimalPlacesAsync(int[] measurementPointIds);
        Task UpdateDecimalPlacesAndSignificantFiguresAsync(IReadOnlyCollection<MeasurementSetDescriptor> descriptors, int measurementBatchId);
    }
}
