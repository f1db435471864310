/*
 * Selects measurement points whose primary tool identity is among the tool ids given at
 * construction.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using MeasurementCommon.Domain.Models.Measurements;
using Sydabex.Core.Lib.Specifications;

namespace MeasurementCommon.Storage.Specifications.Measurements
{
    /// <summary>
    /// Specification class for retrieving MeasurementPoint entities that uses specified primary Measurement Tools.
    /// </summary>
    public class MeasurementPointsByPrimaryToolsSpecification : Specification<MeasurementPoint>
    {
        private readonly int[] _toolIds;

        public MeasurementPointsByPrimaryToolsSpecification(int[] toolIds)
        {
            _toolIds = toolIds;
        }

        public override Expression<Func<MeasurementPoint, bool>> ToExpression()
        {
            // A point matches only when its MeasurementTool reference is non-null and
            // MeasurementToolId.Value is in the array. With ids {8}, a point using tool 8 matches,
            // while a point without a tool does not.
            return measurementPoint => measurementPoint.MeasurementTool != null
                                       && _toolIds.Contains(measurementPoint.MeasurementToolId.Value);
        }
    }
}
