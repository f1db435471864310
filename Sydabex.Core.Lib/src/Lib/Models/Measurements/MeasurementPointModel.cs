/*
 * Builds the measurement form's model of one point from a flat row view and the batch's tool form
 * views. It also reports which accuracy class a passed point reached. Create copies the point's
 * scalar columns one to one, then calls SelectTools twice over one materialised list: once with
 * the primary tool id and once with the additional tool id. Create does not fill readings,
 * tolerances, tool ranges or the condition, so the caller must set them before
 * GetHighestAccuracyClassFromMeasurements reads Measurements and MeasurementPointTolerances.
 */
using System.Collections.Generic;
using System.Linq;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Shared.Models.Measurements;

namespace Sydabex.Core.Lib.Models.Measurements
{
    /// <summary>
    /// One measurement point of a set with its readings, tolerances, tool ranges, condition and
    /// the tools selected for it, as the measurement form loads it.
    /// </summary>
    public class MeasurementPointModel
    {
        public int Id { get; set; }
        public int MeasurementSetId { get; set; }
        public int DisplayOrder { get; set; }
        public decimal? Nominal { get; set; }
        public string NominalErrors { get; set; }
        public int? DecimalPlaces { get; set; }
        public decimal? ExpectedValue { get; set; }
        public string ExpectedValueRaw { get; set; }
        public int? ExpectedValueDecimalPlaces { get; set; }
        public decimal? BaseValue { get; set; }
        public decimal? TestValue { get; set; }
        public decimal? ToleranceMinimum { get; set; }
        public decimal? ToleranceMaximum { get; set; }
        public int? ToleranceDecimalPlaces { get; set; }
        public string ToleranceErrors { get; set; }
        public decimal? Resolution { get; set; }
        public decimal ResolutionCount { get; set; }
        public decimal? Precision { get; set; }
        public PrecisionType PrecisionType { get; set; }
        public string SpecificationName { get; set; }
        public string UnitOfMeasure { get; set; }
        public ToleranceType ToleranceType { get; set; }
        public ToleranceUnit ToleranceUnit { get; set; }
        public ToleranceMode ToleranceMode { get; set; }
        public int Readings { get; set; }
        public bool IsForeign { get; set; }
        public int ChannelCount { get; set; }
        public MultipleChannelLogic ChannelsType { get; set; }
        public int ParameterId { get; set; }
        public bool IsMultiTolerance { get; set; }
        public MeasurementPointType MeasurementPointType { get; set; }
        public bool ToolRangeSelected { get; set; }
        public bool ToolSecondaryRangeSelected { get; set; }
        public bool IsToolRangesAvailable { get; set; }
        public bool IsSecondaryToolRangesAvailable { get; set; }
        /// <summary>
        /// This is nullable, so a point can carry no not-taken result at all.
        /// </summary>
        public MeasurementNotTakenResult? NotTakenResult { get; set; }
        public string NotTakenReason { get; set; }

        /// <summary>
        /// The list starts empty rather than null. On a point whose readings were never loaded,
        /// GetHighestAccuracyClassFromMeasurements therefore returns null instead of throwing.
        /// </summary>
        public List<MeasurementModel> Measurements { get; set; } = new List<MeasurementModel>();
        /// <summary>
        /// Create leaves this empty. Each entry's EvaluationOrder decides which accuracy class
        /// counts as highest.
        /// </summary>
        public List<MeasurementPointToleranceModel> MeasurementPointTolerances { get; set; } = new List<MeasurementPointToleranceModel>();
        public List<MeasurementPointToolRangeModel> MeasurementPointToolRanges { get; set; } = new List<MeasurementPointToolRangeModel>();
        /// <summary>
        /// Create does not set this, so it stays null until assigned.
        /// </summary>
        public MeasurementConditionModel MeasurementCondition { get; set; }
        /// <summary>
        /// Create fills this with one tool per view whose MeasurementToolId equals the point's
        /// primary tool id. It is empty when the point has no such id.
        /// </summary>
        public List<MeasurementToolModel> MeasurementTools { get; set; } = new List<MeasurementToolModel>();
        public List<MeasurementToolModel> MeasurementAdditionalTools { get; set; } = new List<MeasurementToolModel>();

