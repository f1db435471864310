/*
 * Builds the measurement objects for a batch from a stored set configuration. Field configurations
 * are split by visibility: those marked KeyValueOnly become per-point fields attached to each
 * measurement point, and all others become set-level fields. Every field is created by the private
 * CreateMeasurementField copier, so both kinds carry the same copied properties.
 * CreateMeasurementSet then receives the fields and points the caller built and wraps them in a
 * new MeasurementSet. It copies the configuration's display, rounding and conversion settings, and
 * resolves the acceptance criteria for the given batch type.
 */
using System.Collections.Generic;
using System.Linq;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Models.Measurements.Init;
using MeasurementCommon.Domain.Models.Measurements;
using Sydabex.Core.Lib.Enums;

namespace MeasurementCommon.Service.Extensions
{
    /// <summary>
    /// Stateless extension methods; each call builds new objects from the configuration and keeps
    /// nothing between calls.
    /// </summary>
    public static class MeasurementSetConfigurationExtension
    {
        #region Public Methods
        
        /// <summary>
        /// Returns the set-level fields, meaning every configuration not marked KeyValueOnly, as
        /// new MeasurementField instances sorted by DisplayOrder.
        /// </summary>
        public static List<MeasurementField> CreateMeasurementFields(this MeasurementSetConfiguration view)
        {
            // Sorting happens after creation, on the copied DisplayOrder, which equals the
            // configuration's value. OrderBy is stable, so configurations with equal DisplayOrder
            // keep their original list order.
            return view.MeasurementFields
                .Where(item => item.Visibility != ServiceMeasurementFieldVisibility.KeyValueOnly)
                .Select(fieldConfiguration => fieldConfiguration.CreateMeasurementField())
                .OrderBy(item => item.DisplayOrder)
                .ToList();
        }
        
        /// <summary>
        /// Produces one copy of every KeyValueOnly field for each point, grouped point by point.
        /// For example, 2 points and 3 such configurations give 6 fields: the 3 fields for the
        /// first point in DisplayOrder, then the 3 for the second.
        /// </summary>
        public static List<MeasurementField> CreateAtEachPointMeasurementFields(this MeasurementSetConfiguration view, List<MeasurementPoint> measurementPoints)
        {
            var fields = new List<MeasurementField>();
            
            // Materialised once with ToList so the filter and sort are not repeated for every
            // point in the outer loop.
            var measurementFieldConfigurations = view.MeasurementFields
                .Where(item => item.Visibility == ServiceMeasurementFieldVisibility.KeyValueOnly)
                .OrderBy(item => item.DisplayOrder)
                .ToList();
            
            // With no KeyValueOnly configurations the method returns before touching
            // measurementPoints, so even a null point list yields an empty result here.
            if (!measurementFieldConfigurations.Any())
            {
                return fields;
            }
            
            // Points are visited in the order the caller's list holds them, and that order carries
            // into the result.
            foreach (var measurementPoint in measurementPoints)
            {
                // The Select is enumerated anew on each pass of the outer loop, so every point
                // gets its own fresh MeasurementField instances. If the created fields were built
                // once outside the loop, all points would share the same objects, and each pass
                // would overwrite MeasurementPoint on them.
                foreach (var measurementField in measurementFieldConfigurations.Select(measurementFieldConfiguration => measurementFieldConfiguration.CreateMeasurementField()))
                {
                    // Links the field to its point before it is added; the MeasurementPoint
                    // reference is the only thing that differs between copies for different
                    // points.
                    measurementField.MeasurementPoint = measurementPoint;
                    fields.Add(measurementField);
                }
            }

            return fields;
        }

