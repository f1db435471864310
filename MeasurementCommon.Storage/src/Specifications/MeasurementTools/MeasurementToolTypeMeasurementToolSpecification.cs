/*
 * Matches measurement tools that have one MeasurementToolType value, given at construction.
 */
using System;
using System.Linq.Expressions;
using MeasurementCommon.Domain.Models.Measurements;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Specifications;

namespace MeasurementCommon.Storage.Specifications.MeasurementTools
{
    public class MeasurementToolTypeMeasurementToolSpecification : Specification<MeasurementTool>
    {
        private readonly MeasurementToolType _measurementToolType;

        public MeasurementToolTypeMeasurementToolSpecification(MeasurementToolType measurementToolType)
        {
            _measurementToolType = measurementToolType;
        }

        public override Expression<Func<MeasurementTool, bool>> ToExpression()
        {
            // Both sides are cast to int, so a tool matches when the numbers agree. If the entity
            // property and the core library enum are different types, renumbering either one
            // changes the result without any compile error.
            return measurementTool => (int)measurementTool.MeasurementToolType == (int)_measurementToolType;
        }
    }
}
