/*
 * Keeps measurement fields up to date: it fills default and original values from linked asset or
 * tool attributes, evaluates calculated fields, and applies user edits or reverts them. Each write
 * loads entities through the unit of work, changes them in memory, then calls CompleteAsync once
 * so all changes are saved together. Calculation runs either in bulk for a batch of points or for
 * one field. Both paths pick a measurement form and a measurement model for each field and build
 * named parameters from them. They then evaluate the field's DefaultValue as a formula, storing
 * the result in Value or the failure message in Errors.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MeasurementCommon.Service.Context;
using MeasurementCommon.Service.Services.Measurements.Interfaces;
using MeasurementCommon.Service.Services.MeasurementFields;
using MeasurementCommon.Storage.Persistence.Uow;
using MeasurementCommon.Storage.Views;
using Sydabex.Core.Lib.Exceptions;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Core.Lib.OperationInterpreters;
using Sydabex.Core.Shared.Extensions;
using Sydabex.Core.Shared.Measurements.MeasurementForm.BaseCalculation.Extensions;
using Sydabex.Core.Shared.Measurements.MeasurementForm.BaseCalculation.Interpreters;
using Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.ExpressionInterpreters;
using Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.Models;
using Sydabex.Core.Shared.Models.Measurements;

namespace MeasurementCommon.Service.Services.Measurements
{
    public sealed class MeasurementFieldService : IMeasurementFieldService
    {
        /// <summary>
        /// Shared by every method. Changes made to entities it returns are saved only when
        /// CompleteAsync is called, so each public method ends with that call.
        /// </summary>
        private readonly IMeasurementUnitOfWork _uow;
        private readonly IMeasurementContext _measurementContext;
        /// <summary>
        /// Supplies the base parameter list that calculated-field formulas can reference.
        /// </summary>
        private readonly IMeasurementService _measurementService;

        public MeasurementFieldService(IMeasurementUnitOfWork uow, IMeasurementContext measurementContext, IMeasurementService measurementService)
        {
            _uow = uow;
            _measurementContext = measurementContext;
            _measurementService = measurementService;
        }

        /// <summary>
        /// For each field of the service order item that has a linked asset custom field, this
        /// reads the asset's value for that attribute. A null value leaves the field untouched, so
        /// a missing attribute never clears an earlier default. Both DefaultValue and OriginalValue
        /// receive the value, which lets RevertToOriginalValueAsync restore it later.
        /// </summary>
        public async Task UpsertDefaultValueByUutAttributeAsync(int serviceOrderItemId, int assetId)
        {
            var measurementFieldByAssetCustomFields =
                await _uow.MeasurementFieldRepository.GetByServiceOrderIdHavingAssetCustomFieldAsync(serviceOrderItemId);

            foreach (var measurementField in measurementFieldByAssetCustomFields)
            {
                var value = await _uow.MeasurementFieldRepository.GetAssetCustomFieldValueAsync(assetId, measurementField.LinkedAttribute);

                if (value != null)
                {
                    measurementField.DefaultValue = value;
                    measurementField.OriginalValue = value;
                }
            }

            // One save after the loop covers every field changed above.
            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Same flow as the UUT variant, but the value comes from the tool. Only the first returned
        /// view is used, and an empty result yields null, which leaves the field as it was.
        /// </summary>
        public async Task UpsertDefaultValueByToolAttributeAsync(int serviceOrderItemId, int toolId)
        {
            var measurementFieldByAssetCustomFields =
                await _uow.MeasurementFieldRepository.GetByServiceOrderIdHavingAssetCustomFieldAsync(serviceOrderItemId);

            foreach (var measurementField in measurementFieldByAssetCustomFields)
            {
                // The tool's own attribute first, then its asset's and its product's.
                var value = (await _uow.ToolAttributeRepository.GetToolFallbackAttributeViewsAsync(toolId, new List<string> { measurementField.LinkedAttribute }))
                    .Select(item => item.Value).FirstOrDefault();

                if (value != null)
                {
                    measurementField.DefaultValue = value;
                    measurementField.OriginalValue = value;
                }
            }

            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Recalculates every calculated field in the batch. Forms and models are loaded once for
        /// all given point ids and matched to fields in memory, rather than queried per field. If
        /// the batch has no calculated fields, the method returns before loading anything or
        /// saving.
        /// </summary>
        public async Task RecalculateMeasurementFieldsAsync(int measurementBatchId, int[] measurementPointIds)
        {
            var measurementFields =
                await _uow.MeasurementFieldRepository.GetCalculatedMeasurementFieldsByBatchAsync(measurementBatchId);

            if (!measurementFields.IsAny())
                return;

            var measurementForms =
                await _uow.MeasurementPointRepository.GetMeasurementFormInfoByPointsAsync(measurementPointIds);

            var measurementModels =
                await _uow.MeasurementRepository.LoadMeasurementModelsByPointsAsync(measurementPointIds);

            await CalculateValueInternalAsync(measurementFields, measurementForms, measurementModels);
            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Matching rule for both forms and models: prefer an item whose set and point both equal
        /// the field's, otherwise take the first item in the same set. Example: a field with set 7
        /// and point 12, given forms (7,5) and (7,12), picks (7,12). Given (7,5) and (8,12), it
        /// picks (7,5). If no item shares the set, null is passed on.
        /// </summary>
        private async Task CalculateValueInternalAsync(
            List<Domain.Models.Measurements.MeasurementField> measurementFields,
            IReadOnlyCollection<MeasurementFormInfo> measurementForms,
            IReadOnlyCollection<MeasurementModel> measurementModels
        )
        {
            foreach (var measurementField in measurementFields)
            {
                var measurementForm =
                    measurementForms.Where(item => item.MeasurementSetId == measurementField.MeasurementSetId)
                                    .FirstOrDefault(item => item.MeasurementPointId == measurementField.MeasurementPointId)
                    ??
                    measurementForms.FirstOrDefault(item => item.MeasurementSetId == measurementField.MeasurementSetId);


                var measurementModel =
                    measurementModels.Where(item => item.MeasurementSetId == measurementField.MeasurementSetId)
                                     .FirstOrDefault(item => item.MeasurementPointId == measurementField.MeasurementPointId)
                    ??
                    measurementModels.FirstOrDefault(item => item.MeasurementSetId == measurementField.MeasurementSetId);

                // Fields are evaluated one after another, each awaited before the next starts.
                await CalculateValueInternalAsync(measurementField, measurementForm, measurementModel);
            }
        }

        /// <summary>
        /// Single-field counterpart of the batch path. When the field has a point, its form and
        /// model are loaded by that point; otherwise the first ones for its set are used. It
        /// returns the Errors and Value stored on the field after saving.
        /// </summary>
        public async Task<(string error, string result)> CalculateValueAsync(int measurementFieldId)
        {
            var measurementField =
                await _uow.MeasurementFieldRepository.FindAsync(measurementFieldId);

            var measurementForm =
                measurementField.MeasurementPointId != null ?
                    await _uow.MeasurementPointRepository.GetMeasurementFormInfoByPointAsync(
                        measurementField.MeasurementPointId.GetValueOrDefault()
                    )
                    :
                    await _uow.MeasurementPointRepository.GetFirstMeasurementFormInfoBySetAsync(
                        measurementField.MeasurementSetId
                    );


            var measurementModel =
                measurementField.MeasurementPointId != null ?
                    await _uow.MeasurementRepository.LoadFirstMeasurementModelsByPointAsync(
                        measurementField.MeasurementPointId.GetValueOrDefault()
                    )
                    :
                    await _uow.MeasurementRepository.LoadFirstMeasurementModelsBySetAsync(
                        measurementField.MeasurementSetId
                    );

            await CalculateValueInternalAsync(measurementField, measurementForm, measurementModel);
            await _uow.CompleteAsync();
            return (measurementField.Errors, measurementField.Value);
        }

        /// <summary>
        /// Evaluates one field in place: build parameters, convert them to interpreter parameters,
        /// evaluate, then record either the result or the error on the field.
        /// </summary>
        private async Task CalculateValueInternalAsync(
            Domain.Models.Measurements.MeasurementField measurementField,
            MeasurementFormInfo measurementForm,
            MeasurementModel measurementModel
        )
        {
            var measurementFieldParameters = await ComposeMeasurementFieldParametersAsync(measurementForm, measurementModel, measurementField);

            // Text-typed parameters become string parameters, with null text replaced by an empty
            // string. All others become numeric parameters taken from Value.
            var interpreterParameters =
                measurementFieldParameters.Select(parameter =>
                    !parameter.ValueType.IsText()
                        ? OperationInterpreterParameter.Create<double?>(parameter.ParameterName, parameter.Value)
                        : OperationInterpreterParameter.Create<string>(parameter.ParameterName, parameter.Text ?? string.Empty)
                )
                .ToList();

            // The field's DefaultValue is used as the formula text, and the result is produced as
            // a string.
            var (validationMessage, value) =
                EvaluateExpression<string>(measurementField.DefaultValue, interpreterParameters);

            // Success clears Errors and failure clears Value, so a field never holds a new error
            // beside an old result, or the reverse.
            if (validationMessage.IsNullOrWhiteSpace())
            {
                measurementField.Value = value;
                measurementField.Errors = null;
            }
            else
            {
                measurementField.Value = null;
                measurementField.Errors = validationMessage;
            }
        }

        private async Task<List<MeasurementCalculationParameterView>> ComposeMeasurementFieldParametersAsync(
            MeasurementFormInfo measurementForm,
            MeasurementModel measurementModel,
            Domain.Models.Measurements.MeasurementField measurementField)
        {
            // The values a measurement formula may name (the point's fields, conditions and tool
            // ranges) and, when the point has a measurement, its mean, standard deviation and error.
            var parameterViews = await _measurementService.ComposeMeasurementParametersAsync(measurementForm);

            if (measurementModel != null)
            {
                // These are appended after the base parameters and are present only when a model
                // was found; without one, the list holds just the base parameters.
                parameterViews.Add(new MeasurementCalculationParameterView { ParameterName = MeasurementExpressionInterpreter.MeanVariable, Value = (decimal?)measurementModel.Mean });
                parameterViews.Add(new MeasurementCalculationParameterView { ParameterName = MeasurementExpressionInterpreter.StandardDeviationVariable, Value = (decimal?)measurementModel.SD });
                parameterViews.Add(new MeasurementCalculationParameterView { ParameterName = MeasurementExpressionInterpreter.ErrorVariable, Value = (decimal?)measurementModel.Error });
            }

            return parameterViews;
        }

        /// <summary>
        /// Returns a pair in which errors is null on success. On failure, result is the default for
        /// T.
        /// </summary>
        private static (string errors, T result) EvaluateExpression<T>(
            string expressionFormula,
            List<OperationInterpreterParameter> interpreterParameters)
        {
            try
            {
                // This check covers the whole list before the formula is parsed. An empty
                // parameter therefore blocks evaluation even if the formula never names it, and
                // the error becomes the comma-joined list of those empty parameters.
                if (interpreterParameters.AnyEmptyValue())
                {
                    var emptyParameters = interpreterParameters.GetParameterWithEmptyValue();
                    var emptyParametersString = emptyParameters.JoinByComma();

                    return (emptyParametersString, default);
                }

                var interpreter = new ParameterInterpreter<T>(expressionFormula, interpreterParameters);
                var value = interpreter.Evaluate();

                return (null, value);
            }
            catch (OperationInterpreterException exception)
            {
                // Only interpreter exceptions are turned into a message; any other exception
                // reaches the caller.
                return (exception.Message, default);
            }
        }

        /// <summary>
        /// Stores a user-entered value after validating it. The validator is chosen by the field's
        /// type and required flag and checks against ValidValues. A missing field returns silently.
        /// A failed check throws BusinessException with the validator's error before anything is
        /// changed or saved. OriginalValue is not touched, so a later revert still restores the
        /// attribute-derived value.
        /// </summary>
        public async Task UpdateAsync(int measurementFieldId, string value)
        {
            var measurementField = await _uow.MeasurementFieldRepository.FindAsync(measurementFieldId);

            if (measurementField == null) return;

            var validator = MeasurementFieldValidatorFactory.Create(
                measurementField.Type,
                measurementField.IsRequired
            );

            var validationResult = validator.ValidateValue(value, measurementField.ValidValues);

            if (!validationResult.Success)
            {
                throw new BusinessException(validationResult.Error);
            }

            measurementField.Value = value;

            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Passes straight through to the repository with no filtering or change.
        /// </summary>
        public async Task<List<AssetCustomFieldView>> GetAssetCustomFieldViewsWithLinkedAttributeAsync(int serviceOrderId)
        {
            return await _uow.MeasurementFieldRepository
                .GetAssetCustomFieldViewsWithLinkedAttributeAsync(serviceOrderId);
        }

        /// <summary>
        /// Restores Value from OriginalValue. It does nothing if the field is missing or
        /// OriginalValue is null or whitespace, so a field without a recorded original keeps its
        /// current value.
        /// </summary>
        public async Task RevertToOriginalValueAsync(int measurementFieldId)
        {
            var measurementField = await _uow.MeasurementFieldRepository.FindAsync(measurementFieldId);

            if (measurementField == null) return;

            // Without this guard, reverting would overwrite a user's value with an empty one.
            if (measurementField.OriginalValue.IsNullOrWhiteSpace())
                return;

            measurementField.Value = measurementField.OriginalValue;

            await _uow.CompleteAsync();
        }
    }
}