        /// <summary>
        /// Single-point form of the overload above, used when only one point needs its KeyValueOnly
        /// fields, for example when a point is added on its own. The result equals one point's
        /// slice of the list-based overload.
        /// </summary>
        public static List<MeasurementField> CreateAtEachPointMeasurementFields(this MeasurementSetConfiguration view, MeasurementPoint measurementPoint)
        {
            var fields = new List<MeasurementField>();

            // Same filter and ordering as the list overload, so fields created here line up with
            // those created in bulk.
            var measurementFieldConfigurations = view.MeasurementFields
                .Where(item => item.Visibility == ServiceMeasurementFieldVisibility.KeyValueOnly)
                .OrderBy(item => item.DisplayOrder)
                .ToList();
            
            // Returns an empty list, not null, when the configuration has no KeyValueOnly fields.
            if (!measurementFieldConfigurations.Any())
            {
                return fields;
            }

            // Each configuration yields a new field; the point reference is then assigned as
            // given, including null.
            foreach (var measurementField in measurementFieldConfigurations.Select(measurementFieldConfiguration => measurementFieldConfiguration.CreateMeasurementField()))
            {
                measurementField.MeasurementPoint = measurementPoint;
                fields.Add(measurementField);
            }
        
            return fields;
        }
        
        #endregion

        #region Private Methods

