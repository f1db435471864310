using System;
using System.Collections.Generic;
using System.Linq;
using Sydabex.Core.Lib.Measurements.MeasurementForm;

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
            foreach (var pointsOfSet in measurementPointViews.GroupBy(item => new { item.MeasurementSetId, item.ParameterId }))
            {
                var specifications = specificationViews
                    .Where(item => item.ParameterId == pointsOfSet.Key.ParameterId)
                    .OrderBy(item => item.DisplayOrder)
                    .ToList();

                var position = 0;
                foreach (var pointView in pointsOfSet.OrderBy(item => item.DisplayOrder))
                {
                    var specification = specifications.FirstOrDefault(item => string.Equals(item.SpecificationName, pointView.SpecificationName, StringComparison.OrdinalIgnoreCase))
                        ?? (position < specifications.Count ? specifications[position] : null);
                    position++;

                    pointView.SpecificationApplied = specification != null;
                    if (specification == null) continue;

                    ApplySpecification(pointView, specification);
                }
            }
        }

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
