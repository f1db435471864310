/*
 * Filter expression that selects measurement tools whose own id is in the given array; an empty
 * array matches no tool.
 */
using Sydabex.Core.Lib.Specifications;
using Sydabex.Entities.Measurements;
using System;
using System.Linq.Expressions;

namespace Sydabex.Data.Specifications.MeasurementTools;

public class MeasurementToolByIdsSpecification : Specification<MeasurementTool>
{
    private readonly int[] _ids;
    public MeasurementToolByIdsSpecification(int[] ids)
    {
        _ids = ids;
    }

    public override Expression<Func<MeasurementTool, bool>> ToExpression()
    {
        return measurementTool => _ids.Contains(measurementTool.Id);
    }
}
