/*
 * Set form of MeasurementToolByMainMeasurementToolSpecification. It matches tools whose
 * MainMeasurementToolId is one of the ids in the array, and an empty array matches nothing.
 */
using Sydabex.Core.Lib.Specifications;
using System;
using System.Linq;
using System.Linq.Expressions;
using MeasurementCommon.Domain.Models.Measurements;

namespace MeasurementCommon.Storage.Specifications.MeasurementTools
{
    public class MeasurementToolByMainMeasurementToolsSpecification : Specification<MeasurementTool>
    {
        public MeasurementToolByMainMeasurementToolsSpecification(int[] measurementToolIds)
        {
            _measurementToolIds = measurementToolIds;
        }

        public override Expression<Func<MeasurementTool, bool>> ToExpression()
        {
            // The null check comes first so that GetValueOrDefault never turns a missing main tool
            // into 0. With ids {0, 4}, a tool with no main tool is still excluded.
            return measurementTool => measurementTool.MainMeasurementToolId != null &&
                _measurementToolIds.Contains(measurementTool.MainMeasurementToolId.GetValueOrDefault());
        }

        private readonly int[] _measurementToolIds;
    }
}
