/*
 * Matches measurement points whose primary measurement tool refers to a given tool. It filters on
 * ToolId through the MeasurementTool navigation, not on the measurement tool id.
 */
using System;
using System.Linq.Expressions;
using MeasurementCommon.Domain.Models.Measurements;
using Sydabex.Core.Lib.Specifications;

namespace MeasurementCommon.Storage.Specifications.Measurements
{
    public class MeasurementPointsByToolSpecification : Specification<MeasurementPoint>
    {
        private readonly int _toolId;

        public MeasurementPointsByToolSpecification(int toolId)
        {
            _toolId = toolId;
        }

        public override Expression<Func<MeasurementPoint, bool>> ToExpression()
        {
            // The null check drops points without a primary measurement tool, including points
            // whose navigation is null when the expression runs in memory.
            return measurementPoint => measurementPoint.MeasurementTool != null && measurementPoint.MeasurementTool.ToolId == _toolId;
        }
    }
}
