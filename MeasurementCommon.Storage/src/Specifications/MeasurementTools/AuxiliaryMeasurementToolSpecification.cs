/*
 * Matches measurement tools whose IsAuxiliary flag is true.
 * NotAuxiliaryMeasurementToolSpecification matches exactly the remaining tools, so the two never
 * overlap.
 */
using System;
using System.Linq.Expressions;
using MeasurementCommon.Domain.Models.Measurements;
using Sydabex.Core.Lib.Specifications;

namespace MeasurementCommon.Storage.Specifications.MeasurementTools
{
    public class AuxiliaryMeasurementToolSpecification : Specification<MeasurementTool>
    {
        public override Expression<Func<MeasurementTool, bool>> ToExpression()
        {
            return measurementTool => measurementTool.IsAuxiliary;
        }
    }
}
