/*
 * Matches the single measurement tool whose Id equals the given id, for fetching one tool. If no
 * tool has that id, the filter yields nothing.
 */
using System;
using System.Linq.Expressions;
using MeasurementCommon.Domain.Models.Measurements;
using Sydabex.Core.Lib.Specifications;

namespace MeasurementCommon.Storage.Specifications.MeasurementTools
{
    public class MeasurementToolSpecification : Specification<MeasurementTool>
    {
        private readonly int _measurementToolId;

        public MeasurementToolSpecification(int measurementToolId)
        {
            _measurementToolId = measurementToolId;
        }

        public override Expression<Func<MeasurementTool, bool>> ToExpression()
        {
            // Only Id is compared; flags such as IsAuxiliary are not checked.
            return measurementTool => measurementTool.Id == _measurementToolId;
        }
    }
}
