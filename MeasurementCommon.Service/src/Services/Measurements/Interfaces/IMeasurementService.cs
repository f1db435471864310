/*
 * Declares the main measurement operations: recalculating by measurement or point, composing
 * calculation inputs, resetting measurements, reading as-found and previous results, and managing
 * technician, uncertainty-budget and form settings. The inputs to CalculateMeasurementAsync line
 * up with other members, since PullRoundingTypeParametersAsync returns its RoundingTypeParameters
 * and ComposeMeasurementParametersAsync its parameter list, both from one MeasurementFormInfo. The
 * optional UncertaintyModel matches the return type of one
 * IMeasurementUncertaintyService.CalculateUncertaintyAsync overload. GetMeasurementSource is the
 * only member that does not return a Task.
 */
using MeasurementCommon.Domain.Models.Measurements;
using MeasurementCommon.Service.Descriptors;
using MeasurementCommon.Service.Descriptors.MeasurementForm;
using MeasurementCommon.Storage.Repositories.Measurements.Views;
using MeasurementCommon.Storage.Repositories.Measurements.Views.Api;
using MeasurementCommon.Storage.Repositories.Uncertainties.Views;
using MeasurementCommon.Storage.Views;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Measurements.MeasurementForm;
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.CalculationRounding.RoundingTypeParameters;
using Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.Models;
using Sydabex.Core.Shared.Measurements.MeasurementForm.UncertaintyCalculation.Models;
using Sydabex.Core.Shared.Models.Measurements;
using Sydabex.Core.Shared.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MeasurementCommon.Service.Services.Measurements.Interfaces
{
    public interface IMeasurementService
    {
        Task UpdateTestAccuracyRatioAsync(int[] measurementPointIds);

        /// <summary>
        /// Returns a nullable id, so callers must handle a null result.
        /// </summary>
        Task<int?> GetLastServiceMeasurementBatchIdAsync(int currentMeasurementBatchId, int assetId, MeasurementBatchType batchType);

        Task<List<MeasurementSetOverlayModel>> GetAsFoundMeasurementsAsync(int serviceOrderItemId);

        Task<List<MeasurementSetOverlayModel>> GetLastMeasurementsAsync(int measurementBatchId);

        /// <summary>
        /// uncertaintyModel defaults to null, and a caller that already holds a calculated
        /// UncertaintyModel can pass it in.
        /// </summary>
        Task RecalculateMeasurementAsync(MeasurementFormInfo measurementForm, int measurementId, UncertaintyModel uncertaintyModel = null);

        Task RecalculateMeasurementsByPointAsync(int measurementPointId, bool updateTechnician = true);
        /// <summary>
        /// updateTechnician defaults to true here, in RecalculateMeasurementsAsync and in
        /// CalculateMeasurementAsync, so callers must pass false explicitly to turn it off.
        /// </summary>
        Task RecalculateMeasurementsByPointsAsync(int[] measurementPointIds, UncertaintyModel uncertaintyModel = null, bool updateTechnician = true);

        Task RecalculateMeasurementsAsync(int[] measurementIds, UncertaintyModel uncertaintyModel = null, bool updateTechnician = true);

        Task CalculateMeasurementAsync(
            MeasurementModel measurementModel,
            MeasurementFormInfo measurementForm,
            RoundingTypeParameters roundingTypeParameters,
            List<MeasurementCalculationParameterView> parameters,
            UncertaintyModel uncertaintyModel = null,
            bool updateTechnician = true);

        /// <summary>
        /// includeReadingRoundingTypeParameters and includeReadingConversionRule on
        /// ComposeMeasurementParametersAsync both default to false and are independent, so a caller
        /// that wants both must set each.
        /// </summary>
        Task<RoundingTypeParameters> PullRoundingTypeParametersAsync(MeasurementFormInfo measurementForm, bool includeReadingRoundingTypeParameters = false);

        Task<List<MeasurementCalculationParameterView>> ComposeMeasurementParametersAsync(MeasurementFormInfo measurementForm, bool includeReadingConversionRule = false);

        /// <summary>
        /// Returns an IQueryable rather than a Task. Filters a caller adds are composed into the
        /// query and run only when it is enumerated.
        /// </summary>
        IQueryable<Measurement> GetMeasurementSource();

        Task<MeasurementBatchResult> CalculateMeasurementPointResultAsync(int measurementPointId);

        Task ResetMeasurementAsync(int measurementId);

        Task ResetMeasurementsByMeasurementPointAsync(int measurementPointId);

        Task ResetMeasurementsByMeasurementBatchAsync(int measurementBatchId);

        Task<StandardCountersView> GetStandardsCountersAsync(int serviceOrderItemId);

        Task<List<SelectSpecificationView>> GetStandardsAsync(int serviceOrderItemId, MeasurementStandardFilter filter);

        /// <summary>
        /// Takes the updater id, name and time as arguments, and applyToAllBelow has no default, so
        /// every caller states it.
        /// </summary>
        Task UpdateTechnicianAsync(int measurementPointId, int updatedById, string updatedBy, DateTime updatedOn, bool applyToAllBelow);

        Task<TechnicianView> GetTechnicianAsync(int measurementPointId);

        Task ExtendMeasurementsAsync(int serviceOrderItemId, int measurementBatchId);

        Task UpdateMeasurementsResultAsync(int measurementPointId, MeasurementResult measurementResult);

        Task UpdateUncertaintyBudgetByMeasurementsAsync(int[] measurementIds, int? uncertaintyBudgetId);

        Task UpdateLockUncertaintyBudgetAsync(bool lockUncertaintyBudget, int measurementId);

        Task<MeasurementFormUpdateView> GetMeasurementFormUpdateViewAsync(int orderItemId);
        Task UpdateMeasurementFormAsync(UpdateMeasurementFormDescriptor descriptor);

        Task<bool> HasMeasurementsAsync(int measurementBatchId);
        /// <summary>
        /// Returns the same type as PullRoundingTypeParametersAsync, as
        /// GetMeasurementParametersAsync does for ComposeMeasurementParametersAsync, but both take
        /// any model derived from BaseConversionModel instead of a MeasurementFormInfo.
        /// </summary>
        Task<RoundingTypeParameters> GetRoundingTypeParametersAsync<T>(T model) where T: BaseConversionModel;

        Task<List<MeasurementCalculationParameterView>> GetMeasurementParametersAsync<T>(T model) where T: BaseConversionModel;

        Task UpdateMeasurementReadingsAsync(List<MeasurementModel> measurementModels);

        /// <summary>
        /// lastMeasurementBatchId is nullable, and the client date is supplied by the caller.
        /// </summary>
        Task<LastMeasurementUncertaintyBudgetView> GetLastMeasurementUncertaintyBudgetViewAsync(int measurementId, int? lastMeasurementBatchId, DateTime clientDate);

        Task<List<MeasurementRecordView>> GetMeasurementRecordViewsAsync(MeasurementRecordDescriptor descriptor);

        Task CalculateHysteresisAsync(int measurementSetId);

        Task<string> GetTechniqueNameAsync(int measurementId);
    }
}
