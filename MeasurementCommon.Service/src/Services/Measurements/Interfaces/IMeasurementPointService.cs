/*
 * Declares asynchronous operations on measurement points. They update and create points, set
 * expected values, choose and reset tool ranges, recalculate specification conversions, and store
 * decimal places, precision and uncertainty parameters. Several members come in a by-batch form
 * that takes one batch id and a by-points form that takes an array of point ids, so callers can
 * act on a whole batch or a chosen subset.
 */
using MeasurementCommon.Service.Descriptors;
using MeasurementCommon.Storage.Repositories.Measurements.Views;
using MeasurementCommon.Storage.Views;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Measurements.MeasurementForm;
using Sydabex.Core.Shared.Measurements.MeasurementForm.UncertaintyCalculation.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MeasurementCommon.Service.Services.Measurements.Interfaces
{
    public interface IMeasurementPointService
    {
        Task UpdateMeasurementPointsAsync(int measurementBatchId, IReadOnlyCollection<MeasurementPointView> measurementPointViews, IReadOnlyCollection<MeasurementSetDescriptor> measurementSets);

        Task<List<MeasurementSetView>> GetMeasurementSetViewsByBatchAsync(int measurementBatchId);

        Task UpdateExpectedValueAsync(UpdateExpectedValueDescriptor descriptor);

        Task ApplyToolRangeToMeasurementPointsAsync(MeasurementToolType measurementToolType, ICollection<MeasurementPointToolRangeView> toolRanges);

        /// <summary>
        /// Takes the same UncertaintyCalculationParameterView list that
        /// GetMuParametersByMeasurementAsync returns, so a caller can read, edit and write back the
        /// parameters of one measurement.
        /// </summary>
        Task UpdateMuParametersAsync(List<UncertaintyCalculationParameterView> parameters, int measurementId);

        Task<List<UncertaintyCalculationParameterView>> GetMuParametersByMeasurementAsync(int measurementId);

        Task ResetSelectedToolRangesByPointsAsync(int[] measurementPointIds);

        Task CreateMeasurementPointsAsync(List<MeasurementPointView> newMeasurementPoints);

        Task CalculateSpecificationConversionsByBatchAsync(int measurementBatchId);

        Task CalculateSpecificationConversionsAsync(int[] measPointIds);

        Task UpdateDecimalPlacesAsync(int measurementId, int decimalPlaces);

        Task UpdateMeasurementPointToolRangeAsync(List<(int measurementPointId, int? measurementTolId)> preselectedPointToolViews);

        /// <summary>
        /// setExpectedValueFromTool defaults to true, so a caller that does not want it must pass
        /// false.
        /// </summary>
        Task PreSelectToolRangeAsync(int[] measurementPointIds, bool setExpectedValueFromTool = true);

        Task UpdatePrecisionAsync(int measurementId, decimal? precision);

        Task CreateHysteresisPointsByBatchAsync(int measurementBatchId);
    }
}
