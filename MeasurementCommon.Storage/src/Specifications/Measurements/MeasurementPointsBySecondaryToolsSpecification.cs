/*
 * Selects measurement points whose additional tool identity is among the secondary tool ids given
 * at construction.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using MeasurementCommon.Domain.Models.Measurements;
using Sydabex.Core.Lib.Specifications;

namespace MeasurementCommon.Storage.Specifications.Measurements
{
    /// <summary>
    /// Specification class for retrieving MeasurementPoint entities that uses specified secondary Measurement Tools.
    /// </summary>
    public class MeasurementPointsBySecondaryToolsSpecification : Specification<MeasurementPoint>
    {
        private readonly int[] _secondaryMeasurementToolIds;

        public MeasurementPointsBySecondaryToolsSpecification(int[] secondaryMeasurementToolIds)
        {
            _secondaryMeasurementToolIds = secondaryMeasurementToolIds;
        }

        public override Expression<Func<MeasurementPoint, bool>> ToExpression()
        {
            // The != null check runs first, so .Value is read only on a set id and points with no
            // additional tool never match. With ids {3, 6}, a point whose additional tool is 6
            // matches.
            return measurement => measurement.MeasurementAdditionalToolId != null
                                  && _secondaryMeasurementToolIds.Contains(measurement.MeasurementAdditionalToolId.Value);
        }
    }
}
