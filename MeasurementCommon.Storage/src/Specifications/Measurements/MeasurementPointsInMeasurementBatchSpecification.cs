/*
 * Matches measurement points that belong to one measurement batch, reached through each point's
 * MeasurementSet.
 */
using System;
using System.Linq.Expressions;
using MeasurementCommon.Domain.Models.Measurements;
using Sydabex.Core.Lib.Specifications;

namespace MeasurementCommon.Storage.Specifications.Measurements
{
    public class MeasurementPointsInMeasurementBatchSpecification : Specification<MeasurementPoint>
    {
        private readonly int _measurementBatchId;

        public MeasurementPointsInMeasurementBatchSpecification(int measurementBatchId)
        {
            _measurementBatchId = measurementBatchId;
        }

        public override Expression<Func<MeasurementPoint, bool>> ToExpression()
        {
            // No null check guards MeasurementSet. If the expression is compiled and run in
            // memory, each point must have its MeasurementSet set.
            return measurementPoint => measurementPoint.MeasurementSet.MeasurementBatchId == _measurementBatchId;
        }
    }
}
