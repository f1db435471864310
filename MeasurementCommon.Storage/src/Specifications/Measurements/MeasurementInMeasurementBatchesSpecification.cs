/*
 * Filters measurements to any of several batches by testing whether each measurement's batch
 * identity appears in an array given at construction.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using MeasurementCommon.Domain.Models.Measurements;
using Sydabex.Core.Lib.Specifications;

namespace MeasurementCommon.Storage.Specifications.Measurements
{
    /// <summary>
    /// Specification class for matching Measurement entities of given MeasurementBatches
    /// </summary>
    public class MeasurementInMeasurementBatchesSpecification : Specification<Measurement>
    {
        private readonly int[] _measurementBatchIds;
        
        public MeasurementInMeasurementBatchesSpecification(int[] measurementBatchIds)
        {
            _measurementBatchIds = measurementBatchIds;
        }

        public override Expression<Func<Measurement, bool>> ToExpression()
        {
            // With ids {3, 7}, a measurement in batch 7 matches and one in batch 5 does not. An
            // empty array matches nothing.
            return measurement => _measurementBatchIds.Contains(measurement.MeasurementBatchId);
        }
    }
}
