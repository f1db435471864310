/*
 * Filter expression that selects measurement tools whose tool id is in the given array; the null
 * check comes first, so tools with no tool id are excluded and .Value is never read on null.
 */
using Sydabex.Core.Lib.Specifications;
using Sydabex.Entities.Measurements;
using System;
using System.Linq.Expressions;

namespace Sydabex.Data.Specifications.MeasurementTools;

public class MeasurementToolByToolsSpecification : Specification<MeasurementTool>
{
    private readonly int[] _toolIds;
    public MeasurementToolByToolsSpecification(int[] toolIds)
    {
        _toolIds = toolIds;
    }

    public override Expression<Func<MeasurementTool, bool>> ToExpression()
    {
        return measurementTool => measurementTool.ToolId != null && _toolIds.Contains(measurementTool.ToolId.Value);
    }
}
