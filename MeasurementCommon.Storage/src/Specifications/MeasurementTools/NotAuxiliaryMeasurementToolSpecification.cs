/*
 * Matches measurement tools whose IsAuxiliary flag is false. It is the exact complement of
 * AuxiliaryMeasurementToolSpecification, so every tool falls under one of the two.
 */
using System;
using System.Linq.Expressions;
using MeasurementCommon.Domain.Models.Measurements;
using Sydabex.Core.Lib.Specifications;

namespace MeasurementCommon.Storage.Specifications.MeasurementTools
{
    public class NotAuxiliaryMeasurementToolSpecification : Specification<MeasurementTool>
    {
        public override Expression<Func<MeasurementTool, bool>> ToExpression()
        {
            return measurementTool => !measurementTool.IsAuxiliary;
        }
    }
}
