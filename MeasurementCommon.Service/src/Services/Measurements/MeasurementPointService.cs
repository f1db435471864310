/*
 * Reads, creates and updates measurement points and their tool-range rows through one shared unit
 * of work. Write methods load entities from its repositories, change them in memory, then call
 * CompleteAsync once. Formula work runs through a MeasurementExpressionInterpreter built from
 * parameters supplied by the measurement service. Tool-range selection compares a point's nominal
 * or expected value with tool accuracy views, then adds or removes MeasurementPointToolRange rows
 * and sets the point's primary (Mt1) or secondary (Mt2) selection flag. After their save, point
 * updates and point creation publish a mediator event with the views they received.
 */
using MeasurementCommon.Domain.Models.Measurements;
using MeasurementCommon.Service.Communications.Events.Measurements;
using MeasurementCommon.Service.Context;
using MeasurementCommon.Service.Descriptors;
using MeasurementCommon.Service.Extensions;
using MeasurementCommon.Service.Services.Measurements.Interfaces;
using MeasurementCommon.Storage.Persistence.Uow;
using MeasurementCommon.Storage.Repositories.Base.Interfaces;
using MeasurementCommon.Storage.Repositories.Measurements.Views;
using MeasurementCommon.Storage.Repositories.Measurements.Views.ExpectedValue;
using MeasurementCommon.Storage.Specifications.Measurements;
using MeasurementCommon.Storage.Views;
using MediatR;
using Sydabex.Core.Lib.Calculation;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Measurements;
using Sydabex.Core.Lib.Measurements.Conditions;
using Sydabex.Core.Lib.Measurements.MeasurementForm;
using Sydabex.Core.Lib.Measurements.ToolRange;
using Sydabex.Core.Lib.Measurements.Uncertainty;
using Sydabex.Core.Lib.OperationInterpreters;
using Sydabex.Core.Lib.Utils;
using Sydabex.Core.Lib.ValueObjects;
using Sydabex.Core.Shared.Extensions;
using Sydabex.Core.Shared.Measurements.MeasurementForm.BaseCalculation.Extensions;
using Sydabex.Core.Shared.Measurements.MeasurementForm.BaseCalculation.Interpreters;
using Sydabex.Core.Shared.Measurements.MeasurementForm.BaseCalculation.Models;
using Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.Builders;
using Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.ExpressionInterpreters;
using Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.Models;
using Sydabex.Core.Shared.Measurements.MeasurementForm.SpecificationCalculation.Builders;
using Sydabex.Core.Shared.Measurements.MeasurementForm.SpecificationCalculation.Models;
using Sydabex.Core.Shared.Measurements.MeasurementForm.UncertaintyCalculation.Builders;
using Sydabex.Core.Shared.Measurements.MeasurementForm.UncertaintyCalculation.Models;
using Sydabex.Core.Shared.Measurements.ToolRange;
using Sydabex.Core.Shared.Utils;
using Sydabex.Core.Shared.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace MeasurementCommon.Service.Services.Measurements
{
    public sealed partial class MeasurementPointService : IMeasurementPointService
    {
        /// <summary>
        /// Every write method that gets past its early returns ends with one _uow.CompleteAsync
        /// call, so all changes made during that call are handed over together. _mediator publishes
        /// events only after that save, _measurementService is used only to build formula
        /// calculators, and _measurementContext supplies only the creating employee and client
        /// time.
        /// </summary>
        private readonly IMeasurementUnitOfWork _uow;
        private readonly IMeasurementContext _measurementContext;
        private readonly IMediator _mediator;
        private readonly IMeasurementService _measurementService;

        public MeasurementPointService(IMeasurementUnitOfWork uow, IMeasurementContext measurementContext,
            IMediator mediator, IMeasurementService measurementService)
        {
            _uow = uow;
            _measurementContext = measurementContext;
            _mediator = mediator;
            _measurementService = measurementService;
        }

        /// <summary>
        /// Read-only pass-through to the set repository; nothing is tracked or saved here.
        /// </summary>
        public async Task<List<MeasurementSetView>> GetMeasurementSetViewsByBatchAsync(int measurementBatchId)
        {
            return await _uow.MeasurementSetRepository.GetMeasurementSetViewsByBatchAsync(measurementBatchId);
        }

        /// <summary>
        /// Derives a point's expected value from the test and base values, masks it to the set's
        /// decimal places, then passes it through the point's conversion rule. It stores the raw
        /// text, the original value, the converted value, its decimal places and any
        /// unresolved-variable errors, then saves once.
        /// </summary>
        public async Task UpdateExpectedValueAsync(UpdateExpectedValueDescriptor descriptor)
        {
            decimal? testValueDecimal = descriptor.TestValue.TryParseNullableDecimal();
            decimal? baseValueDecimal = descriptor.BaseValue.TryParseNullableDecimal();

            int testDecimalPlaces = DoubleUtil.GetDecimalPointPlacesCount(descriptor.TestValue);
            int baseDecimalPlaces = DoubleUtil.GetFirstSignificantDigitPosition((double?)baseValueDecimal);
            var preDecimalPlaces = Math.Max(testDecimalPlaces, baseDecimalPlaces);

            var originalExpectedValue = MeasurementMath.CalculateExpectedValue(testValueDecimal, baseValueDecimal);

            // With the N format, 1234.5 under N3 becomes "1,234.500" in a culture that uses commas
            // for groups. When either input fails to parse and no expected value results, the raw
            // text is null.
            string expectedValueRaw = originalExpectedValue?.ToString($"N{preDecimalPlaces}");

            // The found point is dereferenced right away, so the descriptor's MeasurementPointId
            // must name an existing point.
            var measurementPoint = await _uow.MeasurementPointRepository.FindAsync(descriptor.MeasurementPointId);
            measurementPoint.UpdateExpectedValueRaw(expectedValueRaw);

            var decimalPlaces = await _uow.MeasurementSetRepository.GetDecimalPlacesByPointAsync(measurementPoint.Id);
            if (decimalPlaces != null)
            {
                string decimalMaskedValue =
                    DoubleUtil.ApplyDecimalPlacesToExpectedValue(originalExpectedValue, decimalPlaces);
                originalExpectedValue = decimalMaskedValue.TryParseNullableDecimal();
            }

            // When no expected value could be derived, the point's NominalRaw is stored as its
            // original expected value, so the conversion below always starts from one or the
            // other.
            measurementPoint.UpdateOriginalExpectedValue(
                originalExpectedValue ?? measurementPoint.NominalRaw, baseValueDecimal, testValueDecimal);

            // The calculator is built from the same conversion model whose
            // ExpectedValueConversionRule is interpreted next, so the rounding and measurement
            // parameters match the rule.
            var expectedValueConversionModel =
                await _uow.MeasurementPointRepository.GetExpectedValueConversionModelAsync(measurementPoint.Id);
            var calculator =
                await CreateConversionFormulaCalculatorAsync(expectedValueConversionModel);

            var conversionRule = expectedValueConversionModel.ExpectedValueConversionRule;
            var result = calculator.InterpretExpression(conversionRule,
                ((double?)(measurementPoint.OriginalExpectedValue ?? measurementPoint.NominalRaw)));

            int? decimalPlacesResult = result.DecimalPlaces;
            // The set's decimal places are applied here only when the interpreter did not evaluate
            // the rule or the rule does its own rounding not at all. In that case the stored
            // decimal places are the set's, not the interpreter's.
            if (!result.Evaluated || !expectedValueConversionModel.ExpectedValueConversionRule.RoundingApplied())
            {
                result.Value = DoubleUtil
                    .ApplyDecimalPlacesToExpectedValue(result.Value, decimalPlaces).ToNullableDouble();
                decimalPlacesResult = decimalPlaces;
            }

            var expectedValue = (decimal?)result.Value;
            var errors = result.EmptyVariables;

            measurementPoint.UpdateExpectedValue(expectedValue);
            measurementPoint.ExpectedValueDecimalPlaces = decimalPlacesResult;
            measurementPoint.UpdateNominalErrors(errors, false);

            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Resolves every point id in the batch and runs the per-point conversion below on all of
        /// them.
        /// </summary>
        public async Task CalculateSpecificationConversionsByBatchAsync(int measurementBatchId)
        {
            int[] measPointIds = await _uow.MeasurementPointRepository
                .GetMeasurementPointIdsByBatchAsync(measurementBatchId);

            await CalculateSpecificationConversionsAsync(measPointIds);
        }

        /// <summary>
        /// For each specification conversion model, converts the point's nominal or expected value
        /// and its raw tolerance bounds through the model's rules. It then recomputes the tolerance
        /// range. All points are saved together at the end.
        /// </summary>
        public async Task CalculateSpecificationConversionsAsync(int[] measPointIds)
        {
            var specificationModels = await _uow.MeasurementPointRepository
                .GetSpecificationConversionModelsAsync(measPointIds);
            var measurementPoints = await _uow.MeasurementPointRepository
                .GetMeasurementPointsAsync(measPointIds, true, false);

            foreach (var specificationModel in specificationModels)
            {
                // Models whose point was not loaded are skipped without error.
                var measurementPoint =
                    measurementPoints.FirstOrDefault(item => item.Id == specificationModel.MeasurementPointId);
                if (measurementPoint == null)
                {
                    continue;
                }

                // A fresh calculator is built for each model, so each point's formulas see
                // parameters resolved for that model only. This costs two service calls per point.
                var specificationCalculator =
                    await CreateConversionFormulaCalculatorAsync(specificationModel);

                decimal? expectedValue = MeasurementMath.GetExpectedValue(
                    measurementPoint.NominalRaw, measurementPoint.OriginalExpectedValue,
                    specificationModel.UseExpectedValue);

                var calcConversionResult = specificationCalculator.InterpretExpression(
                    specificationModel.CalculatedExpectedValueConversionRule, (double?)expectedValue);
                specificationCalculator.UpdateCalculatedExpectedValue(calcConversionResult.Value);

                // When the calculated-value rule does not round, the model's decimal places are
                // applied. Rounding is never done twice.
                if (!specificationModel.CalculatedExpectedValueConversionRule.RoundingApplied())
                {
                    calcConversionResult.Value = DoubleUtil.ApplyDecimalPlacesToExpectedValue(
                        calcConversionResult.Value, specificationModel.DecimalPlaces).ToNullableDouble();
                }

                // The converted value overwrites ExpectedValue when the model uses expected
                // values, otherwise NominalRaw; the other field is left as loaded.
                if (specificationModel.UseExpectedValue)
                    measurementPoint.ExpectedValue = (decimal?)calcConversionResult.Value;
                else
                    measurementPoint.NominalRaw = (decimal?)calcConversionResult.Value;

                // Minimum and maximum go through the same SpecificationConversionRule, each
                // starting from the point's raw, unconverted bound.
                var toleranceMin = specificationCalculator.InterpretExpression(
                    specificationModel.SpecificationConversionRule, ((double?)measurementPoint.ToleranceMinimumRaw));
                var toleranceMax = specificationCalculator.InterpretExpression(
                    specificationModel.SpecificationConversionRule, ((double?)measurementPoint.ToleranceMaximumRaw));

                // As with the expected value, decimal places are imposed only when the rule has no
                // rounding of its own. Both bounds then record the model's decimal places.
                if (!specificationModel.SpecificationConversionRule.RoundingApplied())
                {
                    toleranceMin.Value = DoubleUtil.ApplyDecimalPlacesToMinMax(((decimal?)toleranceMin.Value),
                        specificationModel.DecimalPlaces).ToNullableDouble();
                    toleranceMin.DecimalPlaces = specificationModel.DecimalPlaces;

                    toleranceMax.Value = DoubleUtil.ApplyDecimalPlacesToMinMax(((decimal?)toleranceMax.Value),
                        specificationModel.DecimalPlaces).ToNullableDouble();
                    toleranceMax.DecimalPlaces = specificationModel.DecimalPlaces;
                }

                // The tolerance decimal places and tolerance errors are taken from the maximum's
                // result only; the minimum's are not stored.
                measurementPoint.ExpectedValueDecimalPlaces = calcConversionResult.DecimalPlaces;
                measurementPoint.UpdateNominalErrors(calcConversionResult.EmptyVariables);
                measurementPoint.Tolerance.Minimum = (decimal?)toleranceMin.Value;
                measurementPoint.Tolerance.Maximum = (decimal?)toleranceMax.Value;
                measurementPoint.ToleranceDecimalPlaces = toleranceMax.DecimalPlaces;
                measurementPoint.ToleranceErrors = toleranceMax.EmptyVariables;

                // Multi-tolerance points build their range from the min and max found across their
                // tolerance rows. Other points use the single Tolerance just converted. Both paths
                // pass 0 and the point's resolution.
                if (measurementPoint.IsMultiTolerance)
                {
                    (decimal? toleranceMinRange, decimal? toleranceMaxRange) =
                        measurementPoint.MeasurementPointTolerances.GetMinMaxTolerance();

                    (measurementPoint.ToleranceRangeMinimum, measurementPoint.ToleranceRangeMaximum) =
                        MeasurementMath.MeasurementMinMaxOld(measurementPoint.Nominal, toleranceMinRange,
                            toleranceMaxRange, measurementPoint.ToleranceType,
                            measurementPoint.ToleranceMode, measurementPoint.ToleranceUnit,
                            0, measurementPoint.Resolution);
                }
                else
                {
                    (measurementPoint.ToleranceRangeMinimum, measurementPoint.ToleranceRangeMaximum) =
                        MeasurementMath.MeasurementMinMaxOld(
                            measurementPoint.Nominal, measurementPoint.Tolerance.Minimum,
                            measurementPoint.Tolerance.Maximum, measurementPoint.ToleranceType,
                            measurementPoint.ToleranceMode,
                            measurementPoint.ToleranceUnit, 0, measurementPoint.Resolution);
                }
            }

            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Finds the point through one of its measurements. When none is found, nothing is changed
        /// or saved.
        /// </summary>
        public async Task UpdateDecimalPlacesAsync(int measurementId, int decimalPlaces)
        {
            var measurementPoint = await _uow.MeasurementPointRepository.GetMeasurementPointByMeasurementAsync(measurementId);
            if (measurementPoint != null)
            {
                measurementPoint.DecimalPlaces = decimalPlaces;
                await _uow.CompleteAsync();
            }
        }

        /// <summary>
        /// For each point/tool pair, clears the point's tool-range selection. When the paired tool
        /// reports no tool ranges available, it also clears the accuracy fields and deletes the
        /// point's tool-range rows.
        /// </summary>
        public async Task UpdateMeasurementPointToolRangeAsync(
            List<(int measurementPointId, int? measurementTolId)>? preselectedPointToolViews)
        {
            // Three early exits, on no pairs, no loaded points, or no range views, return before
            // any change and skip the save entirely.
            if (preselectedPointToolViews.Empty())
            {
                return;
            }

            var distinctMeasurementPointIds = preselectedPointToolViews
                .Select(item => item.measurementPointId).Distinct().ToList();
            var measurementPoints = await _uow.MeasurementPointRepository
                .GetMeasurementPointsAsync(distinctMeasurementPointIds, false, false);
            if (measurementPoints.Empty())
            {
                return;
            }

            // Distinct runs over whole (point, tool) tuples before projecting, so a tool shared by
            // several points can appear more than once in the id list sent to the repository.
            var distinctToolIds = preselectedPointToolViews.Where(item => item.measurementTolId.HasValue)
                .Distinct().Select(item => item.measurementTolId.GetValueOrDefault());
            var rangesAvailableViews = await _uow.MeasurementToolRepository
                .GetMeasurementToolRangesAvailableViewsAsync(distinctToolIds);
            if (rangesAvailableViews.Empty())
            {
                return;
            }

            // The original list is walked, not the distinct ids, so a point listed twice is
            // processed twice and the last pair decides its flags.
            foreach (var (measurementPointId, measurementTolId) in preselectedPointToolViews)
            {
                var measurementPoint = measurementPoints.FirstOrDefault(item => item.Id == measurementPointId);
                if (measurementPoint == null)
                {
                    continue;
                }

                var rangesAvailableView = rangesAvailableViews
                    .FirstOrDefault(item => item.MeasurementToolId == measurementTolId);

                // ToolRangeSelected is reset for every matched point, including those whose ranges
                // are kept.
                measurementPoint.ToolRangeSelected = false;
                measurementPoint.IsToolRangesAvailable = rangesAvailableView?.IsToolRangesAvailable ?? false;

                // A tool with ranges available keeps the point's existing range rows and accuracy
                // fields as they are.
                if (measurementPoint.IsToolRangesAvailable)
                {
                    continue;
                }

                measurementPoint.ClearAccuracyFields();
                foreach (var measurementPointToolRange in measurementPoint.MeasurementPointToolRanges)
                {
                    _uow.MeasurementPointToolRangeRepository.Remove(measurementPointToolRange);
                }
            }

            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Both the expected-value and the specification conversions get their interpreter here.
        /// Rounding-type parameters and measurement parameters are fetched for the given model and
        /// combined into the interpreter's settings.
        /// </summary>
        private async Task<MeasurementExpressionInterpreter>
            CreateConversionFormulaCalculatorAsync<T>(T model) where T : BaseConversionModel
        {
            var roundingTypeParameters =
                await _measurementService.GetRoundingTypeParametersAsync(model);
            var parameters =
                await _measurementService.GetMeasurementParametersAsync(model);

            var options = new MeasurementExpressionSettingBuilder(roundingTypeParameters, parameters).Build();

            return new MeasurementExpressionInterpreter(options);
        }

        /// <summary>
        /// Applies edited views to the batch's points, prunes tool-range rows whose selection flag
        /// is now off, saves, and then announces the update.
        /// </summary>
        public async Task UpdateMeasurementPointsAsync(int measurementBatchId,
            IReadOnlyCollection<MeasurementPointView> measurementPointViews,
            IReadOnlyCollection<MeasurementSetDescriptor> measurementSets)
        {
            var measurementPoints = await _uow.MeasurementPointRepository
                .GetMeasurementPointsByBatchAsync(measurementBatchId);
            // The lifted comparison is false for a null id, so a batch without a standard passes
            // false. For example, null > 0 is false and 7 > 0 is true.
            int? standardId = await _uow.MeasurementBatchRepository.GetStandardIdByBatchAsync(measurementBatchId);

            foreach (MeasurementPointView measurementPointView in measurementPointViews)
            {
                var measurementPoint = measurementPoints.FirstOrDefault(item =>
                    item.Id == measurementPointView.MeasurementPointId);
                if (measurementPoint == null)
                {
                    continue;
                }

                // A view whose set is not among the descriptors passes null decimal places to
                // ApplyChangesFromWeb.
                var measurementSet = measurementSets.FirstOrDefault(item =>
                    item.MeasurementSetId == measurementPointView.MeasurementSetId);

                measurementPoint.ApplyChangesFromWeb(measurementPointView, measurementSet?.DecimalPlaces,
                    false, standardId > 0);

                // With neither selection flag set, all rows go at once. Otherwise only the rows of
                // the tool type whose flag is off are removed: Mt1 for the primary, Mt2 for the
                // secondary.
                if (!measurementPoint.ToolRangeSelected && !measurementPoint.ToolSecondaryRangeSelected)
                {
                    _uow.MeasurementPointToolRangeRepository.RemoveRange(measurementPoint.MeasurementPointToolRanges);
                    continue;
                }

                if (!measurementPoint.ToolRangeSelected)
                {
                    foreach (var mptr in measurementPoint.MeasurementPointToolRanges.Where(item =>
                                 item.MeasurementToolType == MeasurementToolType.Mt1))
                    {
                        _uow.MeasurementPointToolRangeRepository.Remove(mptr);
                    }
                }

                if (!measurementPoint.ToolSecondaryRangeSelected)
                {
                    foreach (var mptr in measurementPoint.MeasurementPointToolRanges.Where(item =>
                                 item.MeasurementToolType == MeasurementToolType.Mt2))
                    {
                        _uow.MeasurementPointToolRangeRepository.Remove(mptr);
                    }
                }
            }

            // The event goes out only after the save and carries every view passed in, including
            // views whose point was not found.
            await _uow.CompleteAsync();

            await _mediator.Publish(new MeasurementPointsUpdatedEvent(measurementPointViews));
        }

        /// <summary>
        /// Attaches the chosen tool ranges of one tool type to each point. Tolerance and precision
        /// formulas are evaluated first. With one range, the point's expected value must fall
        /// inside it. With several, all are attached and their reference values may set the
        /// expected value.
        /// </summary>
        public async Task ApplyToolRangeToMeasurementPointsAsync(MeasurementToolType measurementToolType,
            ICollection<MeasurementPointToolRangeView> toolRanges)
        {
            int[] measurementPointIds = toolRanges.Select(item => item.MeasurementPointId).ToArray();
            // A view with null ToolRangeIds adds no ids, so all of its range ids are treated as
            // empty.
            int[] toolRangeIds = toolRanges.SelectMany(item => item.ToolRangeIds ?? Array.Empty<int>()).ToArray();

            var toolAccuracyViews = await _uow.ToolRangeRepository
                .GetAccuracyFieldViewsByToolRangeAsync(toolRangeIds);
            // No accuracy views for any requested range means nothing is changed and nothing is
            // saved.
            if (toolAccuracyViews.Empty())
            {
                return;
            }

            var expectedValuePointViews = await _uow.MeasurementPointRepository
                .GetPointsUseExpectedValueAsync(measurementPointIds);
            var unitOfMeasureConversionViews = await _uow.ParameterRepository
                .GetUnitOfMeasureConversionViewsAsync();

            // Only points returned by GetPointsUseExpectedValueAsync are processed. Each carries
            // the UseExpectedValue and SetExpectedValueFromTool flags used below.
            foreach (var expectedValuePointView in expectedValuePointViews)
            {
                var mPoint = expectedValuePointView.MeasurementPoint;
                var toolRange =
                    toolRanges.FirstOrDefault(range => range.MeasurementPointId == mPoint.Id);
                if (toolRange == null || !toolRange.ToolRangeIds.IsAny())
                {
                    continue;
                }

                // Narrows the batch-wide accuracy views to the range ids chosen for this point.
                var toolAccuracyFilteredViews =
                    toolAccuracyViews.Where(toolAccuracy => toolRange.ToolRangeIds.Contains(toolAccuracy.ToolRangeId))
                        .ToList();
                if (!toolAccuracyFilteredViews.IsAny())
                {
                    continue;
                }

                // The tool id comes from the first filtered view. The evaluation writes into the
                // view objects themselves, which are shared with every later point in this loop.
                await CalculateSpecificationToleranceAsync(toolAccuracyFilteredViews,
                    toolAccuracyFilteredViews.Select(tool => tool.ToolId)
                        .FirstOrDefault(), mPoint);

                // Existing rows of this tool type are removed and the selection flag reset before
                // anything new is added. This is why SetAccuracyFieldsFrom always adds a row on
                // this path.
                var measurementPointToolList =
                    await _uow.MeasurementPointToolRangeRepository.GetByMeasurementPointIdAsync(
                        expectedValuePointView.MeasurementPoint.Id, measurementToolType);
                _uow.MeasurementPointToolRangeRepository.RemoveRange(measurementPointToolList);

                mPoint.ResetToolRangeSelected(measurementToolType);

                // Exactly one chosen range goes through the match checks below. Two or more are
                // attached without checking the expected value.
                if (toolRange.ToolRangeIds.Length == 1)
                {
                    var toolAccuracyView = toolAccuracyFilteredViews.FirstOrDefault();
                    if (toolAccuracyView != null)
                    {
                        bool useExpectedValue = expectedValuePointView.UseExpectedValue;

                        decimal? expectedValue = MeasurementMath.GetExpectedValue(mPoint.Nominal,
                            mPoint.OriginalExpectedValue, useExpectedValue);

                        // The range bounds start as the tool's own values and are replaced only
                        // when conversion mode rewrites them.
                        decimal? toolAccuracyRangeMinValueTransformed = toolAccuracyView.ToolRangeMin;
                        decimal? toolAccuracyRangeMaxValueTransformed = toolAccuracyView.ToolRangeMax;

                        // Without a nominal or expected value there is nothing to compare, so the
                        // single range is attached directly.
                        if (!expectedValue.HasValue)
                        {
                            SetAccuracyFieldsFrom(mPoint, toolAccuracyView, measurementToolType,
                                expectedValuePointView.SetExpectedValueFromTool);
                            mPoint.SetToolRangeSelected(measurementToolType);
                        }
                        else
                        {
                            // In conversion mode both sides are moved to their base units before
                            // comparing. First requires a conversion view for the point's
                            // parameter and throws InvalidOperationException when there is none.
                            // The point's value is converted only when a base parameter and its
                            // view exist.
                            if (toolAccuracyView.ToolApplicationMode == ToolApplicationMode.Conversion)
                            {
                                // PUNTO BASE
                                var pointUnitOfMeasureConversionView = unitOfMeasureConversionViews
                                    .First(uom => uom.ParameterId == mPoint.ParameterId);
                                if (pointUnitOfMeasureConversionView.BaseParameterId != null)
                                {
                                    var baseParameterPointConversionView = unitOfMeasureConversionViews
                                        .FirstOrDefault(uom => uom.ParameterId ==
                                                               pointUnitOfMeasureConversionView.BaseParameterId);
                                    if (baseParameterPointConversionView != null)
                                    {
                                        expectedValue = UnitOfMeasureUtil.Convert(expectedValue,
                                            pointUnitOfMeasureConversionView, baseParameterPointConversionView);
                                    }
                                }

                                // HERRAMIENTA
                                var toolAccuracyUnitOfMeasureConversionView = unitOfMeasureConversionViews
                                    .FirstOrDefault(uom => uom.ParameterId == toolAccuracyView.ParameterId);
                                // The tool's bounds are converted when its parameter has a
                                // conversion view, even if the base view found next is null.
                                if (toolAccuracyUnitOfMeasureConversionView != null)
                                {
                                    var baseParameterAccuracyConversionView = unitOfMeasureConversionViews
                                        .FirstOrDefault(uom =>
                                            uom.ParameterId == toolAccuracyUnitOfMeasureConversionView
                                                .BaseParameterId);

                                    toolAccuracyRangeMinValueTransformed = UnitOfMeasureUtil.Convert(
                                        toolAccuracyView.ToolRangeMin, toolAccuracyUnitOfMeasureConversionView,
                                        baseParameterAccuracyConversionView);
                                    toolAccuracyRangeMaxValueTransformed = UnitOfMeasureUtil.Convert(
                                        toolAccuracyView.ToolRangeMax, toolAccuracyUnitOfMeasureConversionView,
                                        baseParameterAccuracyConversionView);
                                }
                            }

                            // In test-value mode the point matches only when its value equals the
                            // converted range maximum exactly. For a maximum of 10, a value of 10
                            // matches and 9.99 does not.
                            if (toolAccuracyView.ToolRangeMode == ToolRangeMode.TestValue)
                            {
                                if (expectedValue == toolAccuracyRangeMaxValueTransformed)
                                {
                                    SetAccuracyFieldsFrom(mPoint, toolAccuracyView, measurementToolType,
                                        expectedValuePointView.SetExpectedValueFromTool);
                                    mPoint.SetToolRangeSelected(measurementToolType);
                                }
                            }
                            else
                            {
                                // Inclusive ranges accept both ends, while exclusive ranges reject
                                // the maximum. For a range of 0 to 10, the value 10 is selected
                                // only when IsRangeEndInclusive is true. A null bound makes the
                                // lifted comparison false, so nothing is selected.
                                if (toolAccuracyView.IsRangeEndInclusive)
                                {
                                    if (expectedValue >= toolAccuracyRangeMinValueTransformed &&
                                        expectedValue <= toolAccuracyRangeMaxValueTransformed)
                                    {
                                        SetAccuracyFieldsFrom(mPoint, toolAccuracyView, measurementToolType,
                                            expectedValuePointView.SetExpectedValueFromTool);
                                        mPoint.SetToolRangeSelected(measurementToolType);
                                        continue;
                                    }
                                }

                                if (!toolAccuracyView.IsRangeEndInclusive)
                                {
                                    if (expectedValue >= toolAccuracyRangeMinValueTransformed &&
                                        expectedValue < toolAccuracyRangeMaxValueTransformed)
                                    {
                                        SetAccuracyFieldsFrom(mPoint, toolAccuracyView, measurementToolType,
                                            expectedValuePointView.SetExpectedValueFromTool);
                                        mPoint.SetToolRangeSelected(measurementToolType);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Each chosen range becomes its own row. Unlike the single-range path, the
                    // precision formula falls back to the precision's text when empty.
                    _uow.MeasurementPointToolRangeRepository.AddRange(toolAccuracyFilteredViews
                        .Select(view => new MeasurementPointToolRange
                        {
                            ToolRangeId = view.ToolRangeId,
                            MeasurementPointId = expectedValuePointView.MeasurementPoint.Id,
                            MeasurementToolType = measurementToolType,
                            ToolResolution = view.ToolResolution,
                            ToolTolerance =
                                Tolerance.Create(view.ToolToleranceMin, view.ToolToleranceMax, view.ToolPrecision,
                                    view.ToolResolutionCount),
                            ToolUncertainty = view.ToolUncertainty,
                            TransformationType = view.TransformationType,
                            ToolRangeMax = view.ToolRangeMax,
                            ToolRangeMin = view.ToolRangeMin,
                            ToolPrecisionFormula = view.ToolPrecisionFormula.Coalesce(
                                view.ToolPrecision.ToString()),
                            ToolToleranceMode = view.ToolToleranceMode,
                            ToolToleranceUnit = view.ToolToleranceUnit,
                            ToolToleranceType = view.ToolToleranceType,
                            UseErrorCorrection = view.UseErrorCorrection
                        }));
                    if (expectedValuePointView.SetExpectedValueFromTool)
                    {
                        // The expected value is the sum of every range's reference value, and only
                        // when all have one. References of 5 and 2.5 give 7.5. If any is missing,
                        // the point's values stay as they are.
                        var expectedValuePoint = toolAccuracyFilteredViews.All(item => item.ReferenceValue.HasValue)
                            ? toolAccuracyFilteredViews.Sum(view => view.ReferenceValue)
                            : (decimal?)null;
                        if (expectedValuePoint.HasValue)
                        {
                            mPoint.ExpectedValue = expectedValuePoint;
                            mPoint.OriginalExpectedValue = expectedValuePoint;
                        }
                    }

                    // The selection flag is set even when no reference value was applied.
                    mPoint.SetToolRangeSelected(measurementToolType);
                }
            }

            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Adds a tool-range row for the point when the given tool type is not yet selected. When
        /// asked and the range is in test-value mode, it also takes the range's reference value as
        /// the point's test value.
        /// </summary>
        private void SetAccuracyFieldsFrom(MeasurementPoint mPoint, ToolRangeAccuracyFieldsView view,
            MeasurementToolType measurementToolType, bool setExpectedValueFromTool)
        {
            if (view == null)
            {
                return;
            }

            // Tool types other than Mt1 and Mt2 leave the flag false, so a row is always added for
            // them.
            bool toolRangeSelected = false;
            if (measurementToolType == MeasurementToolType.Mt1)
            {
                toolRangeSelected = mPoint.ToolRangeSelected;
            }
            else if (measurementToolType == MeasurementToolType.Mt2)
            {
                toolRangeSelected = mPoint.ToolSecondaryRangeSelected;
            }

            // When the flag is already set, as can happen from PreSelectToolRangeAsync, no second
            // row is added, but the reference-value step below still runs.
            if (!toolRangeSelected)
            {
                var measurementPointToolRange = new MeasurementPointToolRange
                {
                    ToolRangeId = view.ToolRangeId,
                    MeasurementPointId = mPoint.Id,
                    MeasurementToolType = measurementToolType,
                    ToolResolution = view.ToolResolution,
                    ToolTolerance = Tolerance.Create(view.ToolToleranceMin, view.ToolToleranceMax, view.ToolPrecision,
                        view.ToolResolutionCount),
                    ToolUncertainty = view.ToolUncertainty,
                    TransformationType = view.TransformationType,
                    ToolRangeMax = view.ToolRangeMax,
                    ToolRangeMin = view.ToolRangeMin,
                    ToolPrecisionFormula = view.ToolPrecisionFormula,
                    ToolToleranceMode = view.ToolToleranceMode,
                    ToolToleranceUnit = view.ToolToleranceUnit,
                    ToolToleranceType = view.ToolToleranceType,
                    UseErrorCorrection = view.UseErrorCorrection
                };
                if (view.UseErrorCorrection)
                {
                    measurementPointToolRange.UseErrorCorrection = view.UseErrorCorrection;
                    measurementPointToolRange.TransformationType = view.TransformationType;
                }

                _uow.MeasurementPointToolRangeRepository.Add(measurementPointToolRange);
            }

            // The reference value becomes the test value and the original expected value. The
            // expected value is recomputed from it and the point's existing base value.
            if (setExpectedValueFromTool && view.ToolRangeMode == ToolRangeMode.TestValue)
            {
                if (view.ReferenceValue.HasValue)
                {
                    mPoint.TestValue = view.ReferenceValue;
                    mPoint.ExpectedValue = MeasurementMath.CalculateExpectedValue(mPoint.TestValue, mPoint.BaseValue);
                    mPoint.OriginalExpectedValue = view.ReferenceValue;
                }
            }
        }

        /// <summary>
        /// Replaces each view's tolerance maximum, minimum and precision with the result of its
        /// formula. When a view has no formula, the current value's text is evaluated instead,
        /// using parameters built from the point and the tool.
        /// </summary>
        private async Task CalculateSpecificationToleranceAsync(
            IReadOnlyCollection<ToolRangeAccuracyFieldsView> toolAccuracyViews,
            int toolId,
            MeasurementPoint measurementPoint)
        {
            // Text-typed parameters are passed as strings, with null text turned into an empty
            // string, and all others as nullable doubles. This lets formulas mix tool attribute
            // text with numbers.
            var parameters = (await ComposeSpecificationParametersAsync(toolAccuracyViews,
                    toolId, measurementPoint)).Select(parameter =>
                    parameter.ValueType.IsText()
                        ? OperationInterpreterParameter.Create<string>(parameter.ParameterName, parameter.Text ?? string.Empty)
                        : OperationInterpreterParameter.Create<double?>(parameter.ParameterName, parameter.Value))
                .ToList();
            // The three results are written back into the views that callers go on to read, so
            // this must run before the views are turned into tool-range rows.
            foreach (var toolAccuracyView in toolAccuracyViews)
            {
                toolAccuracyView.ToolToleranceMax =
                    new ParameterInterpreter<decimal?>(
                            toolAccuracyView.ToolToleranceMaxFormula.Coalesce(
                                toolAccuracyView.ToolToleranceMax.ToString()),
                            parameters)
                        .Evaluate();
                toolAccuracyView.ToolToleranceMin =
                    new ParameterInterpreter<decimal?>(
                            toolAccuracyView.ToolToleranceMinFormula.Coalesce(
                                toolAccuracyView.ToolToleranceMin.ToString()),
                            parameters)
                        .Evaluate();
                toolAccuracyView.ToolPrecision =
                    new ParameterInterpreter<decimal?>(
                            toolAccuracyView.ToolPrecisionFormula.Coalesce(
                                toolAccuracyView.ToolPrecision.ToString()),
                            parameters)
                        .Evaluate();
            }
        }

        /// <summary>
        /// The values the views' formulas name: the point's nominal and the tool's attributes of
        /// those names (with the usual fallbacks). The composed parameters are shared by every
        /// view of this point.
        /// </summary>
        private async Task<List<SpecificationCalculationParameterView>> ComposeSpecificationParametersAsync(
            IReadOnlyCollection<ToolRangeAccuracyFieldsView> toolAccuracyViews, int toolId,
            MeasurementPoint measurementPoint)
        {
            // @Nominal is always present, so formulas that use only the point's nominal need no
            // attribute lookup.
            var parameters = new List<SpecificationCalculationParameterView>
            {
                new SpecificationCalculationParameterView { ParameterName = "@Nominal", Value = measurementPoint.Nominal }
            };

            // Names are taken from every @word in the three formulas. A formula such as
            // "@Range*0.01" yields Range. Names that repeat in any letter case are kept once, and
            // @Nominal is excluded.
            var attributeNames = toolAccuracyViews
                .SelectMany(view => new[] { view.ToolToleranceMaxFormula, view.ToolToleranceMinFormula, view.ToolPrecisionFormula })
                .Where(item => item.ContainsVariableOrFormula())
                .SelectMany(item => Regex.Matches(item, @"@(\w+)").Select(match => match.Groups[1].Value))
                .Where(item => parameters.All(parameter => !string.Equals(parameter.ParameterName, $"@{item}", StringComparison.OrdinalIgnoreCase)))
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();

            // The attribute repository is called only when some formula names an attribute beyond
            // @Nominal.
            if (attributeNames.Any())
            {
                parameters.AddRange((await _uow.ToolAttributeRepository.GetToolFallbackAttributeViewsAsync(toolId, attributeNames))
                    .Select(item => new SpecificationCalculationParameterView
                    {
                        ParameterName = $"@{item.Name}",
                        Text = item.Value,
                        Value = item.Value.ToNullableDecimal(),
                        ValueType = item.Value.ToNullableDecimal().HasValue ? CustomFieldType.NumericDecimal : CustomFieldType.Text
                    }));
            }

            // Parameters named like the builder's Precision or Tolerance entries are dropped by
            // exact, case-sensitive comparison. They never reach the interpreter even when an
            // attribute of that name exists.
            return parameters.Where(item =>
                    item.ParameterName != SpecificationCalculationParameterBuilder.Precision &&
                    item.ParameterName != SpecificationCalculationParameterBuilder.Tolerance)
                .ToList();
        }

        /// <summary>
        /// Serializes the uncertainty parameters into one string and overwrites the point's
        /// MuParameters. The point is reached through the measurement and must exist, since it is
        /// dereferenced right away.
        /// </summary>
        public async Task UpdateMuParametersAsync(
            List<UncertaintyCalculationParameterView> parameters, int measurementId)
        {
            string parametersString = UncertaintyUtils.ComposeMuParametersString(parameters);

            var measurementPoint =
                await _uow.MeasurementPointRepository.GetMeasurementPointByMeasurementAsync(measurementId);

            measurementPoint.MuParameters = parametersString;

            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Reads the stored parameter string for the measurement's point and parses it back into
        /// views, reversing UpdateMuParametersAsync.
        /// </summary>
        public async Task<List<UncertaintyCalculationParameterView>> GetMuParametersByMeasurementAsync(
            int measurementId)
        {
            var muParameters =
                await _uow.MeasurementPointRepository.GetMuParametersByMeasurementAsync(measurementId);

            return muParameters.ParseMeasUncertaintyParameters();
        }

        /// <summary>
        /// An empty id array returns before any query. Otherwise each loaded point resets its own
        /// selection and all are saved together.
        /// </summary>
        public async Task ResetSelectedToolRangesByPointsAsync(int[] measurementPointIds)
        {
            if (measurementPointIds.Empty()) return;

            var measurementPoints = await _uow.MeasurementPointRepository.GetMeasurementPointsAsync(measurementPointIds, false, false);
            foreach (var measurementPoint in measurementPoints)
            {
                measurementPoint.ResetSelectedToolRange();
            }

            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Creates points for new views by copying a suitable donor point from each view's
        /// measurement set. Each copy gets its measurements and a display order after the donor's,
        /// all are saved, and the new ids are written back into the views before the creation event
        /// is published.
        /// </summary>
        public async Task CreateMeasurementPointsAsync(List<MeasurementPointView> newMeasurementPoints)
        {
            if (newMeasurementPoints.Empty())
            {
                return;
            }

            // Audit fields come from the current employee and the client's local time, and every
            // new measurement shares them.
            string createdBy = _measurementContext.Employee.AliasFullName;
            int createdById = _measurementContext.Employee.Id;
            var createdOn = _measurementContext.ClientLocalTime;
            var measurementSetIds = newMeasurementPoints.Select(item => item.MeasurementSetId).Distinct().ToArray();

            var mPointDonors = await _uow.MeasurementPointRepository.GetSuitableMeasurementPointDonorsAsync(measurementSetIds);
            var measurementViews = await _uow.MeasurementRepository.GetMeasurementIdentityViewsBySetsAsync(measurementSetIds);

            var measurementPointIds = mPointDonors.Select(item => item.Id).Distinct().ToArray();
            // Decimal places are looked up by donor point ids but matched below by set id. A set
            // without an entry gives null, the default of int?.
            var decimalPlacesViews = await _uow.MeasurementSetRepository.GetDecimalPlacesViewsByPointsAsync(measurementPointIds);

            var createdPoints = new List<MeasurementPoint>();
            var createdViews = new List<MeasurementPointView>();

            foreach (var groupedPointViews in newMeasurementPoints.GroupBy(item => item.MeasurementSetId))
            {
                var measurementIdentityView = measurementViews.FirstOrDefault(item =>
                    item.MeasurementSetId == groupedPointViews.Key);
                var measurementPointDonor =
                    mPointDonors.FirstOrDefault(item => item.MeasurementSetId == groupedPointViews.Key);

                // Sets lacking a donor or an identity view are skipped whole. Their views are not
                // given ids but are still in the published event.
                if (measurementPointDonor == null || measurementIdentityView == null)
                {
                    continue;
                }

                // New points continue after the donor. A donor at DisplayOrder 4 with three new
                // views gives them 5, 6 and 7.
                int order = measurementPointDonor.DisplayOrder + 1;
                foreach (var pointView in groupedPointViews)
                {
                    MeasurementPoint measurementPoint = measurementPointDonor.CreateCopy();
                    int? decimalPlaces = decimalPlacesViews.Where(item => item.MeasurementSetId == measurementPoint.MeasurementSetId)
                                                .Select(item => item.DecimalPlaces).FirstOrDefault();
                    measurementPoint.ApplyChangesFromWeb(pointView, decimalPlaces, true, false);
                    measurementPoint.DisplayOrder = order;
                    // Each copy gets one set of measurements for its channel count. The condition,
                    // batch and service order item come from the set's identity view.
                    measurementPoint.Measurements = Measurement.CreateMeasurements(createdById,
                        createdBy, createdOn, measurementIdentityView.MeasurementConditionId, measurementPoint.Id, measurementIdentityView.MeasurementBatchId,
                        measurementIdentityView.ServiceOrderItemId, measurementPoint.ChannelCount,
                        1);

                    createdPoints.Add(measurementPoint);
                    createdViews.Add(pointView);
                    order++;
                }
            }

            _uow.MeasurementPointRepository.AddRange(createdPoints);
            await _uow.CompleteAsync();

            // The saved points' ids go to their views and tolerance rows, which the event's
            // handlers store next.
            for (var i = 0; i < createdPoints.Count; i++)
            {
                // createdViews and createdPoints are filled together, so index i pairs each saved
                // point with the view it came from.
                createdViews[i].MeasurementPointId = createdPoints[i].Id;
                createdViews[i].MeasurementPointToleranceViews?.ForEach(item => item.MeasurementPointId = createdPoints[i].Id);
            }

            // The event carries the full input list, whose views were updated in place above.
            await _mediator.Publish(new MeasurementPointsCreatedEvent(newMeasurementPoints));
        }

        /// <summary>
        /// Encuentra el subintervalo aplicable para el punto de medicion y con el modo
        /// herramienta por intervalo y completa los campos de raw de
        /// tolerancia, resolucion e incertidumbre, tambien si esta seleccionada la opcion
        /// establece un valor de referencia, una precision.
        ///
        /// <i>El nombre del metodo es el original pero en realidad queda el siguiente comportamiento</i>
        /// 1)Recalcula el subintervalo solo cuando la opcion
        /// Usar valor de referencia esta marcada (independiente del intervalo o punto)
        /// 2)solo actualiza el valor de referencia, tolerancias, uncertidumbre y resolución si la opción
        /// Usar valor de referencia esta marcada en modo intervalo.
        /// Esa opcion se controla en el sp que calcula el Subintervalo aplicable.
        /// </summary>
        /// <param name="measurementPointIds"></param>
        /// <param name="setExpectedValueFromTool"></param>
        public async Task PreSelectToolRangeAsync(int[] measurementPointIds, bool setExpectedValueFromTool = true)
        {
            // Nothing is changed or saved when the points have no accuracy views at all.
            var accuracyFieldsViews =
                await _uow.ToolRangeRepository.GetAccuracyFieldViewsByPointsAsync(measurementPointIds);
            if (!accuracyFieldsViews.Any())
            {
                return;
            }

            var expectedValuePointViews =
                await _uow.MeasurementPointRepository.GetPointsUseExpectedValueAsync(measurementPointIds);

            foreach (var expectedValuePointView in expectedValuePointViews)
            {
                var measurementPoint = expectedValuePointView.MeasurementPoint;

                var expectedValue = MeasurementMath.GetExpectedValue(measurementPoint.Nominal,
                    measurementPoint.OriginalExpectedValue, expectedValuePointView.UseExpectedValue);

                // A single applicable range is chosen for the point's nominal or expected value
                // and its parameter. Only the primary tool type is ever selected here.
                var view = accuracyFieldsViews.GetApplicableToolRange(expectedValue, measurementPoint.ParameterId);
                if (view == null)
                {
                    // When no range applies, rows are removed for each tool type whose flag is set
                    // and that flag is cleared. With both set, everything goes at once.
                    if (measurementPoint.ToolRangeSelected && measurementPoint.ToolSecondaryRangeSelected)
                    {
                        _uow.MeasurementPointToolRangeRepository.RemoveRange(
                            measurementPoint.MeasurementPointToolRanges);
                        measurementPoint.ToolRangeSelected = false;
                        measurementPoint.ToolSecondaryRangeSelected = false;
                        continue;
                    }

                    if (measurementPoint.ToolRangeSelected)
                    {
                        _uow.MeasurementPointToolRangeRepository.RemoveRange(
                            measurementPoint.MeasurementPointToolRanges.Where(mptr =>
                                mptr.MeasurementToolType == MeasurementToolType.Mt1).ToList());
                        measurementPoint.ToolRangeSelected = false;
                    }

                    if (measurementPoint.ToolSecondaryRangeSelected)
                    {
                        _uow.MeasurementPointToolRangeRepository.RemoveRange(
                            measurementPoint.MeasurementPointToolRanges.Where(mptr =>
                                mptr.MeasurementToolType == MeasurementToolType.Mt2).ToList());
                        measurementPoint.ToolSecondaryRangeSelected = false;
                    }

                    continue;
                }

                // The method's flag and the point's own SetExpectedValueFromTool must both be true
                // for the reference value to be taken.
                SetAccuracyFieldsFrom(measurementPoint, view, MeasurementToolType.Mt1,
                    setExpectedValueFromTool && expectedValuePointView.SetExpectedValueFromTool);
                measurementPoint.SetToolRangeSelected(MeasurementToolType.Mt1);
            }

            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Sets the point's tolerance precision. The point is reached through the measurement and
        /// is dereferenced without a null check.
        /// </summary>
        public async Task UpdatePrecisionAsync(int measurementId, decimal? precision)
        {
            var measurementPoint =
                await _uow.MeasurementPointRepository.GetMeasurementPointByMeasurementAsync(measurementId);

            measurementPoint.Tolerance.Precision = precision;

            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Duplica los registros de MeasurementPoint, MeasurementPointTolerance y Measurement
        /// siempre y cuando la opción HytNoHtr no está en 3. Esta opción se maneja en el frontend actualmente.
        /// </summary>
        /// <param name="measurementBatchId"></param>
        public async Task CreateHysteresisPointsByBatchAsync(int measurementBatchId)
        {
            // Duplicates each point of a hysteresis-enabled set together with its measurements and
            // tolerance rows. Each copy is linked to its source and ordered after all source
            // points.
            var sourceMeasurementPoints = await _uow.MeasurementPointRepository
                .GetMeasurementPointsByBatchAsync(measurementBatchId);
            // Nothing is loaded beyond the points, and nothing is saved, when no set in the batch
            // asks for hysteresis.
            if (!sourceMeasurementPoints.Any(item => item.MeasurementSet.RepeatMeasurementAndCalculateHysteresis))
            {
                return;
            }

            // Tolerances and measurements for every point are loaded once up front and filtered
            // per point in the loop.
            var measurementPointIds = sourceMeasurementPoints.Select(item => item.Id).ToArray();
            var specification = new MeasurementPointTolerancesByPointsSpecification(measurementPointIds);
            var sourceMeasurementPointTolerances =
                await _uow.MeasurementPointToleranceRepository.GetMeasurementPointTolerancesAsync(specification);

            var measurementsSpecification =
                new MeasurementInMeasurementPointsSpecification(measurementPointIds);

            var allSourceMeasurements = await _uow.MeasurementRepository
                .GetMeasurementsAsync(measurementsSpecification);

            foreach (var measurementSet in sourceMeasurementPoints.GroupBy(item => item.MeasurementSet))
            {
                // A set that already has any point with HysteresisPoint above 0 is skipped, so
                // running this twice does not duplicate twice.
                if (!measurementSet.Key.RepeatMeasurementAndCalculateHysteresis ||
                    measurementSet.Any(item => item.HysteresisPoint > 0))
                {
                    continue;
                }

                // Source points are renumbered from -1 upward in the first hysteresis order. For
                // three points this gives -1, 0 and 1, and the counter then stands at 2 for the
                // copies.
                var measurementPoints = measurementSet.OrderByHysteresisFirst(measurementSet.Key.MeasurementPointOrder).ToList();
                int displayOrder = -1;
                foreach (var measurementPoint in measurementPoints)
                {
                    measurementPoint.DisplayOrder = displayOrder++;
                }

                // Copies are created in the second hysteresis order and continue the numbering.
                // With three points they get 2, 3 and 4.
                foreach (var measurementPoint in measurementPoints.OrderByHysteresisSecond(measurementSet.Key.MeasurementPointOrder)) 
                {
                    var sourceMeasurements =
                        allSourceMeasurements.Where(item =>
                            item.MeasurementPointId == measurementPoint.Id)
                            .Select(item => item.CloneProperties(true)).ToList();

                    // The copy keeps a link to its source and gets a hysteresis marker derived
                    // from the source's new display order and the set's point order.
                    var duplicatedMeasurementPoint = measurementPoint.CloneProperties(true);
                    duplicatedMeasurementPoint.LinkedMeasurementPoint = measurementPoint;
                    duplicatedMeasurementPoint.DisplayOrder = displayOrder++;
                    duplicatedMeasurementPoint.HysteresisPoint = MeasurementUtil.CreateHysteresisPoint(
                        measurementSet.Key.RepeatMeasurementAndCalculateHysteresis,
                        true, measurementPoint.DisplayOrder,
                        measurementSet.Key.MeasurementPointOrder);
                   
                    if (sourceMeasurements.IsAny())
                    {
                        foreach (var sourceMeasurement in sourceMeasurements)
                        {
                            // Zeroing the foreign key and setting the navigation makes the cloned
                            // measurements belong to the copy instead of the source. They are
                            // attached through the copy's collection, not through a repository.
                            sourceMeasurement.MeasurementPointId = 0;
                            sourceMeasurement.MeasurementPoint = duplicatedMeasurementPoint;
                            sourceMeasurement.MeasurementBatch = measurementPoint.MeasurementSet.MeasurementBatch;
                        }

                        duplicatedMeasurementPoint.Measurements = sourceMeasurements;
                    }

                    // Tolerance rows are cloned the same way but registered through their own
                    // repository, pointing at the copy through the navigation.
                    var sourceTolerances =
                        sourceMeasurementPointTolerances.Where(item =>
                                item.MeasurementPointId == measurementPoint.Id)
                            .Select(item => item.CloneProperties(true)).ToList();
                    if (sourceTolerances.IsAny())
                    {
                        foreach (var sourceTolerance in sourceTolerances)
                        {
                            sourceTolerance.MeasurementPointId = 0;
                            sourceTolerance.MeasurementPoint = duplicatedMeasurementPoint;
                        }

                        _uow.MeasurementPointToleranceRepository.AddRange(sourceTolerances);
                    }

                    _uow.MeasurementPointRepository.Add(duplicatedMeasurementPoint);
                }
            }

            // One save writes all copies, their measurements, their tolerances and the renumbered
            // source points together.
            await _uow.CompleteAsync();
        }
    }
}
