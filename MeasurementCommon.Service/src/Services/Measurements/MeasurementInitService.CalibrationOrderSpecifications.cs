/*
 * Prepares the measurement sets and points of a measurement batch and fills in their specification
 * values. PreSelectAssetRangesAsync is the public entry point: it removes empty sets and points,
 * records the order due date, accessory configurations and environmental limits as additional
 * inputs, then creates sets and points for the asset's ramps whose composed Nominal or Value
 * parameter is non-zero. It finishes by running the range calculation and then the tolerance
 * calculation on the batch's points. Both calculations collect named parameters from many
 * repositories through their Compose methods and evaluate each formula field with the parameter
 * interpreter. They write results and joined error text onto the tracked points and save through
 * the shared unit of work.
 */
using AutoMapper;
using MeasurementCommon.Domain.Models.Measurements;
using MeasurementCommon.Service.Extensions;
using MeasurementCommon.Service.Services.Measurements.Interfaces;
using MeasurementCommon.Storage.Persistence.Uow;
using Sydabex.Core.Entities;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Exceptions;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Measurements.MeasurementForm;
using Sydabex.Core.Lib.OperationInterpreters;
using Sydabex.Core.Lib.Utils;
using Sydabex.Core.Shared.Measurements;
using Sydabex.Core.Shared.Measurements.MeasurementForm.BaseCalculation.Extensions;
using Sydabex.Core.Shared.Measurements.MeasurementForm.BaseCalculation.Interpreters;
using Sydabex.Core.Shared.Measurements.MeasurementForm.SpecificationCalculation.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using CalculationType = MeasurementCommon.Storage.Enums.CalculationType;

namespace MeasurementCommon.Service.Services.Measurements
{
    public sealed partial class MeasurementInitService : IMeasurementInitService // NOSONAR
    {
        #region Methods

        #region Calculate Specification