        /// <summary>
        /// Copies the point's columns from the view and takes its primary and additional tool
        /// from the tool form views of the batch (matched on the point's tool ids).
        /// </summary>
        public static MeasurementPointModel Create(MeasurementPointRelatedView view, IEnumerable<MeasurementToolFormView> measurementToolFormViews)
        {
            // The views are materialised once, so both SelectTools calls scan the same snapshot. A
            // null source becomes an empty list, which gives two empty tool lists instead of an
            // exception.
            var toolFormViews = measurementToolFormViews?.ToList() ?? new List<MeasurementToolFormView>();

            // A null view throws on the first member read. Lists not assigned in this initializer
            // keep their empty initial values.
            return new MeasurementPointModel
            {
                Id = view.Id,
                MeasurementSetId = view.MeasurementSetId,
                DisplayOrder = view.DisplayOrder,
                Nominal = view.Nominal,
                NominalErrors = view.NominalErrors,
                DecimalPlaces = view.DecimalPlaces,
                ExpectedValue = view.ExpectedValue,
                ExpectedValueRaw = view.ExpectedValueRaw,
                ExpectedValueDecimalPlaces = view.ExpectedValueDecimalPlaces,
                BaseValue = view.BaseValue,
                TestValue = view.TestValue,
                ToleranceMinimum = view.ToleranceMinimum,
                ToleranceMaximum = view.ToleranceMaximum,
                ToleranceDecimalPlaces = view.ToleranceDecimalPlaces,
                ToleranceErrors = view.ToleranceErrors,
                Resolution = view.Resolution,
                ResolutionCount = view.ResolutionCount,
                Precision = view.Precision,
                PrecisionType = view.PrecisionType,
                SpecificationName = view.SpecificationName,
                UnitOfMeasure = view.UnitOfMeasure,
                ToleranceType = view.ToleranceType,
                ToleranceUnit = view.ToleranceUnit,
                ToleranceMode = view.ToleranceMode,
                Readings = view.Readings,
                IsForeign = view.IsForeign,
                ChannelCount = view.ChannelCount,
                ChannelsType = view.ChannelsType,
                ParameterId = view.ParameterId,
                IsMultiTolerance = view.IsMultiTolerance,
                MeasurementPointType = view.MeasurementPointType,
                ToolRangeSelected = view.ToolRangeSelected,
                ToolSecondaryRangeSelected = view.ToolSecondaryRangeSelected,
                IsToolRangesAvailable = view.IsToolRangesAvailable,
                IsSecondaryToolRangesAvailable = view.IsSecondaryToolRangesAvailable,
                NotTakenResult = view.NotTakenResult,
                NotTakenReason = view.NotTakenReason,
                MeasurementTools = SelectTools(toolFormViews, view.MeasurementToolId, view),
                MeasurementAdditionalTools = SelectTools(toolFormViews, view.MeasurementAdditionalToolId, view)
            };
        }

        /// <summary>
        /// For a passed point, the accuracy class of its readings that comes last in evaluation
        /// order (the widest tolerance any reading needed); null for any other result.
        /// </summary>
        public string GetHighestAccuracyClassFromMeasurements(MeasurementBatchResult pointResult)
        {
            // Any result other than Pass returns null without looking at the readings.
            if (pointResult != MeasurementBatchResult.Pass)
            {
                return null;
            }

            // Collects every reading's class, duplicates and nulls included; only membership
            // matters in the lookup below.
            var accuracyClasses = Measurements.Select(item => item.AccuracyClass).ToList();

            // Sorts the tolerances by EvaluationOrder and keeps the last one whose class some
            // reading used. For example, orders 1 A, 2 B and 3 C with readings in A and B yield B.
            // With no match the result is null. OrderBy is stable, so when two entries share an
            // EvaluationOrder the later entry in the list wins.
            return MeasurementPointTolerances
                .OrderBy(item => item.EvaluationOrder)
                .LastOrDefault(item => accuracyClasses.Contains(item.AccuracyClass))?.AccuracyClass;
        }

        /// <summary>
        /// Builds a new MeasurementToolModel for each matching view, stamping each with the point's
        /// CompletedOn as ItemCompletionDate.
        /// </summary>
        private static List<MeasurementToolModel> SelectTools(List<MeasurementToolFormView> toolFormViews, int? measurementToolId, MeasurementPointRelatedView view)
        {
            // A null tool id matches nothing and yields an empty list. Several views with the same
            // id all come through. When the primary and additional ids are equal, the same tool
            // appears in both lists.
            return toolFormViews
                .Where(item => measurementToolId.HasValue && item.MeasurementToolId == measurementToolId.Value)
                .Select(item => new MeasurementToolModel
                {
                    Id = item.MeasurementToolId,
                    ToolId = item.ToolId,
                    NextServiceDate = item.NextServiceDate,
                    ToolTypeName = item.ToolTypeName,
                    ItemCompletionDate = view.CompletedOn
                })
                .ToList();
        }
    }
}
