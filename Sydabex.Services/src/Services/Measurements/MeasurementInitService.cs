/*
 * Reads measurement points, batches, conditions and tools, and writes one measurement field value.
 * Most methods pass straight through to a single repository call. GetMeasurementPointModelAsync
 * chains several queries to build one model. UpdateMeasurementFieldValueAsync validates the value
 * before it saves. The service holds only the shared unit of work, so its CompleteAsync call also
 * commits any other changes pending on that unit of work.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Exceptions;
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Views.Measurements;
using Sydabex.Data.Views.Tools;
using Sydabex.Services.Services.Measurements.Interfaces;
using Sydabex.Services.Validators.MeasurementField;

namespace Sydabex.Services.Services.Measurements
{
    /// <summary>
    /// Loads measurement points, batches and conditions, and saves field values.
    /// </summary>
    internal sealed class MeasurementInitService : IMeasurementInitService
    {
        private readonly IUnitOfWork _uow;

        public MeasurementInitService(IUnitOfWork uow)
        {
            _uow = uow;
        }

        /// <summary>
        /// Null when the point does not exist.
        /// </summary>
        public async Task<MeasurementPointModel> GetMeasurementPointModelAsync(int measurementPointId, int batchId)
        {
            var view = await _uow.MeasurementPointRepository.GetMeasurementPointRelatedViewAsync(measurementPointId);

            if (view == null)
            {
                return null;
            }

            // FirstAsync throws when the point's order item does not exist. In that case the
            // method fails here and does not return null.
            var serviceOrderId = await _uow.ServiceOrderItemRepository.Source
                .Where(item => item.Id == view.ServiceOrderItemId)
                .Select(item => item.ServiceOrderId)
                .FirstAsync();
            // Tool form views are loaded for the whole service order, not just for the point's own
            // order item.
            var toolFormViews = await _uow.MeasurementToolRepository.GetMeasurementToolFormViewsAsync(serviceOrderId);

            // Create builds the model from the view and the tools. The measurements, tolerances,
            // tool ranges and condition are then filled in one at a time, each by a separate
            // awaited query.
            var model = MeasurementPointModel.Create(view, toolFormViews);
            model.Measurements = await _uow.MeasurementRepository.GetMeasurementModelsAsync(measurementPointId);
            model.MeasurementPointTolerances = await _uow.MeasurementPointToleranceRepository.GetMeasurementPointToleranceRelatedModelsAsync(measurementPointId);
            model.MeasurementPointToolRanges = await _uow.MeasurementPointToolRangeRepository.GetMeasurementPointToolRangeRelatedModelsAsync(measurementPointId);
            model.MeasurementCondition = await _uow.MeasurementRepository.GetMeasurementToolAndConditionModelAsync(measurementPointId);

            return model;
        }

        /// <summary>
        /// False for an unknown field; a value the field's validator rejects throws before anything
        /// is saved.
        /// </summary>
        public async Task<bool> UpdateMeasurementFieldValueAsync(int measurementFieldId, string value)
        {
            var measurementField = await _uow.MeasurementFieldRepository.FindAsync(measurementFieldId);

            if (measurementField == null)
            {
                return false;
            }

            // The validator is chosen by the field's type and required flag, and it checks the raw
            // string against the field's ValidValues.
            var validationResult = MeasurementFieldValidatorFactory.Create(measurementField.Type, measurementField.IsRequired)
                .ValidateValue(value, measurementField.ValidValues);

            if (!validationResult.Success)
            {
                // The field value has not been assigned yet, so a rejected value leaves the field
                // unchanged and nothing is saved.
                throw new BusinessException(validationResult.Error);
            }

            measurementField.Value = value;

            await _uow.CompleteAsync();

            return true;
        }

        /// <summary>
        /// This method and the pass-through readers below return the repository's task without
        /// awaiting it. Any repository exception therefore surfaces only when the caller awaits.
        /// </summary>
        public Task<List<MeasurementBatchView>> GetMeasurementBatchTypesByServiceOrderItemIdAsync(int serviceOrderItemId)
        {
            return _uow.MeasurementBatchRepository.GetMeasurementBatchTypesByServiceOrderItemIdAsync(serviceOrderItemId);
        }

        public Task<int> GetMeasurementBatchIdBySetAsync(int measurementSetId)
        {
            return _uow.MeasurementBatchRepository.GetMeasurementBatchIdBySetAsync(measurementSetId);
        }

        /// <summary>
        /// The first of the given conditions with its factors, or null when none exists.
        /// </summary>
        public Task<MeasurementConditionModel> GetMeasurementConditionModelsAsync(params int[] measurementConditionIds)
        {
            // The ids act only as a filter and no ordering is applied. When several ids match, the
            // database decides which condition is returned. The factors are projected into models
            // within the same query.
            return _uow.MeasurementConditionRepository.Source
                .Where(item => measurementConditionIds.Contains(item.Id))
                .Select(item => new MeasurementConditionModel
                {
                    Id = item.Id,
                    LastModifiedOnUtc = item.LastModifiedOnUtc,
                    Sandbox = item.IsSandbox,
                    MeasurementConditionFactors = item.MeasurementConditionFactors
                        .Select(factor => new MeasurementConditionFactorModel
                        {
                            FactorId = factor.FactorId,
                            Value = factor.FactorValue,
                            UnitOfMeasurement = factor.FactorUom,
                            LastModifiedOnUtc = factor.LastModifiedOnUtc
                        })
                        .ToList()
                })
                .FirstOrDefaultAsync();
        }

        public Task<MeasurementNotTakenView> GetMeasurementNotTakenViewAsync(int measurementPointId)
        {
            return _uow.MeasurementPointRepository.GetMeasurementNotTakenViewAsync(measurementPointId);
        }

        public Task<List<AuxilityToolView>> GetAuxilityToolViewsAsync(int serviceOrderItemId)
        {
            return _uow.MeasurementToolRepository.GetAuxilityToolViewsAsync(serviceOrderItemId);
        }

        public Task<MeasurementPointErrorsView> GetMeasurementPointErrorsViewAsync(int pointId)
        {
            return _uow.MeasurementPointRepository.GetMeasurementPointErrorsViewAsync(pointId);
        }
    }
}
