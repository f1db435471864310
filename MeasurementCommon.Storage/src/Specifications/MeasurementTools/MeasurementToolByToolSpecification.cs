/*
 * Matches measurement tools linked to one tool through ToolId. ToolId is nullable, so tools
 * without a tool link never match.
 */
using MeasurementCommon.Domain.Models.Measurements;
using Sydabex.Core.Lib.Specifications;
using System;
using System.Linq.Expressions;

namespace MeasurementCommon.Storage.Specifications.MeasurementTools
{
    public class MeasurementToolByToolSpecification : Specification<MeasurementTool>
    {
        public MeasurementToolByToolSpecification(int toolId)
        {
            _toolId = toolId;
        }

        public override Expression<Func<MeasurementTool, bool>> ToExpression()
        {
            return measurementTool => measurementTool.ToolId == _toolId;
        }

        /// <summary>
        /// Captured by the expression and read each time the expression is evaluated.
        /// </summary>
        private readonly int _toolId;
    }
}