        /// <summary>
        /// Shared copier behind both the set-level and the per-point factories; it maps one
        /// configuration entry onto a new field.
        /// </summary>
        private static MeasurementField CreateMeasurementField(this MeasurementFieldConfiguration measurementFieldConfiguration)
        {
            // Value and OriginalValue both come from GetValue, called once for each property, so a
            // new field starts with its current value equal to its original value.
            return new MeasurementField
            {
                Width = measurementFieldConfiguration.Width,
                LineBreakAfter = measurementFieldConfiguration.LineBreakAfter,
                DefaultValue = measurementFieldConfiguration.DefaultValue,
                ValidValues = measurementFieldConfiguration.ValidValues,
                Visibility = measurementFieldConfiguration.Visibility,
                Name = measurementFieldConfiguration.Name,
                IsRequired = measurementFieldConfiguration.IsRequired,
                Static = measurementFieldConfiguration.Static,
                Calculated = measurementFieldConfiguration.Calculated,
                Type = measurementFieldConfiguration.Type,
                DisplayOrder = measurementFieldConfiguration.DisplayOrder,
                Value = measurementFieldConfiguration.GetValue(),
                FieldId = measurementFieldConfiguration.FieldId,
                LinkedAttribute = measurementFieldConfiguration.LinkedAttribute,
                OriginalValue = measurementFieldConfiguration.GetValue()
            };
        }
        /// <summary>
        /// Assembles a set for one batch. Criteria that can differ between batch types are resolved
        /// through the Get* helpers with batchType, while all other settings are copied straight
        /// from the configuration. displayOrder positions the set within its batch.
        /// </summary>
        public static MeasurementSet CreateMeasurementSet(this MeasurementSetConfiguration measurementConfiguration, MeasurementBatch measurementBatch, ICollection<MeasurementPoint> measurementPoints, ICollection<MeasurementField> measurementFields, MeasurementBatchType batchType, int displayOrder)
        {
            // The fields and points collections are assigned by reference, so the set holds the
            // caller's collection objects, not copies of them. CustomFieldResult always starts at
            // None, whatever the configuration contains.
            var measurementSet = new MeasurementSet()
            {
                MeasurementBatch = measurementBatch,
                DisplayOrder = displayOrder, 
                FileContainerId = measurementConfiguration.FileContainerId,
                
                // Use batch type to determine which set of acceptance criteria and conversion logic to use 
                AcceptableMin = measurementConfiguration.GetAcceptableMin(batchType),
                AcceptableMax = measurementConfiguration.GetAcceptableMax(batchType),
                AcceptableError = measurementConfiguration.GetAcceptableError(batchType),
                AcceptableTur = measurementConfiguration.GetAcceptableTur(batchType),
                AcceptableTar = measurementConfiguration.GetAcceptableTar(batchType),
                AcceptableCv = measurementConfiguration.GetAcceptableCv(batchType),
                SignificantOot = measurementConfiguration.GetSignificantOot(batchType),
                AdjustmentThreshold = measurementConfiguration.GetAdjustmentThreshold(batchType),
                AcclimationTime = measurementConfiguration.GetAcclimationTime(batchType), 
                Metadata = measurementConfiguration.GetMetadata(batchType),
                
                ExcelFormName = measurementConfiguration.ExcelFormName,
                DecimalPlaces = measurementConfiguration.DecimalPlaces,
                DecimalPlacesValue = measurementConfiguration.DecimalPlacesValue,
                SignificantFigures = measurementConfiguration.SignificantFigures,
                DecimalPlacesLogic = measurementConfiguration.DecimalPlacesLogic,
                EnvironmentMask = measurementConfiguration.EnvironmentMask,
                EnvironmentMaskFluctuation = measurementConfiguration.EnvironmentMaskFluctuation,
                TrackEnvironmentConditionsSeparately = measurementConfiguration.TrackEnvironmentConditionsSeparately, 
                MeasurementName = measurementConfiguration.MeasurementName,
                IsAccredited = measurementConfiguration.IsAccredited,
                TechniqueId = measurementConfiguration.TechniqueId,
                ToolTypeId = measurementConfiguration.ToolTypeId,
                Color = measurementConfiguration.Color,
                UseExpectedValue = measurementConfiguration.UseExpectedValue,
                UseBaseValue = measurementConfiguration.UseBaseValue,
                SetExpectedValueFromTool = measurementConfiguration.SetExpectedValueFromTool,
                CustomFieldsDescription = measurementConfiguration.CustomFieldsDescription,
                AllowCustomFieldPassFail = measurementConfiguration.AllowCustomFieldPassFail,
                ReadingEntryLogic = measurementConfiguration.ReadingEntryLogic,
                ReadingEntryMath = measurementConfiguration.ReadingEntryMath,
                DoubleSubstitutionSequence = measurementConfiguration.DoubleSubstitutionSequence,
                ReadingRuleExpression = measurementConfiguration.ReadingRuleExpression,
                ReadingRoundingType = measurementConfiguration.ReadingRoundingType,
                ReadingRoundingMethod = measurementConfiguration.ReadingRoundingMethod,
                ReadingRoundingParameter = measurementConfiguration.ReadingRoundingParameter,
                ReadingRoundingShift = measurementConfiguration.ReadingRoundingShift,
                AllowManualPassFail = measurementConfiguration.AllowManualPassFail,
                IsPrimaryToolEnabled = measurementConfiguration.IsPrimaryToolEnabled,
                IsSecondaryToolEnabled = measurementConfiguration.IsSecondaryToolEnabled,
                IsReagentEnabled = measurementConfiguration.IsReagentEnabled,
                IsManualEntryProhibited = measurementConfiguration.IsManualEntryProhibited,
                DisplayAmbiguousPassFail = measurementConfiguration.DisplayAmbiguousPassFail,
                DisplayMeasurementError = measurementConfiguration.DisplayMeasurementError,
                DisplaySelectedSpecification = measurementConfiguration.DisplaySelectedSpecification,
                DisplayMean = measurementConfiguration.DisplayMean,
                DisplayMin = measurementConfiguration.DisplayMin,
                DisplayMax = measurementConfiguration.DisplayMax,
                MeanInSpec = measurementConfiguration.MeanInSpec,
                CvInSpec = measurementConfiguration.CvInSpec,
                SdInSpec = measurementConfiguration.SdInSpec,
                DisplayCv = measurementConfiguration.DisplayCv,
                DisplaySd = measurementConfiguration.DisplaySd,
                DisplayTar = measurementConfiguration.DisplayTar,
                DisplayTur = measurementConfiguration.DisplayTur,
                DisplayMu = measurementConfiguration.DisplayMu,
                DisplayCmc = measurementConfiguration.DisplayCmc,
                DisplayTol = measurementConfiguration.DisplayTol,
                DisplayRange = measurementConfiguration.DisplayRange,
                DisplayDelta = measurementConfiguration.DisplayDelta,
                RangeInSpec = measurementConfiguration.RangeInSpec,
                DeltaInSpec = measurementConfiguration.DeltaInSpec,
                DefaultParameterId = measurementConfiguration.DefaultParameterId,
                RequireAdjustment = measurementConfiguration.RequireAdjustment,
                GuardBandLogic = measurementConfiguration.GuardBandLogic,
                NominalConversionLogic = measurementConfiguration.NominalConversionLogic,
                NominalRuleExpression = measurementConfiguration.NominalRuleExpression,
                NominalRoundingType = measurementConfiguration.NominalRoundingType,
                NominalRoundingMethod = measurementConfiguration.NominalRoundingMethod,
                NominalRoundingParameter = measurementConfiguration.NominalRoundingParameter,
                NominalRoundingShift = measurementConfiguration.NominalRoundingShift,
                SpecificationConversionLogic = measurementConfiguration.SpecificationConversionLogic,
                SpecificationRuleExpression = measurementConfiguration.SpecificationRuleExpression,
                SpecificationRoundingType = measurementConfiguration.SpecificationRoundingType,
                SpecificationRoundingMethod = measurementConfiguration.SpecificationRoundingMethod,
                SpecificationRoundingParameter = measurementConfiguration.SpecificationRoundingParameter,
                SpecificationRoundingShift = measurementConfiguration.SpecificationRoundingShift,
                MeanValueConversionLogic = measurementConfiguration.MeanValueConversionLogic,
                MeanValueRuleExpression = measurementConfiguration.MeanValueRuleExpression,
                MeanValueRoundingType = measurementConfiguration.MeanValueRoundingType,
                MeanValueRoundingMethod = measurementConfiguration.MeanValueRoundingMethod,
                MeanValueRoundingParameter = measurementConfiguration.MeanValueRoundingParameter,
                MeanValueRoundingShift = measurementConfiguration.MeanValueRoundingShift,
                SdValueConversionLogic = measurementConfiguration.SdValueConversionLogic,
                SdValueRuleExpression = measurementConfiguration.SdValueRuleExpression,
                SdValueRoundingType = measurementConfiguration.SdValueRoundingType,
                SdValueRoundingMethod = measurementConfiguration.SdValueRoundingMethod,
                SdValueRoundingParameter = measurementConfiguration.SdValueRoundingParameter,
                SdValueRoundingShift = measurementConfiguration.SdValueRoundingShift,
                CvValueConversionLogic = measurementConfiguration.CvValueConversionLogic,
                CvValueRuleExpression = measurementConfiguration.CvValueRuleExpression,
                CvValueRoundingType = measurementConfiguration.CvValueRoundingType,
                CvValueRoundingMethod = measurementConfiguration.CvValueRoundingMethod,
                CvValueRoundingParameter = measurementConfiguration.CvValueRoundingParameter,
                CvValueRoundingShift = measurementConfiguration.CvValueRoundingShift,
                TolConversionLogic = measurementConfiguration.TolConversionLogic,
                TolRuleExpression = measurementConfiguration.TolRuleExpression,
                TolRoundingType = measurementConfiguration.TolRoundingType,
                TolRoundingMethod = measurementConfiguration.TolRoundingMethod,
                TolRoundingParameter = measurementConfiguration.TolRoundingParameter,
                TolRoundingShift = measurementConfiguration.TolRoundingShift,
                TarConversionLogic = measurementConfiguration.TarConversionLogic,
                TarRuleExpression = measurementConfiguration.TarRuleExpression,
                TarRoundingType = measurementConfiguration.TarRoundingType,
                TarRoundingMethod = measurementConfiguration.TarRoundingMethod,
                TarRoundingParameter = measurementConfiguration.TarRoundingParameter,
                TarRoundingShift = measurementConfiguration.TarRoundingShift,
                TurConversionLogic = measurementConfiguration.TurConversionLogic,
                TurRuleExpression = measurementConfiguration.TurRuleExpression,
                TurRoundingType = measurementConfiguration.TurRoundingType,
                TurRoundingMethod = measurementConfiguration.TurRoundingMethod,
                TurRoundingParameter = measurementConfiguration.TurRoundingParameter,
                TurRoundingShift = measurementConfiguration.TurRoundingShift, 
                
                CustomFieldResult = CustomFieldResult.None,
                
                MeasurementFields = measurementFields,
                MeasurementPoints = measurementPoints,
                
                MeasuredValueTitle = measurementConfiguration.MeasuredValueTitle,
                ChannelTitle = measurementConfiguration.ChannelTitle,
                SubtitlesToReadings = measurementConfiguration.SubtitlesToReadings,
                RepeatMeasurementAndCalculateHysteresis = measurementConfiguration.RepeatMeasurementAndCalculateHysteresis,
                MeasurementPointOrder = measurementConfiguration.MeasurementPointOrder, 
            };
            
            // Returned without being added to measurementBatch's own collections; only the set's
            // MeasurementBatch reference is assigned.
            return measurementSet;
        }
        #endregion
    }
}
