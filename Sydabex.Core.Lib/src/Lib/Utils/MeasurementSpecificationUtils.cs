/*
 * Fills measurement point views with specification data. ApplySpecifications matches existing
 * points to the specifications of their parameter. CopySpecifications builds new points for each
 * set from protocol specifications, set configurations and asset attributes. Both call
 * ApplySpecification, which overwrites a point's specification fields and rebuilds its tolerance
 * rows. Each caller then sets SpecificationApplied by its own rule. AttributeValue reads a numeric
 * asset attribute by name, ignoring case, for CopySpecifications.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Measurements.MeasurementForm;
using Sydabex.Core.Lib.Models.Measurements.Init;
using Sydabex.Core.Lib.Models.Uncertainty;

namespace Sydabex.Core.Lib.Utils
{
    public static class MeasurementSpecificationUtils
    {
        /// <summary>
        /// Copies onto each point the specification of its parameter that has the point's
        /// specification name (ignoring case); a point without a matching name takes the
        /// specification of its parameter at its own position in display order. Points without a
        /// specification are left as they are, with SpecificationApplied false.
        /// </summary>
        public static void ApplySpecifications(List<MeasurementPointView> measurementPointViews, List<ApplySpecificationView> specificationViews)
        {
            // Grouping by set and parameter makes the position fallback count within one set's
            // parameter, so points of two sets with the same parameter each start again at the
            // first specification.
            foreach (var pointsOfSet in measurementPointViews.GroupBy(item => new { item.MeasurementSetId, item.ParameterId }))
            {
                // Specifications are filtered only by parameter. They are sorted by display order
                // so that a position indexes them in the same order the points are walked.
                var specifications = specificationViews
                    .Where(item => item.ParameterId == pointsOfSet.Key.ParameterId)
                    .OrderBy(item => item.DisplayOrder)
                    .ToList();

                // The position counts every point walked, including those matched by name. For
                // example, a third point whose name matches nothing takes the third specification
                // even when the first two points matched by name.
                var position = 0;
                foreach (var pointView in pointsOfSet.OrderBy(item => item.DisplayOrder))
                {
                    // The name match searches all of the parameter's specifications, so two points
                    // with the same name get the same one. A null name on both sides counts as
                    // equal.
                    var specification = specifications.FirstOrDefault(item => string.Equals(item.SpecificationName, pointView.SpecificationName, StringComparison.OrdinalIgnoreCase))
                        ?? (position < specifications.Count ? specifications[position] : null);
                    position++;

                    // This is set before the skip, so a point without a specification is
                    // explicitly marked false and any earlier value is replaced.
                    pointView.SpecificationApplied = specification != null;
                    if (specification == null) continue;

                    ApplySpecification(pointView, specification);
                }
            }
        }

        /// <summary>
        /// One new point per protocol specification of each set's tool type (and default
        /// parameter, when the set has one), with the readings and channel logic of the set's
        /// configuration for the batch type and the asset's "Channels" attribute as channel count.
        /// A specification is applied only when its nominal lies within the asset's "set:Min" and
        /// "set:Max" attributes, where those are given.
        /// </summary>
        public static List<(MeasurementSetConfiguration, MeasurementPointView)> CopySpecifications(List<MeasurementSetView> measurementSets, List<ApplySpecificationView> protocols,
            List<AttributeView> attributes, List<MeasurementSetConfiguration> configurations, MeasurementBatchType batchType)
        {
            var result = new List<(MeasurementSetConfiguration, MeasurementPointView)>();
            // Read once for all sets. A missing attribute gives every new point one channel, and a
            // fractional value is truncated by the int cast.
            var channelCount = AttributeValue(attributes, "Channels");

            foreach (var measurementSet in measurementSets)
            {
                // A set without a configuration of the same measurement name yields no points at
                // all.
                var configuration = configurations.FirstOrDefault(item => string.Equals(item.MeasurementName, measurementSet.MeasurementName, StringComparison.OrdinalIgnoreCase));
                if (configuration == null) continue;

                // The limits come from per-set attribute names, and either may be absent.
                var minimum = AttributeValue(attributes, MeasurementUtil.ComposeMeasurementAttributeName(measurementSet, "{0}:Min"));
                var maximum = AttributeValue(attributes, MeasurementUtil.ComposeMeasurementAttributeName(measurementSet, "{0}:Max"));

                // Tool type must match. A set's default parameter further narrows the
                // specifications, and without one all parameters of the tool type are taken.
                foreach (var specification in protocols
                    .Where(item => item.ToolTypeId == measurementSet.ToolTypeId)
                    .Where(item => measurementSet.DefaultParameterId == null || item.ParameterId == measurementSet.DefaultParameterId)
                    .OrderBy(item => item.DisplayOrder))
                {
                    var pointView = new MeasurementPointView
                    {
                        MeasurementSetId = measurementSet.MeasurementSetId,
                        MeasurementName = measurementSet.MeasurementName,
                        UseExpectedValue = measurementSet.UseExpectedValue,
                        ParameterId = specification.ParameterId,
                        DisplayOrder = specification.DisplayOrder,
                        Readings = configuration.GetReadings(batchType),
                        ChannelsType = configuration.GetChannelLogic(batchType),
                        ChannelCount = channelCount.HasValue ? (int)channelCount.Value : 1
                    };

                    ApplySpecification(pointView, specification);
                    // Nominal falls back to RangeMax, then RangeMin. For example, with Nominal
                    // null, RangeMax 10 and a set maximum of 5, 10 <= 5 fails and the point is not
                    // applied. If all three are null, any given limit fails the lifted comparison,
                    // but with no limits the point is applied.
                    var nominal = specification.Nominal ?? specification.RangeMax ?? specification.RangeMin;
                    // A point that fails the limits is still returned, with its specification
                    // fields already filled.
                    pointView.SpecificationApplied = (!minimum.HasValue || nominal >= minimum) && (!maximum.HasValue || nominal <= maximum);

                    result.Add((configuration, pointView));
                }
            }

            return result;
        }

        private static decimal? AttributeValue(List<AttributeView> attributes, string name)
        {
            // A null attribute list or no attribute of that name gives null. Otherwise the first
            // attribute with the name, ignoring case, has its value text converted.
            return attributes?.FirstOrDefault(item => string.Equals(item.Name, name, StringComparison.OrdinalIgnoreCase))?.Value.TryParseNullableDecimal();
        }

        /// <summary>
        /// Every field is assigned, nulls included, so earlier values on the point are replaced,
        /// not merged.
        /// </summary>
        private static void ApplySpecification(MeasurementPointView pointView, ApplySpecificationView specification)
        {
            pointView.SpecificationName = specification.SpecificationName;
            pointView.SpecificationMode = specification.SpecificationMode;
            pointView.DefinedAsPercentOfRange = specification.AsPercentOfRange;
            pointView.ParameterName = specification.ParameterName;
            pointView.UnitOfMeasure = specification.UnitOfMeasure;
            pointView.DisplayFormat = specification.DisplayFormat;
            pointView.ConversionMultiplier = specification.ConversionMultiplier;
            pointView.Nominal = specification.Nominal;
            pointView.NominalString = specification.NominalString;
            pointView.RangeMin = specification.RangeMin;
            pointView.RangeMinString = specification.RangeMinString;
            pointView.RangeMinFormula = specification.RangeMinFormula;
            pointView.RangeMax = specification.RangeMax;
            pointView.RangeMaxString = specification.RangeMaxString;
            pointView.RangeMaxFormula = specification.RangeMaxFormula;
            pointView.ToleranceType = specification.ToleranceType;
            pointView.ToleranceMode = specification.ToleranceMode;
            pointView.ToleranceUnit = specification.ToleranceUnit;
            pointView.ToleranceMinimum = specification.ToleranceMinimum;
            pointView.ToleranceMinimumFormula = specification.ToleranceMinimumFormula;
            pointView.ToleranceMaximum = specification.ToleranceMaximum;
            pointView.ToleranceMaximumFormula = specification.ToleranceMaximumFormula;
            pointView.PrecisionType = specification.PrecisionType;
            pointView.Precision = specification.Precision;
            pointView.PrecisionFormula = specification.PrecisionFormula;
            pointView.Resolution = specification.Resolution;
            pointView.ResolutionCount = specification.ResolutionCount;
            pointView.IsMultiTolerance = specification.IsMultiTolerance;
            // A null tolerance list becomes an empty one. Each row takes the point's
            // MeasurementPointId as it stands when this runs.
            pointView.MeasurementPointToleranceViews = (specification.ApplySpecificationToleranceViews ?? new List<ApplySpecificationToleranceView>())
                .Select(item => new MeasurementPointToleranceView
                {
                    MeasurementPointId = pointView.MeasurementPointId,
                    AccuracyClass = item.AccuracyClass,
                    EvaluationOrder = item.EvaluationOrder,
                    ToleranceMinimum = item.ToleranceMinimum,
                    ToleranceMaximum = item.ToleranceMaximum,
                    ToleranceMinimumRaw = item.ToleranceMinimumRaw,
                    ToleranceMaximumRaw = item.ToleranceMaximumRaw,
                    ToleranceMinimumFormula = item.ToleranceMinimumFormula,
                    ToleranceMaximumFormula = item.ToleranceMaximumFormula,
                    Precision = item.Precision,
                    PrecisionFormula = item.PrecisionFormula,
                    ResolutionCount = item.ResolutionCount
                })
                .ToList();
        }
    }
}
