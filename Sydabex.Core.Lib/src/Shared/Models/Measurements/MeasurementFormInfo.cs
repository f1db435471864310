/*
 * Carries the ids, values and settings that one measurement's calculations read. These include its
 * point, set, batch, order item, asset, parameter and budget ids, its expected-value inputs,
 * precision, hysteresis limits and reading entry settings, plus lists and rules added later. It is
 * a data holder with no logic.
 */
using System.Collections.Generic;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Core.Shared.Measurements.MeasurementForm.BaseCalculation.Model;
using Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.Models;

namespace Sydabex.Core.Shared.Models.Measurements
{
    /// <summary>
    /// What the calculations of one measurement need from its point, set, batch and order item;
    /// the tolerances, fields, tool ranges and conversion rules are filled in after the query.
    /// </summary>
    public class MeasurementFormInfo
    {
        public int MeasurementId { get; set; }
        public int MeasurementPointId { get; set; }
        public int MeasurementSetId { get; set; }
        public int MeasurementBatchId { get; set; }
        public int ServiceOrderItemId { get; set; }
        public int AssetId { get; set; }
        public int ParameterId { get; set; }
        /// <summary>
        /// Nullable ids (budget, linked point, reference tool) may be absent, and code that follows
        /// them must check first.
        /// </summary>
        public int? UncertaintyBudgetId { get; set; }
        public int? LinkedMeasurementPointId { get; set; }
        public int? ReferenceStandardToolId { get; set; }
        public string MeasurementName { get; set; }
        public string MeasurementPointName { get; set; }
        public int Readings { get; set; }
        public decimal? Nominal { get; set; }
        public decimal? ExpectedValue { get; set; }
        public bool UseExpectedValue { get; set; }
        /// <summary>
        /// Stored as a double while Nominal and ExpectedValue are decimals. TarConversionModel
        /// derives its own value from the same three inputs through
        /// MeasurementMath.GetExpectedValue.
        /// </summary>
        public double? CalculatedExpectedValue { get; set; }
        public int? DecimalPlaces { get; set; }
        public DecimalPlacesLogic DecimalPlacesLogic { get; set; }
        public decimal? Precision { get; set; }
        public decimal? MaxHysteresis { get; set; }
        public decimal? MinHysteresis { get; set; }
        /// <summary>
        /// These three settings are what ReadingEntryLogicFactory.Create takes to read stored
        /// readings. TarConversionModel passes a default substitution sequence instead.
        /// </summary>
        public ReadingEntryLogic ReadingEntryLogic { get; set; }
        public ReadingEntryMath ReadingEntryMath { get; set; }
        public DoubleSubstitutionSequence DoubleSubstitutionSequence { get; set; }
        public bool TrackEnvironmentConditionsSeparately { get; set; }

        /// <summary>
        /// The reference members here have no initializer, so they stay null until filled in.
        /// MeasurementExpressionInterpreter treats a null conversion rule as no rule and passes the
        /// value through.
        /// </summary>
        public int[] ToolRangeIds { get; set; }
        public List<MeasurementPointToleranceModel> MeasurementFormTolerances { get; set; }
        public List<MeasurementFieldView> MeasurementFormFields { get; set; }
        public MeasurementConversionRule ReadingConversionRule { get; set; }
        public MeasurementConversionRule MeanValueConversionRule { get; set; }
        public MeasurementConversionRule StandardDeviationConversionRule { get; set; }
        public MeasurementConversionRule CoefficientOfVariationConversionRule { get; set; }
        public MeasurementConversionRule TolConversionRule { get; set; }
        public MeasurementConversionRule TurConversionRule { get; set; }
        public MeasurementConversionRule TarConversionRule { get; set; }
    }
}
