/*
 * Filters measurements to a single measurement point by comparing each measurement's point
 * identity with the integer passed to the constructor.
 */
using System;
using System.Linq.Expressions;
using MeasurementCommon.Domain.Models.Measurements;
using Sydabex.Core.Lib.Specifications;

namespace MeasurementCommon.Storage.Specifications.Measurements
{
    /// <summary>
    /// Specification class for matching Measurement entities of current MeasurementPoint
    /// </summary>
    public class MeasurementInMeasurementPointSpecification : Specification<Measurement>
    {
        private readonly int _measurementPoint;

        public MeasurementInMeasurementPointSpecification(int measurementPoint)
        {
            _measurementPoint = measurementPoint;
        }
        
        public override Expression<Func<Measurement, bool>> ToExpression()
        {
            // Compares the MeasurementPointId value directly without navigating MeasurementPoint,
            // so a measurement can match even where that reference is not set.
            return measurement => measurement.MeasurementPointId == _measurementPoint;
        }
    }
}
