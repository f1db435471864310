using System;
using System.Linq.Expressions;
using MeasurementCommon.Domain.Models.Measurements;
using Sydabex.Core.Lib.Specifications;

namespace MeasurementCommon.Storage.Specifications.Measurements
{
    /// <summary>
    /// Specification class for matching Measurement entities by/with following criteria:
    ///     - measurement set of the measurement point has the given tool type
    /// </summary>
    public class ToolTypeMeasurementSpecification : Specification<Measurement>
    {
        /// <summary>
        /// Tool type id that the measurement set of the measurement point must carry.
        /// </summary>
        private readonly int _toolTypeId;

        public ToolTypeMeasurementSpecification(int toolTypeId)
        {
            _toolTypeId = toolTypeId;
        }

        public override Expression<Func<Measurement, bool>> ToExpression()
        {
            // Both null checks are needed because the tool type sits two navigations away;
            // measurements without a point or set never match.
            return measurement =>
                measurement.MeasurementPoint != null
                && measurement.MeasurementPoint.MeasurementSet != null
                && measurement.MeasurementPoint.MeasurementSet.ToolTypeId == _toolTypeId;
        }
    }
}
