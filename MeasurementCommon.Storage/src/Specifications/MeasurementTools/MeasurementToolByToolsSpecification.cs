/*
 * Matches measurement tools whose ToolId is in the given array. It is the multi-id form of
 * MeasurementToolByToolSpecification.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using MeasurementCommon.Domain.Models.Measurements;
using Sydabex.Core.Lib.Specifications;

namespace MeasurementCommon.Storage.Specifications.MeasurementTools
{
    public class MeasurementToolByToolsSpecification : Specification<MeasurementTool>
    {
        public MeasurementToolByToolsSpecification(int[] toolIds)
        {
            _toolIds = toolIds;
        }

        public override Expression<Func<MeasurementTool, bool>> ToExpression()
        {
            // Checking for null before GetValueOrDefault keeps tools without a ToolId out, even
            // when the array contains 0.
            return measurementTool => measurementTool.ToolId != null &&
                                      _toolIds.Contains(measurementTool.ToolId.GetValueOrDefault());
        }

        private readonly int[] _toolIds;
    }
}
