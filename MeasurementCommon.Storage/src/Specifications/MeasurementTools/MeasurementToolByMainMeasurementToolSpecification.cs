/*
 * Matches measurement tools whose MainMeasurementToolId equals the id given at construction, which
 * selects the tools hung under one main tool.
 */
using System;
using System.Linq.Expressions;
using MeasurementCommon.Domain.Models.Measurements;
using Sydabex.Core.Lib.Specifications;

namespace MeasurementCommon.Storage.Specifications.MeasurementTools
{
    public class MeasurementToolByMainMeasurementToolSpecification : Specification<MeasurementTool>
    {
        private readonly int _measurementToolId;

        public MeasurementToolByMainMeasurementToolSpecification(int measurementToolId)
        {
            _measurementToolId = measurementToolId;
        }

        public override Expression<Func<MeasurementTool, bool>> ToExpression()
        {
            // MainMeasurementToolId is nullable, so lifted equality applies: a tool with no main
            // tool never matches, whatever id was passed.
            return measurementTool => measurementTool.MainMeasurementToolId == _measurementToolId;
        }
    }
}
