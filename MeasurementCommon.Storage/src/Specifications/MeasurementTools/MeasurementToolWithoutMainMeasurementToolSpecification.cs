/*
 * Matches measurement tools with no main tool, meaning their MainMeasurementToolId is null. A tool
 * matched here is never matched by either by-main-tool specification.
 */
using System;
using System.Linq.Expressions;
using MeasurementCommon.Domain.Models.Measurements;
using Sydabex.Core.Lib.Specifications;

namespace MeasurementCommon.Storage.Specifications.MeasurementTools
{
    public class MeasurementToolWithoutMainMeasurementToolSpecification : Specification<MeasurementTool>
    {
        public override Expression<Func<MeasurementTool, bool>> ToExpression()
        {
            return measurementTool => measurementTool.MainMeasurementToolId == null;
        }
    }
}
