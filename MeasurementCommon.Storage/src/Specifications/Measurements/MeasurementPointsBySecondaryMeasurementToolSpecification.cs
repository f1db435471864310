/*
 * Matches measurement points whose additional tool link, MeasurementAdditionalToolId, equals the
 * given measurement tool id. A point that uses the tool only as its primary tool does not match.
 */
using System;
using System.Linq.Expressions;
using MeasurementCommon.Domain.Models.Measurements;
using Sydabex.Core.Lib.Specifications;

namespace MeasurementCommon.Storage.Specifications.Measurements
{
    public class MeasurementPointsBySecondaryMeasurementToolSpecification : Specification<MeasurementPoint>
    {
        private readonly int _measurementToolId;

        public MeasurementPointsBySecondaryMeasurementToolSpecification(int measurementToolId)
        {
            _measurementToolId = measurementToolId;
        }

        public override Expression<Func<MeasurementPoint, bool>> ToExpression()
        {
            // Points with no additional tool are dropped by the null check before the ids are
            // compared.
            return measurementPoint => measurementPoint.MeasurementAdditionalToolId != null && measurementPoint.MeasurementAdditionalToolId == _measurementToolId;
        }
    }
}
