/*
 * Matches measurement points whose primary tool link, MeasurementToolId, equals the given
 * measurement tool id. MeasurementPointsBySecondaryMeasurementToolSpecification does the same for
 * the additional tool.
 */
using System;
using System.Linq.Expressions;
using MeasurementCommon.Domain.Models.Measurements;
using Sydabex.Core.Lib.Specifications;

namespace MeasurementCommon.Storage.Specifications.Measurements
{
    public class MeasurementPointsByPrimaryMeasurementToolSpecification : Specification<MeasurementPoint>
    {
        private readonly int _measurementToolId;

        public MeasurementPointsByPrimaryMeasurementToolSpecification(int measurementToolId)
        {
            _measurementToolId = measurementToolId;
        }

        public override Expression<Func<MeasurementPoint, bool>> ToExpression()
        {
            // A point with no primary tool fails the null check and never matches, so points that
            // use the tool only as their additional tool are left out.
            return measurementPoint => measurementPoint.MeasurementToolId != null && measurementPoint.MeasurementToolId == _measurementToolId;
        }
    }
}