        /// <summary>
        /// Works out RangeMin and RangeMax for each point and then derives Nominal from them. A
        /// bound whose formula holds a variable or formula goes through EvaluateExpression with the
        /// parameters composed for that point. A plain bound is converted straight to a decimal,
        /// and its text is copied unchanged into the string field. All changes stay on the tracked
        /// point entities until the single CompleteAsync after the loop, so one failed save loses
        /// the whole batch of changes together.
        /// </summary>
        private async Task CalculateSpecificationRangeAsync(
            int measurementBatchId,
            IReadOnlyCollection<MeasurementPoint> measurementPoints,
            IReadOnlyCollection<MeasurementPointView> measurementPointViews,
            List<MeasurementSetView> measurementSetViews,
            int assetId)
        {
            // An empty point list returns before any repository call, so nothing is composed or
            // saved.
            if (measurementPoints.Empty())
            {
                return;
            }

            // Each point is handled on its own; its parameters, errors and nominal are built
            // fresh, and nothing but the unit of work is shared between iterations.
            foreach (var measurementPoint in measurementPoints)
            {
                // The view may belong to the point itself or to a point linked to it, and the
                // first match in the collection wins. A point with no matching view gets null
                // here, and that null is then passed on to the composer.
                var measurementPointView = measurementPointViews.FirstOrDefault(item =>
                    item.MeasurementPointId == measurementPoint.Id ||
                    item.LinkedMeasurementPointId == measurementPoint.Id);

                // Null when no set view shares the point's MeasurementSetId.
                var measurementSetView = measurementSetViews.FirstOrDefault(item =>
                    item.MeasurementSetId == measurementPoint.MeasurementSetId);

                // Numeric parameters become double? interpreter parameters, and text parameters
                // become strings. A null Text is replaced by an empty string, so text parameters
                // reach the interpreter as non-null strings. The list is materialised once and
                // reused for both bounds.
                var operationInterpreterParameters = (await ComposeSpecificationRangeParametersAsync(
                        measurementBatchId, measurementPoint, measurementPointView, measurementSetView, assetId))
                    .Select(parameter =>
                        !parameter.ValueType.IsText()
                            ? OperationInterpreterParameter.Create<double?>(parameter.ParameterName, parameter.Value)
                            : OperationInterpreterParameter.Create<string>(parameter.ParameterName,
                                parameter.Text ?? string.Empty))
                    .ToList();

                // Set to true as soon as either bound is a formula. It later decides whether the
                // nominal is taken from the computed range or from GetNominal.
                var hasVariableParameters = false;

                var variablesErrorsTextBuilder = new StringBuilder();
                // Records the name of the first parameter whose value is null, leaving @Nominal
                // out of the check. Only that first name is reported: with @A null and @B null,
                // only @A is appended. When no value is null, FindWrongInterpreterParameter
                // returns an empty string and an empty line is appended.
                variablesErrorsTextBuilder.AppendLine(FindWrongInterpreterParameter(
                    operationInterpreterParameters.Where(item => item.Name != "@Nominal")));

                // ContainsVariableOrFormula chooses, for each bound separately, between evaluating
                // the text and converting it as a literal number.
                if (measurementPoint.RangeMinFormula.ContainsVariableOrFormula())
                {
                    hasVariableParameters = true;

                    // A failed evaluation gives a null bound together with the interpreter's
                    // message; the null is still written to RangeMin below.
                    var (errorMessage, evaluationResult) =
                        EvaluateExpression<decimal?>(measurementPoint.RangeMinFormula,
                            operationInterpreterParameters);
                    measurementPoint.RangeMin = evaluationResult;
                    // Formats with at most eight decimals and no trailing zeros, so 12.50 becomes
                    // "12.5" and 0.123456789 becomes "0.12345679". A null result leaves
                    // RangeMinString null.
                    measurementPoint.RangeMinString = evaluationResult?.ToString("0.########");
                    if (errorMessage.IsNotNullOrWhiteSpace())
                    {
                        // Each error line pairs the failing formula text with the interpreter's
                        // message, so a maintainer can tell which bound failed.
                        variablesErrorsTextBuilder.AppendLine(
                            $"{measurementPoint.RangeMinFormula}: {errorMessage}");
                    }
                }
                else
                {
                    // A literal bound is parsed to a decimal, while the string keeps the formula
                    // text exactly as it was entered rather than a reformatted number.
                    measurementPoint.RangeMin =
                        DoubleUtil.ToNullableDecimal(measurementPoint.RangeMinFormula);
                    measurementPoint.RangeMinString = measurementPoint.RangeMinFormula;
                }

                // The maximum bound follows the same rules as the minimum and appends to the same
                // error builder, so both bounds' errors end up in one text.
                if (measurementPoint.RangeMaxFormula.ContainsVariableOrFormula())
                {
                    hasVariableParameters = true;

                    var (errorMessage, evaluationResult) =
                        EvaluateExpression<decimal?>(measurementPoint.RangeMaxFormula,
                            operationInterpreterParameters);
                    // A failed evaluation writes a null RangeMax and a null RangeMaxString, as for
                    // the minimum.
                    measurementPoint.RangeMax = evaluationResult;
                    measurementPoint.RangeMaxString = evaluationResult?.ToString("0.########");
                    if (errorMessage.IsNotNullOrWhiteSpace())
                    {
                        variablesErrorsTextBuilder.AppendLine(
                            $"{measurementPoint.RangeMaxFormula}: {errorMessage}");
                    }
                }
                else
                {
                    measurementPoint.RangeMax =
                        DoubleUtil.ToNullableDecimal(measurementPoint.RangeMaxFormula);
                    measurementPoint.RangeMaxString = measurementPoint.RangeMaxFormula;
                }

                // Passing the builder to string.Join yields its text. Splitting by new line and
                // applying Distinct drops repeated messages before the text is stored as the
                // point's nominal errors, so the same missing-parameter name is listed once even
                // when it is reported twice.
                measurementPoint.UpdateNominalErrors(string.Join(Environment.NewLine, 
                    variablesErrorsTextBuilder).SplitByNewLine().Distinct().JoinByNewLine(), true);

                // Nominal is recomputed only when no error was stored. Otherwise both Nominal and
                // NominalString are cleared, so no nominal built on a failed formula stays on the
                // point.
                if (measurementPoint.NominalErrors.IsNullOrWhiteSpace())
                {
                    // With a formula bound, the nominal comes from Range(), and the existing
                    // Nominal is kept when Range() gives null. With two literal bounds,
                    // GetNominal() is used instead.
                    measurementPoint.NominalRaw = hasVariableParameters
                        ? measurementPoint.Range() ?? measurementPoint.Nominal
                        : measurementPoint.GetNominal();
                    // NominalRaw and Nominal hold the same value after this step.
                    measurementPoint.Nominal = measurementPoint.NominalRaw;
                    // The display string follows the same choice. For formula bounds,
                    // RangeString() is preferred and the current NominalString is the fallback
                    // passed to Coalesce.
                    measurementPoint.NominalString = !hasVariableParameters
                        ? measurementPoint.GetNominalString()
                        : measurementPoint.RangeString().Coalesce(measurementPoint.NominalString);
                }
                else
                {
                    // Clearing happens only on the error path; NominalRaw is left as it was.
                    measurementPoint.Nominal = null;
                    measurementPoint.NominalString = null;
                }
            }

            // One save covers every point changed in the loop above.
            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Computes Precision, Maximum and Minimum of each point's main tolerance and of each entry
        /// in its MeasurementPointTolerances, with the same evaluate-or-convert rule as the range
        /// calculation. Its parameters include the point's RangeMin and RangeMinString, so it has
        /// to run after CalculateSpecificationRangeAsync. Errors are collected per point into
        /// ToleranceFormulaError, and everything is saved once after the loop.
        /// </summary>
        private async Task CalculateSpecificationToleranceAsync(
            int measurementBatchId,
            IReadOnlyCollection<MeasurementPoint> measurementPoints,
            IReadOnlyCollection<MeasurementPointView> measurementPointViews,
            List<MeasurementSetView> measurementSetViews,
            int assetId)
        {
            // An empty list returns at once without saving.
            if (measurementPoints.Empty())
            {
                return;
            }

            foreach (var measurementPoint in measurementPoints)
            {
                // Only a view whose MeasurementPointId equals the point's id is matched here; the
                // LinkedMeasurementPointId match used by the range calculation is not applied.
                var measurementPointView = measurementPointViews.FirstOrDefault(item =>
                    item.MeasurementPointId == measurementPoint.Id);

                var measurementSetView = measurementSetViews.FirstOrDefault(item =>
                    item.MeasurementSetId == measurementPoint.MeasurementSetId);

                // Same conversion as in the range calculation: numeric parameters as double?, text
                // parameters as non-null strings.
                var operationInterpreterParameters = (await ComposeSpecificationToleranceParametersAsync(
                        measurementBatchId, measurementPoint, measurementPointView, measurementSetView, assetId))
                    .Select(parameter =>
                        !parameter.ValueType.IsText()
                            ? OperationInterpreterParameter.Create<double?>(parameter.ParameterName, parameter.Value)
                            : OperationInterpreterParameter.Create<string>(parameter.ParameterName,
                                parameter.Text ?? string.Empty))
                    .ToList();

                var toleranceFormulaErrors = new StringBuilder();
                // Unlike the range calculation, @Nominal is included when looking for the first
                // null-valued parameter.
                toleranceFormulaErrors.AppendLine(FindWrongInterpreterParameter(operationInterpreterParameters));

                // Precision has no raw copy on the point; only Tolerance.Precision is written, on
                // either branch.
                if (measurementPoint.PrecisionFormula.ContainsVariableOrFormula())
                {
                    var (errorMessage, evaluationResult) =
                        EvaluateExpression<decimal?>(measurementPoint.PrecisionFormula,
                            operationInterpreterParameters);
                    measurementPoint.Tolerance.Precision = evaluationResult;
                    if (errorMessage.IsNotNullOrWhiteSpace())
                    {
                        toleranceFormulaErrors.AppendLine(
                            $"{measurementPoint.PrecisionFormula}: {errorMessage}");
                    }
                }
                else
                {
                    // A literal precision that does not convert leaves Tolerance.Precision null;
                    // there is no fallback for the main tolerance.
                    measurementPoint.Tolerance.Precision =
                        DoubleUtil.ToNullableDecimal(measurementPoint.PrecisionFormula);
                }

                // Maximum is written both to the tolerance and to ToleranceMaximumRaw, so the two
                // fields hold the same value after this step, including null on failure.
                if (measurementPoint.ToleranceMaximumFormula.ContainsVariableOrFormula())
                {
                    var (errorMessage, evaluationResult) =
                        EvaluateExpression<decimal?>(measurementPoint.ToleranceMaximumFormula,
                            operationInterpreterParameters);
                    measurementPoint.Tolerance.Maximum = evaluationResult;
                    measurementPoint.ToleranceMaximumRaw = evaluationResult;
                    if (errorMessage.IsNotNullOrWhiteSpace())
                    {
                        toleranceFormulaErrors.AppendLine(
                            $"{measurementPoint.ToleranceMaximumFormula}: {errorMessage}");
                    }
                }
                else
                {
                    // A literal maximum that converts to null clears both fields; unlike the
                    // additional tolerances below, no earlier value is kept.
                    var margin = DoubleUtil.ToNullableDecimal(measurementPoint.ToleranceMaximumFormula);
                    measurementPoint.Tolerance.Maximum = margin;
                    measurementPoint.ToleranceMaximumRaw = margin;
                }

                // Minimum follows the same rules as the maximum and keeps Tolerance.Minimum and
                // ToleranceMinimumRaw equal.
                if (measurementPoint.ToleranceMinimumFormula.ContainsVariableOrFormula())
                {
                    var (errorMessage, evaluationResult) =
                        EvaluateExpression<decimal?>(measurementPoint.ToleranceMinimumFormula,
                            operationInterpreterParameters);
                    measurementPoint.Tolerance.Minimum = evaluationResult;
                    measurementPoint.ToleranceMinimumRaw = evaluationResult;
                    if (errorMessage.IsNotNullOrWhiteSpace())
                    {
                        toleranceFormulaErrors.AppendLine(
                            $"{measurementPoint.ToleranceMinimumFormula}: {errorMessage}");
                    }
                }
                else
                {
                    var margin = DoubleUtil.ToNullableDecimal(measurementPoint.ToleranceMinimumFormula);
                    measurementPoint.Tolerance.Minimum = margin;
                    measurementPoint.ToleranceMinimumRaw = margin;
                }

                // Each additional tolerance is evaluated against the same parameter list as the
                // main tolerance, and its errors go into the same builder.
                foreach (var additionalTolerance in measurementPoint.MeasurementPointTolerances)
                {
                    // Reused for minimum, maximum and precision in turn; each branch assigns it
                    // before it is read.
                    decimal? tolerance;
                    if (additionalTolerance.MinimumFormula.ContainsVariableOrFormula())
                    {
                        var (errorMessage, evaluationResult) =
                            EvaluateExpression<decimal?>(additionalTolerance.MinimumFormula,
                                operationInterpreterParameters);
                        tolerance = evaluationResult;
                        if (errorMessage.IsNotNullOrWhiteSpace())
                        {
                            toleranceFormulaErrors.AppendLine(
                                $"{additionalTolerance.MinimumFormula}: {errorMessage}");
                        }
                    }
                    else
                    {
                        // When the literal does not convert, the stored MinimumRaw is kept. For
                        // example, if the conversion gives null and MinimumRaw is 0.5, then both
                        // Tolerance.Minimum and MinimumRaw end up as 0.5.
                        tolerance = DoubleUtil.ToNullableDecimal(additionalTolerance.MinimumFormula) ??
                                    additionalTolerance.MinimumRaw;
                    }

                    // The chosen value, whether evaluated or kept, is copied to both places so
                    // they stay equal.
                    additionalTolerance.Tolerance.Minimum = tolerance;
                    additionalTolerance.MinimumRaw = tolerance;

                    if (additionalTolerance.MaximumFormula.ContainsVariableOrFormula())
                    {
                        var (errorMessage, evaluationResult) =
                            EvaluateExpression<decimal?>(additionalTolerance.MaximumFormula,
                                operationInterpreterParameters);
                        tolerance = evaluationResult;
                        if (errorMessage.IsNotNullOrWhiteSpace())
                        {
                            toleranceFormulaErrors.AppendLine(
                                $"{additionalTolerance.MaximumFormula}: {errorMessage}");
                        }
                    }
                    else
                    {
                        // The maximum falls back to its own stored MaximumRaw in the same way as
                        // the minimum.
                        tolerance = DoubleUtil.ToNullableDecimal(additionalTolerance.MaximumFormula) ??
                                    additionalTolerance.MaximumRaw;
                    }

                    additionalTolerance.Tolerance.Maximum = tolerance;
                    additionalTolerance.MaximumRaw = tolerance;

                    // Precision is the only additional-tolerance field without a raw copy.
                    if (additionalTolerance.PrecisionFormula.ContainsVariableOrFormula())
                    {
                        var (errorMessage, evaluationResult) =
                            EvaluateExpression<decimal?>(additionalTolerance.PrecisionFormula,
                                operationInterpreterParameters);
                        tolerance = evaluationResult;
                        additionalTolerance.Tolerance.Precision = tolerance;
                        if (errorMessage.IsNotNullOrWhiteSpace())
                        {
                            toleranceFormulaErrors.AppendLine(
                                $"{additionalTolerance.PrecisionFormula}: {errorMessage}");
                        }
                    }
                    else
                    {
                        // Here the fallback is the current Tolerance.Precision, so a literal that
                        // does not convert leaves the precision unchanged.
                        tolerance = DoubleUtil.ToNullableDecimal(additionalTolerance.PrecisionFormula) ??
                                    additionalTolerance.Tolerance.Precision;
                    }

                    // Written after either branch; on the evaluated branch this repeats the
                    // assignment above with the same value.
                    additionalTolerance.Tolerance.Precision = tolerance;
                }

                // The builder's text is split and rejoined by new lines before being stored as the
                // point's tolerance formula error; no Distinct step is applied here.
                measurementPoint.ToleranceFormulaError = string.Join(Environment.NewLine, 
                        toleranceFormulaErrors).SplitByNewLine().JoinByNewLine();
            }

            // One save for all points and their additional tolerances.
            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Wraps ParameterInterpreter so formula failures come back as data rather than exceptions.
        /// Success returns a null message with the evaluated value. An
        /// OperationInterpreterException returns its message with default(T), which is null for
        /// decimal?. Exceptions of any other type are not caught and reach the caller.
        /// </summary>
        private static (string ErrorMessage, T EvaluationResult)
            EvaluateExpression<T>(string expressionFormula, List<OperationInterpreterParameter> interpreterParameters)
        {
            try
            {
                // A new interpreter is built on each call from the formula text and the whole
                // parameter list.
                var interpreter = new ParameterInterpreter<T>(expressionFormula, interpreterParameters);

                var result = interpreter.Evaluate();

                // A null message is how the callers tell success, since they test
                // IsNotNullOrWhiteSpace on it.
                return (null, result);
            }
            catch (OperationInterpreterException ex)
            {
                return (ex.Message, default(T));
            }
        }

        /// <summary>
        /// Builds the named parameters that a tolerance formula can reference. They are appended in
        /// a fixed order: span and nominal from the specification, the ramp's parsed variables and
        /// the point's own parameter, additional inputs, asset info, references, additional data,
        /// procedures, tolerance bases, the point repository's parameters, and then those of the
        /// set and the view. AddRange does not remove duplicates, so one name can appear more than
        /// once.
        /// </summary>
        private async Task<List<SpecificationCalculationParameterView>> ComposeSpecificationToleranceParametersAsync(
            int measurementBatchId,
            MeasurementPoint measurementPoint,
            MeasurementPointView measurementPointView,
            MeasurementSetView measurementSetView,
            int assetId)
        {
            var parameters = new List<SpecificationCalculationParameterView>();

            // The batch is loaded only for its CreateDate, which anchors the query window.
            var measurementBatch = await _uow.MeasurementBatchRepository.FirstAsync(measurementBatchId);

            // The window runs from midnight of the creation day minus MinimumQueryPeriod to
            // midnight plus MaximumQueryPeriod. With periods of 30 and 5 days, a batch created at
            // 14:00 on day D covers D−30 at 00:00 to D+5 at 00:00.
            var measurementBatchMinimumDate =
                measurementBatch.CreateDate.Date - ConstantData.Default.MeasurementModule.MinimumQueryPeriod;

            var measurementBatchMaximumDate =
                measurementBatch.CreateDate.Date + ConstantData.Default.MeasurementModule.MaximumQueryPeriod;

            #region Certificate data fill

            // The specification view is looked up by asset, by the point's range and by batch.
            var specificationView = await _uow.AssetRampRepository
                .GetSpecificationViewAsync(assetId, measurementPoint.AssetRangeId, measurementBatchId);

            // Only the Span and Nominal entries of the specification-level parameters are kept for
            // tolerance formulas.
            parameters.AddRange((await ComposeSpecificationParametersAsync(specificationView, assetId))
                .Where(item => item.ParameterName.IsIn(
                    new[] { CalculatorSymbol.Span, CalculatorSymbol.Nominal })));

            // The ramp variables and the point parameter are added only when the specification has
            // a ramp.
            if (specificationView.AssetRamp?.Id != null)
            {
                // The variable method parameter views are parsed against the specification's
                // variables text and mapped to calculation parameter views.
                var parameterVariables = specificationView.VariableMethodParameterViews
                    .ParseStringToBaseFormulaVariables(specificationView.Variables)
                    .MapperTo<List<SpecificationCalculationParameterView>>(Mapper.Instance);

                parameters.AddRange(parameterVariables);

                // Exposes the point's RangeMin, with its text, unit and type, under "@" plus the
                // specification's parameter name. This is how tolerance formulas can use the range
                // result, and it is why the range calculation must come first.
                parameters.Add(new SpecificationCalculationParameterView
                {
                    ParameterName = $"@{specificationView.MeasurementPointParameterName}",
                    Text = measurementPoint.RangeMinString,
                    Value = measurementPoint.RangeMin,
                    Unit = specificationView.MeasurementPointParameterUnit,
                    ValueType = specificationView.MeasurementPointParameterType
                });
            }

            #endregion

            #region Process Additional Inputs

            //AssetRampIdentification
            parameters.AddRange((await _uow.MeasurementAdditionalInputRepository
                    .GetSpecificationToleranceCalculationParameterViewsAsync(
                        AssetVariableMethodParameterType.AssetRampIdentification,
                        measurementBatchId, measurementBatchMinimumDate, measurementBatchMaximumDate))
                .Where(item =>
                    item.ParameterName.IsIn(new[]
                        {
                            (CalculatorSymbol.Span, CalculatorSymbol.Value),
                            (CalculatorSymbol.Nominal, CalculatorSymbol.Value)
                        },
                        (item, filter) => item.ParameterName == $"@{filter.Item1}" &&
                                          item.ValueUnit == filter.Item2)));

            //DueDate, Humidity, Temperature, Barometric
            parameters.AddRange(await _uow.MeasurementAdditionalInputRepository
                .GetSpecificationToleranceCalculationParameterViewsAsync(
                    measurementBatchId, measurementBatchMinimumDate, measurementBatchMaximumDate));

            #endregion

            #region Process Asset Info methods

            //AssetInfo e AssetInfoDynamic
            var assetInfoDatails = await _uow.AssetInfoRepository
                .GetCalculationParametersByAssetAsync(assetId,
                    measurementPoint.AssetRampId ?? specificationView.AssetRamp.Id,
                    measurementPoint.AssetRangeId, measurementSetView.AssetTypeId);

            // Asset info parameters are used only when the repository reports a method. The lookup
            // takes the point's ramp id, or the specification ramp's id when the point has none.
            if (assetInfoDatails.HasMethod)
            {
                parameters.AddRange(assetInfoDatails.Parameters);
            }

            #endregion

            #region Process All others Methods

            // A point without a coverage id takes the specification's coverage, changing the
            // tracked entity that the next save writes. A point with no Coverage object is left
            // as it is.
            if (measurementPoint?.Coverage != null && (measurementPoint?.Coverage?.Id).GetValueOrDefault() == 0)
            {
                measurementPoint.Coverage.Id = specificationView.Coverage?.Id;
            }

            // References are fetched with the coverage id after the adjustment above, with 0
            // standing for a point that has no coverage.
            parameters.AddRange(await _uow.AssetReferenceRepository
                .GetCalculationParametersByAssetAsync(assetId, measurementPoint.AssetRangeId,
                    (measurementPoint?.Coverage?.Id).GetValueOrDefault()));

            // Additional data is keyed by the specification ramp's asset type, not by the set
            // view's AssetTypeId used for asset info.
            parameters.AddRange(await _uow.AssetAdditionalDataRepository
                .GetCalculationParametersByAssetAsync(assetId, specificationView.AssetRamp.AssetTypeId));

            // Procedures depend on the asset and the point's range only.
            parameters.AddRange(await _uow.AssetProceduresRepository
                .GetCalculationParametersByAssetAsync(assetId, measurementPoint.AssetRangeId));

            // Tolerance bases depend on the asset alone, so every point of the asset receives the
            // same entries.
            parameters.AddRange(await _uow.AssetToleranceBasedOnRepository
                .GetCalculationParametersByAssetAsync(assetId));

            #endregion

            #region Inspection Point Measurement Additional Input

            // Parameters the point repository derives from the point itself.
            parameters.AddRange(await _uow.MeasurementPointRepository
                .GetSpecificationToleranceCalculationParameterViewsAsync(measurementPoint));

            #endregion

            // Parameters from the point's loaded MeasurementSet and from the point view come last
            // in the list.
            parameters.AddRange(measurementPoint.MeasurementSet.GetSpecificationToleranceCalculationParameterViews());
            parameters.AddRange(measurementPointView.GetSpecificationToleranceCalculationParameterViews());

            return parameters;
        }

        /// <summary>
        /// Uses the same sources and order as the tolerance composer, through the Range variants of
        /// the repository and extension calls. It adds none of the specification's span, nominal or
        /// ramp variables, and no parameter carrying RangeMin.
        /// </summary>
        private async Task<List<SpecificationCalculationParameterView>> ComposeSpecificationRangeParametersAsync(
            int measurementBatchId,
            MeasurementPoint measurementPoint,
            MeasurementPointView measurementPointView,
            MeasurementSetView measurementSetView,
            int assetId)
        {
            var parameters = new List<SpecificationCalculationParameterView>();

            // The batch is loaded again for every point, here and in the tolerance composer.
            var measurementBatch = await _uow.MeasurementBatchRepository.FirstAsync(measurementBatchId);

            // Same window as in the tolerance composer, centred on the batch's creation day.
            var measurementBatchMinimumDate =
                measurementBatch.CreateDate.Date - ConstantData.Default.MeasurementModule.MinimumQueryPeriod;

            var measurementBatchMaximumDate =
                measurementBatch.CreateDate.Date + ConstantData.Default.MeasurementModule.MaximumQueryPeriod;

            #region Certificate data fill

            // Here the specification view supplies only the ramp id fallback, the asset type and
            // the coverage, not parameters of its own.
            var specificationView = await _uow.AssetRampRepository
                .GetSpecificationViewAsync(assetId, measurementPoint.AssetRangeId, measurementBatchId);

            #endregion

            #region Process Additional Inputs

            //AssetRampIdentification
            parameters.AddRange((await _uow.MeasurementAdditionalInputRepository
                .GetSpecificationRangeCalculationParameterViewsAsync(
                    AssetVariableMethodParameterType.AssetRampIdentification,
                    measurementBatchId, measurementBatchMinimumDate, measurementBatchMaximumDate))
                .Where(item =>
                    item.ParameterName.IsIn(new[]
                        {
                            (CalculatorSymbol.Span, CalculatorSymbol.Value),
                            (CalculatorSymbol.Nominal, CalculatorSymbol.Value)
                        },
                        (item, filter) => { return item.ParameterName == $"@{filter.Item1}" && item.ValueUnit == filter.Item2; }
                        )));

            //DueDate, Humidity, Temperature, Barometric
            parameters.AddRange(await _uow.MeasurementAdditionalInputRepository
                .GetSpecificationRangeCalculationParameterViewsAsync(
                    measurementBatchId, measurementBatchMinimumDate, measurementBatchMaximumDate));

            #endregion

            #region Process Asset Info methods

            //AssetInfo e AssetInfoDynamic
            var assetInfoDatails = await _uow.AssetInfoRepository
                .GetCalculationParametersByAssetAsync(assetId,
                    measurementPoint.AssetRampId ?? specificationView.AssetRamp.Id,
                    measurementPoint.AssetRangeId, measurementSetView.AssetTypeId);

            // Asset info parameters are added only when a method exists, as in the tolerance
            // composer.
            if (assetInfoDatails.HasMethod)
            {
                parameters.AddRange(assetInfoDatails.Parameters);
            }

            #endregion

            #region Process All others Methods

            // The range calculation runs before the tolerance one, so this is where a point whose
            // coverage id is null or 0 first takes the specification's coverage. The tracked point
            // keeps that change for the save.
            if (measurementPoint?.Coverage != null && (measurementPoint?.Coverage?.Id).GetValueOrDefault() == 0)
            {
                measurementPoint.Coverage.Id = specificationView.Coverage?.Id;
            }

            // The remaining sources match the tolerance composer one for one: references,
            // additional data, procedures and tolerance bases.
            parameters.AddRange(await _uow.AssetReferenceRepository
                .GetCalculationParametersByAssetAsync(assetId, measurementPoint.AssetRangeId,
                    (measurementPoint?.Coverage?.Id).GetValueOrDefault()));

            parameters.AddRange(await _uow.AssetAdditionalDataRepository
                .GetCalculationParametersByAssetAsync(assetId, specificationView.AssetRamp.AssetTypeId));

            parameters.AddRange(await _uow.AssetProceduresRepository
                .GetCalculationParametersByAssetAsync(assetId, measurementPoint.AssetRangeId));

            parameters.AddRange(await _uow.AssetToleranceBasedOnRepository
                .GetCalculationParametersByAssetAsync(assetId));

            #endregion

            #region Inspection Point Measurement Additional Input

            // Range-specific parameters the point repository derives from the point.
            parameters.AddRange(await _uow.MeasurementPointRepository
                .GetSpecificationRangeCalculationParameterViewsAsync(measurementPoint));

            #endregion

            // Set and view parameters close the list; a null view or a point without a loaded set
            // would fail here.
            parameters.AddRange(measurementPoint.MeasurementSet.GetSpecificationRangeCalculationParameterViews());
            parameters.AddRange(measurementPointView.GetSpecificationRangeCalculationParameterViews());

            return parameters;
        }

        /// <summary>
        /// Builds the specification-level parameters for one ramp. The list always starts with an
        /// unnamed entry of Value 1. Without a ramp, Span and Nominal entries with placeholder text
        /// are added. With no ramp or no identification id, the method returns. Otherwise a
        /// calculator-type entry follows: CalculatedFormula ramps add the identification's
        /// variables, Table ramps add one dynamic Span parameter per calculation point, and any
        /// other type stops there.
        /// </summary>
        private async Task<List<SpecificationCalculationParameterView>> ComposeSpecificationParametersAsync(
            ApplySpecificationView specificationView,
            int assetId)
        {
            // The pre-selection code keeps only the Nominal and Value names from this list and
            // tests the first value it keeps, so the order of entries affects which value decides.
            var parameters = new List<SpecificationCalculationParameterView> { new() { Value = 1 } };

            // A missing ramp still gives formulas Span and Nominal names to resolve, carrying
            // placeholder text instead of numbers.
            if (specificationView.AssetRamp?.Id == null)
            {
                parameters.Add(new SpecificationCalculationParameterView
                {
                    Text = CalculatorSymbol.SpanOfVariableValue,
                    ParameterName = CalculatorSymbol.Span
                });
                parameters.Add(new SpecificationCalculationParameterView
                {
                    Text = CalculatorSymbol.NominalOfVariableValue,
                    ParameterName = CalculatorSymbol.Nominal
                });
            }

            // Returns after the first entry when the ramp exists but has no identification id, or
            // after the placeholders when there is no ramp.
            if (specificationView.AssetRamp?.Id == null || specificationView.AssetRampIdentificationId == null)
            {
                return parameters;
            }

            // The name embeds the AssetRampIdentification description inside @calculatorType(...).
            // The value is the ramp's calculation type converted to the variable calculator type
            // and cast to decimal.
            parameters.Add(new SpecificationCalculationParameterView
            {
                ParameterName = $"@calculatorType({AssetVariableMethodParameterType.AssetRampIdentification.Description()})",
                Value = (decimal)specificationView.AssetRamp.CalculationType?.ConvertToVariableCalculatorType()
            });

            if (specificationView.AssetRamp.CalculationType == CalculationType.CalculatedFormula)
            {
                // The identification is loaded by id so its variable method parameters can be
                // assigned with the ramp's measuring unit.
                var assetRampIdentification =
                    await _uow.AssetRampIdentificationRepository.FindAsync(specificationView.AssetRampIdentificationId);

                var calculationPointVariables = assetRampIdentification.VariableMethodParameters.AssignVariablesTo(
                    specificationView.AssetRamp.MeasuringUnitRef,
                    AssetVariableMethodParameterType.AssetRampIdentification);

                parameters.AddRange(calculationPointVariables);

                // Formula ramps never reach the table lookup below.
                return parameters;
            }

            // Only Table ramps continue past this point; every other type returns what has been
            // gathered so far.
            if (specificationView.AssetRamp.CalculationType != CalculationType.Table)
            {
                return parameters;
            }

            // Calculation points are those whose identification belongs to this ramp and whose
            // MeasuringUnitRef matches the ramp's. Each is loaded with its identification, that
            // identification's variable parameters and their type parameters for the conversion
            // below.
            var calculationPoints = await _uow.AssetCalculationPointRepository
                .GetListAsync(filter: item =>
                                  item.AssetRampIdentification.AssetRampId == specificationView.AssetRamp.Id &&
                                  item.MeasuringUnitRef == specificationView.AssetRamp.MeasuringUnitRef,
                              include: [
                                  item => item.AssetRampIdentification,
                                  item => item.AssetRampIdentification.VariableMethodParameters,
                                  item => item.AssetRampIdentification.VariableMethodParameters.Select(item => item.TypeMethodParameter)
                              ]);

            // GetDynamicCalculationPointParameter can give null for a point; those are dropped, so
            // only real Span parameters are appended.
            var dynamicCalculationPointParameters = calculationPoints
                .Select(item => item.GetDynamicCalculationPointParameter(CalculatorSymbol.Span))
                .Where(item => item != null);

            parameters.AddRange(dynamicCalculationPointParameters);

            return parameters;
        }

        private static string FindWrongInterpreterParameter(IEnumerable<OperationInterpreterParameter> parameters)
        {
            return parameters.FirstOrDefault(parameter => parameter.Value == null)?.Name ?? string.Empty;
        }

        #endregion

        #region Pre-Select Asset Ranges

        /// <summary>
        /// Runs in this order: load the batch; stop when it has no OrderDueDate; clear empty sets
        /// and points; write additional inputs; load the active asset; load its qualifying ramps
        /// and the batch's points; create sets for specific ranges; create points for each set view
        /// read earlier; then recompute range and tolerance. It returns quietly when the asset, the
        /// ramps or the points are missing, and steps done before such a return are not undone.
        /// </summary>
        public async Task PreSelectAssetRangesAsync(int measurementBatchId)
        {
            // CalibrationOrder is included so the batch's order data, such as the due date, is
            // available.
            var measurementBatch = await _uow.MeasurementBatchRepository
                .FirstAsync(filter: item => item.Id == measurementBatchId,
                            include: item => item.CalibrationOrder);

            // Without a due date nothing happens, not even the cleanup.
            if (!measurementBatch.OrderDueDate.HasValue)
            {
                return;
            }

            // The calibration order id is passed as the service order id to every additional input
            // created below.
            var serviceOrderId = measurementBatch.CalibrationOrderId;

            var measurementBatchMinimumDate =
                measurementBatch.OrderDueDate.GetValueOrDefault().Date -
                ConstantData.Default.MeasurementModule.MinimumQueryPeriod;

            var measurementBatchMaximumDate =
                measurementBatch.OrderDueDate.GetValueOrDefault().Date +
                ConstantData.Default.MeasurementModule.MaximumQueryPeriod;

            //////////////// Selecionar a faixa de acordo com o tipo de Rastreabilidade ////////////////

            await ClearEmptyMeasurementSetsAsync(measurementBatch.Id);
            // Empty sets are cleared before points without a nominal. Both run before anything is
            // created, so the sets and points made below are not affected by this cleanup.
            await ClearEmptyMeasurementPointsAsync(measurementBatch.Id);

            // The due date itself is stored as an additional input of the batch.
            await _uow.MeasurementAdditionalInputRepository
                .CreateAsync(serviceOrderId, measurementBatch.Id, MeasurementAdditionalInputType.OrderDueDate,
                    measurementBatch.OrderDueDate);

            // Only an active asset qualifies, and when it has a root asset, that root must be
            // active too. The projection reads the environmental limits and the calibration order
            // item's accessories in one query.
            var asset = await _uow.AssetRepository
                .FirstAsync(filter: item => item.Id == measurementBatch.AssetId &&
                                            item.Status == EntityBaseStatus.Active &&
                                            (item.AssetRootId == null ||
                                             item.AssetRoot.Status == EntityBaseStatus.Active),
                    item => new
                    {
                        item.Id,
                        item.AssetTypeId,
                        HumidityMin = item.MeasurementsHumidityMin,
                        HumidityMax = item.MeasurementsHumidityMax,
                        TemperatureMin = item.MeasurementsTemperatureMin,
                        TemperatureMax = item.MeasurementsTemperatureMax,
                        BarometricMin = item.MeasurementsBarometricPressureMin,
                        BarometricMax = item.MeasurementsBarometricPressureMax,
                        OrderItemAccessories = item.CalibrationOrderItem.CalibrationOrderItemAccessories.Select(
                            item2 => new { item2.AccessoryId, item2.Configuration })
                    });

            // A missing asset ends the method, although the cleanup and the due date input above
            // have already been issued.
            if (asset == null)
            {
                return;
            }

            // Accessories with a blank configuration get no input. Every other accessory becomes
            // an AssetAdditionalData input that carries its configuration and accessory id.
            foreach (var accessory in asset.OrderItemAccessories
                         .Where(item => item.Configuration.IsNotNullOrWhiteSpace()))
            {
                await _uow.MeasurementAdditionalInputRepository.CreateAsync(
                    serviceOrderId, measurementBatch.Id, MeasurementAdditionalInputType.AssetAdditionalData,
                    accessory.Configuration,
                    null, accessory.AccessoryId);
            }

            // HumidityMin + HumidityMax
            if (asset.HumidityMin.HasValue)
            {
                // Minimum and maximum are stored as two inputs of the same Humidity type, each
                // only when present. Temperature and barometric pressure below follow the same
                // pattern.
                await _uow.MeasurementAdditionalInputRepository.CreateAsync(
                    serviceOrderId, measurementBatch.Id, MeasurementAdditionalInputType.Humidity,
                    asset.HumidityMin);
            }

            if (asset.HumidityMax.HasValue)
            {
                await _uow.MeasurementAdditionalInputRepository.CreateAsync(
                    serviceOrderId, measurementBatch.Id, MeasurementAdditionalInputType.Humidity,
                    asset.HumidityMax);
            }

            // TemperatureMin + TemperatureMax
            if (asset.TemperatureMin.HasValue)
            {
                await _uow.MeasurementAdditionalInputRepository.CreateAsync(
                    serviceOrderId, measurementBatch.Id, MeasurementAdditionalInputType.Temperature,
                    asset.TemperatureMin);
            }

            if (asset.TemperatureMax.HasValue)
            {
                await _uow.MeasurementAdditionalInputRepository.CreateAsync(
                    serviceOrderId, measurementBatch.Id, MeasurementAdditionalInputType.Temperature,
                    asset.TemperatureMax);
            }

            // BarometricMin + BarometricMax
            if (asset.BarometricMin.HasValue)
            {
                await _uow.MeasurementAdditionalInputRepository.CreateAsync(
                    serviceOrderId, measurementBatch.Id, MeasurementAdditionalInputType.Barometric,
                    asset.BarometricMin);
            }

            if (asset.BarometricMax.HasValue)
            {
                await _uow.MeasurementAdditionalInputRepository.CreateAsync(
                    serviceOrderId, measurementBatch.Id, MeasurementAdditionalInputType.Barometric,
                    asset.BarometricMax);
            }

            // Candidate ramps belong to the batch's asset, are active, are not being updated, are
            // outside the Custom range, and are still valid after the due date, meaning no
            // FinalDate or one later than it. Their asset must either have no root or have the
            // selected asset as root. They are ordered by AssetRangeId, with identifications and
            // variable parameters loaded for the checks below.
            var assetRampList = await _uow.AssetRampRepository.GetListAsync(
                filter: item =>
                    item.AssetRangeId != (int)DefaultAssetRange.Custom &&
                    item.AssetId == measurementBatch.AssetId &&
                    item.Status == EntityBaseStatus.Active &&
                    item.IsUpdating == false &&
                    item.AssetId == item.Asset.Id &&
                    (item.FinalDate == null || item.FinalDate >
                        (measurementBatch.OrderDueDate)) &&
                    (item.Asset.AssetRootId == null ||
                     item.Asset.AssetRootId ==
                     asset.Id),
                orderBy: item => item.OrderBy(assetRamp => assetRamp.AssetRangeId),
                include: [
                    item => item.AssetRampIdentifications,
                    item => item.VariableMethodParameters
                ]);

            // No candidate ramp means no sets, no points and no recalculation.
            if (assetRampList.Empty())
            {
                return;
            }

            // The batch's points, ordered by set and then by Order, with range, coverage, set and
            // linked point loaded. This list is the one recalculated at the end.
            var measurementPoints = await _uow.MeasurementPointRepository.GetListAsync(
                filter: item => item.MeasurementSet.MeasurementBatchId == measurementBatch.Id,
                orderBy: item => item.OrderBy(measurementPoint =>
                    measurementPoint.MeasurementSetId).ThenBy(measurementPoint =>
                    measurementPoint.Order),
                include: [
                    item => item.AssetRange,
                    item => item.Coverage,
                    item => item.MeasurementSet,
                    item => item.LinkedMeasurementPoint
                ]);

            // No existing points ends the method before any set is created.
            if (measurementPoints.Empty())
            {
                return;
            }

            // Snapshot of the batch's set views, taken before the set-creation regions below run;
            // the point-creation loop walks this snapshot.
            var measurementSetViews = (await _uow.MeasurementSetRepository.GetByBatchIdAsync(new List<int> { measurementBatch.Id }))
                .MapperTo<List<MeasurementSetView>>(Mapper.Instance);

            // One list is shared by every region below and cleared at the start of each iteration,
            // so values from one ramp never carry over to the next.
            var parameters = new List<SpecificationCalculationParameterView>();

            //////////////// Forçar selecionar algumas Faixas (Isso forçará selecionar outras) ////////////////

            #region Espaçamento

            var radioButtonDivisionRanges = assetRampList.Where(item =>
                ConstantData.Default.MeasurementModule.RadioButtonDivisionRanges.Contains(item.AssetRangeId)).ToList();

            // Ramps whose range is listed in RadioButtonDivisionRanges each issue their own set
            // creation when their first kept parameter is non-zero.
            if (radioButtonDivisionRanges.NotEmpty())
            {
                using var enumerator = radioButtonDivisionRanges.GetEnumerator();

                while (enumerator.MoveNext())
                {
                    parameters.Clear();

                    var assetRamp = enumerator.Current;
                    // Null entries are skipped without touching the batch.
                    if (assetRamp == null)
                    {
                        continue;
                    }

                    // The ramp's first identification, if any, supplies the identification id.
                    var specificationView = new ApplySpecificationView
                    {
                        AssetRamp = assetRamp,
                        AssetRampIdentificationId = assetRamp.AssetRampIdentifications?.FirstOrDefault()?.Id
                    };

                    // Only Nominal and Value entries are kept from the composed list.
                    parameters.AddRange((await ComposeSpecificationParametersAsync(specificationView, asset.Id))
                        .Where(item2 => item2.ParameterName.IsIn(CalculatorSymbol.Nominal, CalculatorSymbol.Value)));

                    // The first kept entry decides. A null or zero Value skips this ramp, and an
                    // empty filtered list also gives 0 through GetValueOrDefault.
                    var value = parameters.FirstOrDefault()?.Value;
                    if (value.GetValueOrDefault() == 0)
                    {
                        continue;
                    }

                    // The batch id is followed by the literal ramp ids 38, 77 and 86, passed as
                    // they stand, with two nulls for the remaining arguments.
                    await _uow.MeasurementSetRepository.CreateAsync(measurementBatch.Id,
                        38 //38	2.a)	Espaçamento 6 (um) e 5 (cinco) divisões por década [Eixo graduado X]
                        , 77 //77	2.a)	Espaçamento 6 (um) e 5 (cinco) divisões por década [Eixo graduado X]
                        , 86 //86	2.a)	Espaçamento 6 (um) e 5 (cinco) divisões por década  [Eixo externo]
                        , null
                        , null);
                }

                // The sets of this region are saved before the next region starts.
                await _uow.CompleteAsync();
            }

            #endregion

            #region Sensitividade

            // Four range ids, reused by three of the set regions below.
            var defaultAssetRangeSensitivities = new List<int>
            {
                (int)DefaultAssetRange.FifteenHundreds1, (int)DefaultAssetRange.Trivalent,
                (int)DefaultAssetRange.FifteenHundreds2, (int)DefaultAssetRange.Sinodal
            };

            // Ramps in any of the four ranges; each may create one set here.
            var sensitivity15002AssetRamps = assetRampList.Where(item =>
                defaultAssetRangeSensitivities.Contains(item.AssetRangeId)).ToList();

            if (sensitivity15002AssetRamps.NotEmpty())
            {
                using var enumerator = sensitivity15002AssetRamps.GetEnumerator();

                while (enumerator.MoveNext())
                {
                    parameters.Clear();

                    var assetRamp = enumerator.Current;
                    if (assetRamp == null)
                    {
                        continue;
                    }

                    var specificationView = new ApplySpecificationView
                    {
                        AssetRamp = assetRamp,
                        AssetRampIdentificationId = assetRamp.AssetRampIdentifications?.FirstOrDefault()?.Id
                    };

                    parameters.AddRange((await ComposeSpecificationParametersAsync(specificationView, asset.Id))
                        .Where(item2 => item2.ParameterName.IsIn(CalculatorSymbol.Nominal, CalculatorSymbol.Value)));

                    var minimum = parameters.FirstOrDefault()?.Value;
                    if (minimum.GetValueOrDefault() == 0)
                    {
                        continue;
                    }

                    // The ramp id depends on the first identification: 98 when it is Sensitivity1,
                    // otherwise 111.
                    await _uow.MeasurementSetRepository.CreateAsync(
                        measurementBatchId: measurementBatch.Id,
                        assetRampId:
                        specificationView.AssetRampIdentificationId ==
                        (int)DefaultAssetRampIdentification.Sensitivity1 ? 98
                        //98	2.a)	Curva de sensitividade (deslocamento) 1 mg
                        : 111); //111	2.a)	Curva de sensitividade (deslocamento) 1 mg
                }

                // Saves this region's sets.
                await _uow.CompleteAsync();
            }

            #endregion

            #region Sensitividade 10 mg, 1 mg Individual

            // Two-range list reused by several set and point regions below.
            var defaultAssetRangeSensitivities2 = new List<int>
            {
                (int)DefaultAssetRange.Sensitivity10mg, (int)DefaultAssetRange.Sensitivity1mgIndividual
            };

            // Ramps in either of the two ranges.
            var sensitivity15002AssetRampsI = assetRampList.Where(item =>
                defaultAssetRangeSensitivities2.Contains(item.AssetRangeId)).ToList();

            if (sensitivity15002AssetRampsI.NotEmpty())
            {
                using var enumerator = sensitivity15002AssetRampsI.GetEnumerator();

                while (enumerator.MoveNext())
                {
                    parameters.Clear();

                    var assetRamp = enumerator.Current;
                    if (assetRamp == null)
                    {
                        continue;
                    }

                    // Only the ramp is set on this view; the identification id stays at its
                    // default.
                    var specificationView = new ApplySpecificationView
                    {
                        AssetRamp = assetRamp
                    };

                    parameters.AddRange((await ComposeSpecificationParametersAsync(specificationView, asset.Id))
                        .Where(item2 => item2.ParameterName.IsIn(CalculatorSymbol.Nominal, CalculatorSymbol.Value)));

                    var minimum = parameters.FirstOrDefault()?.Value;
                    if (minimum.GetValueOrDefault() == 0)
                    {
                        continue;
                    }

                    // 106 is used when the view's identification id equals
                    // Sensitivity10MiliGramCapsulas, otherwise 118.
                    await _uow.MeasurementSetRepository.CreateAsync(
                        measurementBatchId: measurementBatch.Id,
                        assetRampId:
                        specificationView.AssetRampIdentificationId ==
                        (int)DefaultAssetRampIdentification.Sensitivity10MiliGramCapsulas
                            ? 106 //106	2.a)	Curva de sensitividade (deslocamento) 10 mg
                            : 118); //118	2.a)	Curva de sensitividade (deslocamento) 1 mg
                }

                await _uow.CompleteAsync();
            }

            #endregion

            #region Sensitividade 2000 OIML

            // The same four-range selection as the earlier sensitivity region, so each of those
            // ramps may create a second set here.
            var sensitivity15002AssetRamps2 = assetRampList.Where(item =>
                defaultAssetRangeSensitivities.Contains(item.AssetRangeId)).ToList();

            if (sensitivity15002AssetRamps2.NotEmpty())
            {
                using var enumerator = sensitivity15002AssetRamps2.GetEnumerator();

                while (enumerator.MoveNext())
                {
                    parameters.Clear();

                    var assetRamp = enumerator.Current;
                    if (assetRamp == null)
                    {
                        continue;
                    }

                    var specificationView = new ApplySpecificationView
                    {
                        AssetRamp = assetRamp,
                        AssetRampIdentificationId = assetRamp.AssetRampIdentifications?.FirstOrDefault()?.Id
                    };

                    parameters.AddRange((await ComposeSpecificationParametersAsync(specificationView, asset.Id))
                        .Where(item2 => item2.ParameterName.IsIn(CalculatorSymbol.Nominal, CalculatorSymbol.Value)));

                    var minimum = parameters.FirstOrDefault()?.Value;
                    if (minimum.GetValueOrDefault() == 0)
                    {
                        continue;
                    }

                    // 99 when the first identification is Sensitivity1, otherwise 112.
                    await _uow.MeasurementSetRepository.CreateAsync(
                        measurementBatchId: measurementBatch.Id,
                        assetRampId:
                        specificationView.AssetRampIdentificationId ==
                        (int)DefaultAssetRampIdentification.Sensitivity1 ? 99
                        //99	2.b)	Curva de sensitividade (deslocamento) abaixo de EMA 1 mg
                        : 112); //112	2.b)	Curva de sensitividade (deslocamento) abaixo de EMA 1 mg
                }

                await _uow.CompleteAsync();
            }

            #endregion

            #region Sensitividade 10 mg OIML

            // The two-range selection again, for another set per ramp.
            var sensitivity15002AssetRampsII = assetRampList.Where(item =>
                defaultAssetRangeSensitivities2.Contains(item.AssetRangeId)).ToList();

            if (sensitivity15002AssetRampsII.NotEmpty())
            {
                using var enumerator = sensitivity15002AssetRampsII.GetEnumerator();

                while (enumerator.MoveNext())
                {
                    parameters.Clear();

                    var assetRamp = enumerator.Current;
                    if (assetRamp == null)
                    {
                        continue;
                    }

                    var specificationView = new ApplySpecificationView
                    {
                        AssetRamp = assetRamp
                    };

                    parameters.AddRange((await ComposeSpecificationParametersAsync(specificationView, asset.Id))
                        .Where(item2 => item2.ParameterName.IsIn(CalculatorSymbol.Nominal, CalculatorSymbol.Value)));

                    var minimum = parameters.FirstOrDefault()?.Value;
                    if (minimum.GetValueOrDefault() == 0)
                    {
                        continue;
                    }

                    // 107 when the view's identification id equals Sensitivity10MiliGramCapsulas,
                    // otherwise 119.
                    await _uow.MeasurementSetRepository.CreateAsync(
                        measurementBatchId: measurementBatch.Id,
                        assetRampId:
                        specificationView.AssetRampIdentificationId ==
                        (int)DefaultAssetRampIdentification.Sensitivity10MiliGramCapsulas
                            ? 107 //107	2.b)	Variação dos pesos de acordo com a indicação de erro de sensitividade, conforme Tabela F2 do método OIML R 76 78-2 (2008) E - Certificação dos instrumentos de pesagem B.2.4.3 Ensaio de erro de sensitividade ao longo da escala, pag. 101.
                            : 119);
                }

                await _uow.CompleteAsync();
            }

            #endregion

            #region Sensitividade AccuracyClass III

            // A third pass over the four-range selection.
            var sensitivity15002AssetRamps3 = assetRampList.Where(item =>
                defaultAssetRangeSensitivities.Contains(item.AssetRangeId)).ToList();

            if (sensitivity15002AssetRamps3.NotEmpty())
            {
                using var enumerator = sensitivity15002AssetRamps3.GetEnumerator();

                while (enumerator.MoveNext())
                {
                    parameters.Clear();

                    var assetRamp = enumerator.Current;
                    if (assetRamp == null)
                    {
                        continue;
                    }

                    var specificationView = new ApplySpecificationView
                    {
                        AssetRamp = assetRamp,
                        AssetRampIdentificationId = assetRamp.AssetRampIdentifications?.FirstOrDefault()?.Id
                    };

                    parameters.AddRange((await ComposeSpecificationParametersAsync(specificationView, asset.Id))
                        .Where(item2 => item2.ParameterName.IsIn(CalculatorSymbol.Nominal, CalculatorSymbol.Value)));

                    var minimum = parameters.FirstOrDefault()?.Value;
                    if (minimum.GetValueOrDefault() == 0)
                    {
                        continue;
                    }

                    // The ramp id is 10 or 162, depending on Sensitivity1, followed by the literal
                    // 176.
                    await _uow.MeasurementSetRepository.CreateAsync(
                        measurementBatchId: measurementBatch.Id,
                        assetRampId:
                        specificationView.AssetRampIdentificationId ==
                        (int)DefaultAssetRampIdentification.Sensitivity1 ? 10
                        : 162
                        , 176);
                }

                await _uow.CompleteAsync();
            }

            #endregion

            #region Sensitividade 10 mg AccuracyClass III

            // A third pass over the two-range selection.
            var sensitivity15002AssetRampsIII = assetRampList.Where(item =>
                defaultAssetRangeSensitivities2.Contains(item.AssetRangeId)).ToList();

            if (sensitivity15002AssetRampsIII.NotEmpty())
            {
                using var enumerator = sensitivity15002AssetRampsIII.GetEnumerator();

                while (enumerator.MoveNext())
                {
                    parameters.Clear();

                    var assetRamp = enumerator.Current;
                    if (assetRamp == null)
                    {
                        continue;
                    }

                    var specificationView = new ApplySpecificationView
                    {
                        AssetRamp = assetRamp
                    };

                    parameters.AddRange((await ComposeSpecificationParametersAsync(specificationView, asset.Id))
                        .Where(item2 => item2.ParameterName.IsIn(CalculatorSymbol.Nominal, CalculatorSymbol.Value)));

                    var minimum = parameters.FirstOrDefault()?.Value;

                    if (minimum.GetValueOrDefault() == 0)
                    {
                        continue;
                    }

                    // 108 when the identification id is Sensitivity10MiliGramCapsulas, otherwise
                    // 172.
                    await _uow.MeasurementSetRepository.CreateAsync(
                        measurementBatchId: measurementBatch.Id,
                        assetRampId:
                        specificationView.AssetRampIdentificationId ==
                        (int)DefaultAssetRampIdentification.Sensitivity10MiliGramCapsulas
                            ? 108 //108	2.c)	Calibração até ...
                            : 172);
                }

                await _uow.CompleteAsync();
            }

            #endregion

            #region Exatidão Estática

            // Ramps in AccuracyClass1 that have at least one CalculatedFormula identification.
            var accuracyClass123AssetRamp = assetRampList.Where(item =>
                    item.AssetRangeId == (int)DefaultAssetRange.AccuracyClass1 &&
                    item.AssetRampIdentifications.Any(filter =>
                        filter.CalculationType == CalculationType.CalculatedFormula))
                .ToList();

            if (accuracyClass123AssetRamp.NotEmpty())
            {
                using var enumerator = accuracyClass123AssetRamp.GetEnumerator();

                while (enumerator.MoveNext())
                {
                    parameters.Clear();

                    var assetRamp = enumerator.Current;
                    if (assetRamp == null)
                    {
                        continue;
                    }

                    // That identification supplies the view's id, variables and mapped variable
                    // parameters.
                    var rampIdentification = assetRamp.AssetRampIdentifications
                        .FirstOrDefault(item => item.CalculationType == CalculationType.CalculatedFormula);

                    var specificationView = new ApplySpecificationView
                    {
                        AssetRamp = assetRamp,
                        AssetRampIdentificationId = rampIdentification?.Id,
                        Variables = rampIdentification?.Variables,
                        VariableMethodParameterViews =
                            rampIdentification?.VariableMethodParameters.MapperTo<List<VariableMethodParameterView>>(
                                Mapper.Instance)
                    };

                    parameters.AddRange((await ComposeSpecificationParametersAsync(specificationView, asset.Id))
                        .Where(item2 => item2.ParameterName.IsIn(CalculatorSymbol.Nominal, CalculatorSymbol.Value)));

                    var minimum = parameters.FirstOrDefault()?.Value;
                    if (minimum.GetValueOrDefault() == 0)
                    {
                        continue;
                    }

                    // Creates a set with the literal ids 15, 168 and 182 after the batch id.
                    await _uow.MeasurementSetRepository.CreateAsync(measurementBatch.Id, 15
                        , 168, 182);
                }

                await _uow.CompleteAsync();
            }

            #endregion

            #region Exatidão AccuracyClass III

            // The two-range selection once more, for a further set per ramp.
            var accuracyClassIIIAssetRamp = assetRampList
                .Where(item => defaultAssetRangeSensitivities2.Contains(item.AssetRangeId))
                .ToList();

            if (accuracyClassIIIAssetRamp.NotEmpty())
            {
                using var enumerator = accuracyClassIIIAssetRamp.GetEnumerator();

                while (enumerator.MoveNext())
                {
                    parameters.Clear();

                    var assetRamp = enumerator.Current;
                    if (assetRamp == null)
                    {
                        continue;
                    }

                    var specificationView = new ApplySpecificationView
                    {
                        AssetRamp = assetRamp
                    };

                    parameters.AddRange((await ComposeSpecificationParametersAsync(specificationView, asset.Id))
                        .Where(item2 => item2.ParameterName.IsIn(CalculatorSymbol.Nominal, CalculatorSymbol.Value)));

                    var minimum = parameters.FirstOrDefault()?.Value;
                    if (minimum.GetValueOrDefault() == 0)
                    {
                        continue;
                    }

                    // 109 when the identification id is Sensitivity10MiliGramCapsulas, otherwise
                    // 174.
                    await _uow.MeasurementSetRepository.CreateAsync(
                        measurementBatchId: measurementBatch.Id,
                        assetRampId:
                        specificationView.AssetRampIdentificationId ==
                        (int)DefaultAssetRampIdentification.Sensitivity10MiliGramCapsulas
                            ? 109 //109	2.d)	Ensaio de exatidão...
                            : 174);
                }

                await _uow.CompleteAsync();
            }

            #endregion

            #region Gráduas Externas

            // Ramps in the LargeSchalaExternal range.
            var assetRampLargeSchala =
                assetRampList.Where(item => item.AssetRangeId == (int)DefaultAssetRange.LargeSchalaExternal).ToList();

            if (assetRampLargeSchala.NotEmpty())
            {
                using var enumerator = assetRampLargeSchala.GetEnumerator();

                while (enumerator.MoveNext())
                {
                    parameters.Clear();

                    var assetRamp = enumerator.Current;
                    if (assetRamp == null)
                    {
                        continue;
                    }

                    var specificationView = new ApplySpecificationView
                    {
                        AssetRamp = assetRamp
                    };

                    parameters.AddRange((await ComposeSpecificationParametersAsync(specificationView, asset.Id))
                        .Where(item2 => item2.ParameterName.IsIn(CalculatorSymbol.Nominal, CalculatorSymbol.Value)));

                    var minimum = parameters.FirstOrDefault()?.Value;
                    if (minimum.GetValueOrDefault() == 0)
                    {
                        continue;
                    }

                    // Creates a set with ramp id 128 and the literal 157 as the next argument.
                    await _uow.MeasurementSetRepository.CreateAsync(
                        measurementBatchId: measurementBatch.Id,
                        assetRampId: 128, //128	Ensaio de linearidade
                        157); //157	Ensaio de excentricidade
                }

                await _uow.CompleteAsync();
            }

            #endregion

            // The first ramp in LargeExternalCapsules17421, or null. It is used by the external
            // screen region inside the loop below.
            var assetRampLargeExternalCapsules17421 =
                assetRampList.FirstOrDefault(item =>
                    item.AssetRangeId == (int)DefaultAssetRange.LargeExternalCapsules17421);

            //////////////// Criar Pontos de Inspeção ////////////////
            for (var i = 1; i <= measurementSetViews.Count; ++i)
            {
                #region Espaçamento ou Sensibilidade

                // The index runs from 1 to Count and reads i−1, so every snapshot set view is
                // visited in order. A view may match several of the regions below, and each region
                // is checked independently.
                var measurementSetView = measurementSetViews[i - 1];
                if (measurementSetView.AssetRampIdentificationId == (int)DefaultAssetRampIdentification.Sensitivity1)
                {
                    var assetRanges = measurementSetView.IsUpDown
                        ? new List<int>
                            { (int)DefaultAssetRange.Custom, (int)DefaultAssetRange.Nominal1.ToDown() }
                        : new List<int> { (int)DefaultAssetRange.Custom };

                    var specification1Ranges = assetRampList.Where(item =>
                            assetRanges.Contains(item.AssetRangeId) &&
                            item.AssetRampIdentifications.Any(item2 =>
                                item2.Id ==
                                measurementSetView.AssetRampIdentificationId &&
                                item2.CalculationType ==
                                CalculationType.CalculatedFormula &&
                                item2.Variables.Contains(CalculatorSymbol
                                    .Span)))
                        .ToList();

                    if (specification1Ranges.NotEmpty())
                    {
                        using var enumerator = specification1Ranges.GetEnumerator();

                        while (enumerator.MoveNext())
                        {
                            parameters.Clear();

                            var assetRamp = enumerator.Current;
                            if (assetRamp == null)
                            {
                                continue;
                            }

                            // The identification matched to the set supplies the view's variables
                            // and parameters, so the composer works with the set's own
                            // identification.
                            var rampIdentification = assetRamp.AssetRampIdentifications.FirstOrDefault(item =>
                                item.Id == measurementSetView.AssetRampIdentificationId);

                            var specificationView = new ApplySpecificationView
                            {
                                AssetRamp = assetRamp,
                                AssetRampIdentificationId = rampIdentification?.Id,
                                Variables = rampIdentification?.Variables,
                                VariableMethodParameterViews =
                                    rampIdentification?.VariableMethodParameters
                                        .MapperTo<List<VariableMethodParameterView>>(Mapper.Instance)
                            };

                            parameters.AddRange((await ComposeSpecificationParametersAsync(specificationView, asset.Id))
                                .Where(item2 =>
                                    item2.ParameterName.IsIn(CalculatorSymbol.Nominal, CalculatorSymbol.Value)));

                            var minimum = parameters.FirstOrDefault()?.Value;
                            if (minimum.GetValueOrDefault() == 0)
                            {
                                continue;
                            }

                            // Each qualifying ramp becomes a point in the set with the ramp's
                            // range. Up/down sets also pass Nominal1.ToUp() as the third argument;
                            // the others pass null.
                            await _uow.MeasurementPointRepository.CreateAsync(measurementSetView, assetRamp.AssetRangeId
                                , measurementSetView.IsUpDown 
                                    ? (int)DefaultAssetRange.Nominal1.ToUp() 
                                    : (int?)null);
                        }

                        // Saves the points of this region for the current set view.
                        await _uow.CompleteAsync();
                    }
                }

                #endregion

                #region Sensibilidade 10 mg

                // Single-id list for the Sensitivity10MiliGramCapsulas identification.
                var defaultAssetRampIdentifications10mg = new List<int>
                {
                    (int)DefaultAssetRampIdentification.Sensitivity10MiliGramCapsulas
                };

                if (defaultAssetRampIdentifications10mg.Contains(measurementSetView.AssetRampIdentificationId))
                {
                    var assetRanges = measurementSetView.IsUpDown
                        ? new List<int>
                            { (int)DefaultAssetRange.Custom, (int)DefaultAssetRange.Nominal1.ToDown() }
                        : new List<int> { (int)DefaultAssetRange.Custom };

                    // Same range rule as the Sensitivity1 region. In addition, it excludes
                    // Sensitivity1mgIndividual ramps for which testMethod holds with "5 mg + E2"
                    // and Sensitivity10MiliGram.
                    var differentAssetRanges = assetRampList.Where(item =>
                        assetRanges.Contains(item.AssetRangeId) &&
                        !(testMethod("5 mg + E2", item, (int)DefaultAssetRampIdentification.Sensitivity10MiliGram) &&
                          item.AssetRangeId == (int)DefaultAssetRange.Sensitivity1mgIndividual) &&
                        item.AssetRampIdentifications.Any(item2 =>
                            item2.Id == measurementSetView.AssetRampIdentificationId &&
                            item2.CalculationType ==
                            CalculationType.CalculatedFormula &&
                            item2.Variables.Contains(CalculatorSymbol.Span))).ToList();

                    if (differentAssetRanges.NotEmpty())
                    {
                        using var enumerator = differentAssetRanges.GetEnumerator();

                        while (enumerator.MoveNext())
                        {
                            parameters.Clear();

                            var assetRamp = enumerator.Current;
                            if (assetRamp == null)
                            {
                                continue;
                            }

                            var rampIdentification = assetRamp.AssetRampIdentifications.FirstOrDefault(item =>
                                item.Id == measurementSetView.AssetRampIdentificationId);

                            var specificationView = new ApplySpecificationView
                            {
                                AssetRamp = assetRamp,
                                AssetRampIdentificationId = rampIdentification?.Id,
                                Variables = rampIdentification?.Variables,
                                VariableMethodParameterViews =
                                    rampIdentification?.VariableMethodParameters
                                        .MapperTo<List<VariableMethodParameterView>>(Mapper.Instance)
                            };

                            parameters.AddRange((await ComposeSpecificationParametersAsync(specificationView, asset.Id))
                                .Where(item2 =>
                                    item2.ParameterName.IsIn(CalculatorSymbol.Nominal, CalculatorSymbol.Value)));

                            var minimum = parameters.FirstOrDefault()?.Value;
                            if (minimum.GetValueOrDefault() == 0)
                            {
                                continue;
                            }

                            await _uow.MeasurementPointRepository.CreateAsync(measurementSetView, assetRamp.AssetRangeId
                                , measurementSetView.IsUpDown 
                                    ? (int)DefaultAssetRange.Nominal1.ToUp() 
                                    : (int?)null);
                        }

                        await _uow.CompleteAsync();
                    }
                }

                #endregion

                #region Sensibilidade 2000 OIML

                // Both Sensitivity1 and Sensitivity2 sets qualify, so a Sensitivity1 set runs both
                // this region and the first one.
                var defaultAssetRampIdentifications2000Oiml = new List<int>
                {
                    (int)DefaultAssetRampIdentification.Sensitivity1, (int)DefaultAssetRampIdentification.Sensitivity2
                };

                if (defaultAssetRampIdentifications2000Oiml.Contains(measurementSetView.AssetRampIdentificationId))
                {
                    var assetRanges = measurementSetView.IsUpDown
                        ? new List<int>
                            { (int)DefaultAssetRange.Custom, (int)DefaultAssetRange.Nominal1.ToDown() }
                        : new List<int> { (int)DefaultAssetRange.Custom };

                    // Same rule as the Sensitivity1 region, applied with the set's own
                    // identification id.
                    var differentAssetRanges = assetRampList.Where(item =>
                            assetRanges.Contains(item.AssetRangeId) &&
                            item.AssetRampIdentifications.Any(item2 =>
                                item2.Id == measurementSetView.AssetRampIdentificationId &&
                                item2.CalculationType == CalculationType.CalculatedFormula &&
                                item2.Variables.Contains(CalculatorSymbol.Span)))
                        .ToList();

                    if (differentAssetRanges.NotEmpty())
                    {
                        using var enumerator = differentAssetRanges.GetEnumerator();

                        while (enumerator.MoveNext())
                        {
                            parameters.Clear();

                            var assetRamp = enumerator.Current;
                            if (assetRamp == null)
                            {
                                continue;
                            }

                            var rampIdentification = assetRamp.AssetRampIdentifications.FirstOrDefault(item =>
                                item.Id == measurementSetView.AssetRampIdentificationId);

                            var specificationView = new ApplySpecificationView
                            {
                                AssetRamp = assetRamp,
                                AssetRampIdentificationId = rampIdentification?.Id,
                                Variables = rampIdentification?.Variables,
                                VariableMethodParameterViews =
                                    rampIdentification?.VariableMethodParameters
                                        .MapperTo<List<VariableMethodParameterView>>(Mapper.Instance)
                            };

                            parameters.AddRange((await ComposeSpecificationParametersAsync(specificationView, asset.Id))
                                .Where(item2 =>
                                    item2.ParameterName.IsIn(CalculatorSymbol.Nominal, CalculatorSymbol.Value)));

                            var minimum = parameters.FirstOrDefault()?.Value;
                            if (minimum.GetValueOrDefault() == 0)
                            {
                                continue;
                            }

                            await _uow.MeasurementPointRepository.CreateAsync(measurementSetView, assetRamp.AssetRangeId
                                , measurementSetView.IsUpDown 
                                    ? (int)DefaultAssetRange.Nominal1.ToUp() 
                                    : (int?)null);
                        }

                        await _uow.CompleteAsync();
                    }
                }

                #endregion

                #region Sensibilidade 10 mg CL (Tabela F2)

                // A Sensitivity10MiliGramCapsulas set also matches this region, after the 10 mg
                // region above.
                var defaultAssetRampIdentifications10MgTableF2 = new List<int>
                {
                    (int)DefaultAssetRampIdentification.Sensitivity10MiliGramCapsulas
                };

                if (defaultAssetRampIdentifications10MgTableF2.Contains(measurementSetView.AssetRampIdentificationId))
                {
                    var assetRanges = measurementSetView.IsUpDown
                        ? new List<int>
                            { (int)DefaultAssetRange.Custom, (int)DefaultAssetRange.Nominal1.ToDown() }
                        : new List<int> { (int)DefaultAssetRange.Custom };

                    // Because && binds tighter than ||, the parenthesised group keeps
                    // Sensitivity10mg ramps, together with Sensitivity1mgIndividual ramps for
                    // which testMethod holds with either "5 mg" or "5 mg + E2".
                    var differentAssetRanges =
                        assetRampList.Where(item =>
                            assetRanges.Contains(item.AssetRangeId) &&

                            (testMethod("5 mg",
                                 item, (int)DefaultAssetRampIdentification.Sensitivity10MiliGram) &&
                             item.AssetRangeId == (int)DefaultAssetRange.Sensitivity1mgIndividual ||
                             item.AssetRangeId == (int)DefaultAssetRange.Sensitivity10mg ||
                             testMethod("5 mg + E2", item, (int)DefaultAssetRampIdentification.Sensitivity10MiliGram) &&
                             item.AssetRangeId == (int)DefaultAssetRange.Sensitivity1mgIndividual) &&

                            item.AssetRampIdentifications.Any(item2 =>
                                item2.Id == measurementSetView.AssetRampIdentificationId && item2.CalculationType ==
                                CalculationType.CalculatedFormula &&
                                item2.Variables.Contains(CalculatorSymbol.Span))).ToList();

                    if (differentAssetRanges.NotEmpty())
                    {
                        using var enumerator = differentAssetRanges.GetEnumerator();

                        while (enumerator.MoveNext())
                        {
                            parameters.Clear();

                            var assetRamp = enumerator.Current;
                            if (assetRamp == null)
                            {
                                continue;
                            }

                            var rampIdentification = assetRamp.AssetRampIdentifications.FirstOrDefault(item =>
                                item.Id == measurementSetView.AssetRampIdentificationId);

                            var specificationView = new ApplySpecificationView
                            {
                                AssetRamp = assetRamp,
                                AssetRampIdentificationId = rampIdentification?.Id,
                                Variables = rampIdentification?.Variables,
                                VariableMethodParameterViews =
                                    rampIdentification?.VariableMethodParameters
                                        .MapperTo<List<VariableMethodParameterView>>(Mapper.Instance)
                            };

                            parameters.AddRange((await ComposeSpecificationParametersAsync(specificationView, asset.Id))
                                .Where(item2 =>
                                    item2.ParameterName.IsIn(CalculatorSymbol.Nominal, CalculatorSymbol.Value)));

                            var minimum = parameters.FirstOrDefault()?.Value;
                            if (minimum.GetValueOrDefault() == 0)
                            {
                                continue;
                            }

                            await _uow.MeasurementPointRepository.CreateAsync(measurementSetView, assetRamp.AssetRangeId
                                , measurementSetView.IsUpDown 
                                    ? (int)DefaultAssetRange.Nominal1.ToUp() 
                                    : (int?)null);
                        }

                        await _uow.CompleteAsync();
                    }
                }

                #endregion

                #region Exatidão Estática

                // The identification test does not depend on the ramp, so for a DynamicTest123 set
                // every AccuracyClass1 ramp is taken, and for any other set none is.
                var accuracyClass123AssetRamps = assetRampList.Where(item =>
                        item.AssetRangeId == (int)DefaultAssetRange.AccuracyClass1 &&
                        measurementSetView.AssetRampIdentificationId ==
                        (int)DefaultAssetRampIdentification.DynamicTest123)
                    .ToList();

                if (accuracyClass123AssetRamps.NotEmpty())
                {
                    using var enumerator = accuracyClass123AssetRamps.GetEnumerator();

                    while (enumerator.MoveNext())
                    {
                        parameters.Clear();

                        var assetRamp = enumerator.Current;
                        if (assetRamp == null)
                        {
                            continue;
                        }

                        var rampIdentification = assetRamp.AssetRampIdentifications.FirstOrDefault(item =>
                            item.Id == measurementSetView.AssetRampIdentificationId);

                        var specificationView = new ApplySpecificationView
                        {
                            AssetRamp = assetRamp,
                            AssetRampIdentificationId = rampIdentification?.Id,
                            Variables = rampIdentification?.Variables,
                            VariableMethodParameterViews = rampIdentification?.VariableMethodParameters.MapperTo<List<VariableMethodParameterView>>(Mapper.Instance)
                        };

                        parameters.AddRange((await ComposeSpecificationParametersAsync(specificationView, asset.Id))
                            .Where(item2 => item2.ParameterName.IsIn(CalculatorSymbol.Nominal, CalculatorSymbol.Value)));

                        var minimum = parameters.FirstOrDefault()?.Value;
                        if (minimum.GetValueOrDefault() == 0)
                        {
                            continue;
                        }

                        // These points get only the set and the range, with no up/down argument.
                        await _uow.MeasurementPointRepository.CreateAsync(measurementSetView, assetRamp.AssetRangeId);
                    }

                    await _uow.CompleteAsync();
                }

                #endregion

                #region Exatidão AccuracyClass III

                // Same all-or-none rule for AccuracyClassIII ramps and DynamicTestClassIII sets.
                var accuracyClassIIIDynamicTestAssetRamps = assetRampList.Where(item =>
                        item.AssetRangeId == (int)DefaultAssetRange.AccuracyClassIII &&
                        measurementSetView.AssetRampIdentificationId ==
                        (int)DefaultAssetRampIdentification.DynamicTestClassIII)
                    .ToList();

                if (accuracyClassIIIDynamicTestAssetRamps.NotEmpty())
                {
                    using var enumerator = accuracyClassIIIDynamicTestAssetRamps.GetEnumerator();

                    while (enumerator.MoveNext())
                    {
                        parameters.Clear();

                        var assetRamp = enumerator.Current;
                        if (assetRamp == null)
                        {
                            continue;
                        }

                        var rampIdentification = assetRamp.AssetRampIdentifications.FirstOrDefault(item =>
                            item.Id == measurementSetView.AssetRampIdentificationId);

                        var specificationView = new ApplySpecificationView
                        {
                            AssetRamp = assetRamp,
                            AssetRampIdentificationId = rampIdentification?.Id,
                            Variables = rampIdentification?.Variables,
                            VariableMethodParameterViews = rampIdentification?.VariableMethodParameters.MapperTo<List<VariableMethodParameterView>>(Mapper.Instance)
                        };

                        parameters.AddRange((await ComposeSpecificationParametersAsync(specificationView, asset.Id))
                            .Where(item2 => item2.ParameterName.IsIn(CalculatorSymbol.Nominal, CalculatorSymbol.Value)));

                        var minimum = parameters.FirstOrDefault()?.Value;
                        if (minimum.GetValueOrDefault() == 0)
                        {
                            continue;
                        }

                        await _uow.MeasurementPointRepository.CreateAsync(measurementSetView, assetRamp.AssetRangeId);
                    }

                    await _uow.CompleteAsync();
                }

                #endregion

                #region Exatidão AccuracyClass III

                // Ramps in either of the two sensitivity ranges, taken only for
                // Sensitivity10MiliGramCapsulas sets.
                var accuracyClassIISingleTestAssetRamps = assetRampList.Where(item =>
                        defaultAssetRangeSensitivities2.Contains(item.AssetRangeId) &&
                        measurementSetView.AssetRampIdentificationId ==
                        (int)DefaultAssetRampIdentification.Sensitivity10MiliGramCapsulas)
                    .ToList();

                if (accuracyClassIISingleTestAssetRamps.NotEmpty())
                {
                    using var enumerator = accuracyClassIISingleTestAssetRamps.GetEnumerator();

                    while (enumerator.MoveNext())
                    {
                        parameters.Clear();

                        var assetRamp = enumerator.Current;
                        if (assetRamp == null)
                        {
                            continue;
                        }

                        // Only the ramp is set, as in the matching set regions above.
                        var specificationView = new ApplySpecificationView
                        {
                            AssetRamp = assetRamp
                        };

                        parameters.AddRange((await ComposeSpecificationParametersAsync(specificationView, asset.Id))
                            .Where(item2 => item2.ParameterName.IsIn(CalculatorSymbol.Nominal, CalculatorSymbol.Value)));

                        var minimum = parameters.FirstOrDefault()?.Value;
                        if (minimum.GetValueOrDefault() == 0)
                        {
                            continue;
                        }

                        await _uow.MeasurementPointRepository.CreateAsync(measurementSetView, assetRamp.AssetRangeId);
                    }

                    await _uow.CompleteAsync();
                }

                #endregion

                #region Gráfica Externa

                // The external screen set uses the ramp found before the loop, which may be null.
                // With a null ramp, the composer adds its Span and Nominal placeholders and
                // returns.
                if (measurementSetView.AssetRampIdentificationId ==
                    (int)DefaultAssetRampIdentification.ExternalScreenMeasurement)
                {
                    parameters.Clear();

                    var specificationView = new ApplySpecificationView
                    {
                        AssetRamp = assetRampLargeExternalCapsules17421,
                        AssetRampIdentificationId =
                            (int)DefaultAssetRampIdentification.ExternalScreenMeasurement
                    };

                    parameters.AddRange((await ComposeSpecificationParametersAsync(specificationView, asset.Id))
                        .Where(item2 =>
                            item2.ParameterName.IsIn(CalculatorSymbol.Nominal, CalculatorSymbol.Value)));

                    var minimum = parameters.FirstOrDefault()?.Value;
                    if (minimum.GetValueOrDefault() == 0)
                    {
                        // This continue skips the rest of this set view and moves the for loop on
                        // to the next one.
                        continue;
                    }

                    // Creates a point from the set view alone. This region makes no CompleteAsync
                    // call of its own.
                    await _uow.MeasurementPointRepository.CreateAsync(measurementSetView);
                }

                #endregion
            }

            //////////////// Calcular Valores da Especificação ////////////////

            var setViews = (await _uow.MeasurementSetRepository.GetByBatchIdAsync(measurementBatch.Id)).MapperTo<List<MeasurementSetView>>(Mapper.Instance);

            // Set and point views are read again after creation, so the calculations see the
            // batch's current views.
            var pointViews = (await _uow.MeasurementPointRepository.GetByBatchIdAsync(measurementBatch.Id)).MapperTo<List<MeasurementPointView>>(Mapper.Instance);

            // Range runs first and tolerance second, because tolerance parameters read each
            // point's RangeMin and RangeMinString. Both receive measurementPoints, the list loaded
            // earlier in this method.
            await CalculateSpecificationRangeAsync(measurementBatch.Id, measurementPoints, pointViews, setViews, asset.Id);
            await CalculateSpecificationToleranceAsync(measurementBatch.Id, measurementPoints, pointViews, setViews, asset.Id);
        }

        /// <summary>
        /// Finds the ids of the batch's sets reported as empty and deletes them together with their
        /// related data.
        /// </summary>
        private async Task ClearEmptyMeasurementSetsAsync(int measurementBatchId)
        {
            var measurementSetIds = await _uow.MeasurementSetRepository
                .GetEmptyMeasurementSetIdsByBatchAsync([measurementBatchId]);

            await DeleteMeasurementSetsAndRelatedAsync(measurementBatchId, measurementSetIds);
        }

        /// <summary>
        /// Deletes the batch's points that have no nominal, together with their related data.
        /// </summary>
        private async Task ClearEmptyMeasurementPointsAsync(int measurementBatchId)
        {
            var pointIds = await _uow.MeasurementPointRepository
                .GetMeasurementPointIdsWithoutNominalByBatchAsync(measurementBatchId);

            await DeleteMeasurementPointsAndRelatedAsync(measurementBatchId, pointIds);
        }

        #endregion

        #endregion
    }
}
