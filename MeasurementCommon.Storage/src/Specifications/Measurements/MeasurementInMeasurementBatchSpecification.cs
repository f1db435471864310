/*
 * Filters measurements to a single batch by comparing each measurement's batch identity with a
 * value fixed at construction.
 */
using System;
using System.Linq.Expressions;
using MeasurementCommon.Domain.Models.Measurements;
using Sydabex.Core.Lib.Specifications;

namespace MeasurementCommon.Storage.Specifications.Measurements
{
    /// <summary>
    /// Specification class for matching Measurement entities of current MeasurementBatch
    /// </summary>
    public class MeasurementInMeasurementBatchSpecification : Specification<Measurement>
    {
        private readonly int _measurementBatchId;
        
        public MeasurementInMeasurementBatchSpecification(int measurementBatchId)
        {
            _measurementBatchId = measurementBatchId;
        }

        public override Expression<Func<Measurement, bool>> ToExpression()
        {
            // This is plain equality on the stored id: a specification built with 12 matches
            // measurements whose MeasurementBatchId is 12 and no others.
            return measurement => measurement.MeasurementBatchId == _measurementBatchId;
        }
    }
}
