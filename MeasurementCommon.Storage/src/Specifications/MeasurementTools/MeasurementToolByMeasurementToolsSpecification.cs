/*
 * Matches measurement tools whose own Id is in the given array, so one query can fetch several
 * tools by id. An empty array matches nothing.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using MeasurementCommon.Domain.Models.Measurements;
using Sydabex.Core.Lib.Specifications;

namespace MeasurementCommon.Storage.Specifications.MeasurementTools
{
    public class MeasurementToolByMeasurementToolsSpecification : Specification<MeasurementTool>
    {
        private readonly int[] _measurementToolIds;

        public MeasurementToolByMeasurementToolsSpecification(int[] measurementToolIds)
        {
            _measurementToolIds = measurementToolIds;
        }

        public override Expression<Func<MeasurementTool, bool>> ToExpression()
        {
            // The constructor stores the caller's array without copying it. Changing its contents
            // before the expression is used therefore changes which tools match.
            return measurementTool => measurementTool.Id != null && _measurementToolIds.Contains(measurementTool.Id);
        }
    }
}
