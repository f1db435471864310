/*
 * Gathers attribute values for a tool range, falling back to the attributes of the range's tool,
 * and converts the combined rows into attribute views. The inherited EF source supplies the range
 * attributes. The unit of work supplies the tool-range and tool-attribute sources, which are
 * composed into the same LINQ query before it runs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MeasurementCommon.Domain.Models.Tools;
using MeasurementCommon.Storage.Persistence.Uow;
using MeasurementCommon.Storage.Repositories.Tools.Interfaces;
using Measurement.Storage.Persistence.Context;
using Measurement.Storage.Repositories.Base;
using Sydabex.Core.Lib.Models.Attributes;
using Sydabex.Core.Lib.Models.Uncertainty;
using Microsoft.EntityFrameworkCore;

namespace Measurement.Storage.Repositories.Tools;

public class ToolRangeAttributeRepository
    : BaseMeasurementRepository<ToolRangeAttribute>, IToolRangeAttributeRepository
{
    /// <summary>
    /// Gives access to the ToolRange and ToolAttribute sources used for the fallback half of the
    /// query.
    /// </summary>
    private readonly IMeasurementUnitOfWork _uow;
    
    public ToolRangeAttributeRepository(IMeasurementUnitOfWork uow, MeasurementDbContext context)
        : base(context)
    {
        _uow = uow;
    }

    /// <summary>
    /// Range attributes are tagged Priority 1 and tool attributes Priority 2, and both carry the
    /// tool id in Id. Because the priorities differ, Union never merges a range value with a tool
    /// value for the same attribute, so both reach ToUncertaintyAttributeViews. Only names listed
    /// in attributes are read.
    /// </summary>
    public async Task<List<AttributeView>> GetToolRangeFallbackAttributeViewsAsync(int toolRangeId,
        List<string> attributes)
    {
        var fallbackToolRange = await Source
            .Where(item => item.ToolRangeId == toolRangeId)
            .Where(item => attributes.Contains(item.Attribute.Name))
            .Select(item => new AttributeFallbackView
            {
                Priority = 1,
                AttributeName = item.Attribute.Name,
                AttributeValue = item.Value,
                Id = item.ToolRange.ToolId,
                AttributeId = item.AttributeId
            })
            .Union(_uow.ToolRangeRepository
                .Source
                .Where(item => item.Id == toolRangeId)
                .GroupJoin(_uow.ToolAttributeRepository
                        .Source
                        .Where(item => attributes.Contains(item.Attribute.Name)),
                    toolRange => toolRange.ToolId,
                    toolAttribute => toolAttribute.ToolId,
                    (toolRange, toolAttributeJoin) => new
                    {
                        toolRange,
                        toolAttributeJoin
                    }).SelectMany(item => item.toolAttributeJoin, (h, toolAttribute) =>
                        new AttributeFallbackView
                        {
                            Priority = 2,
                            AttributeName = toolAttribute.Attribute.Name,
                            AttributeValue = toolAttribute.Value,
                            Id = toolAttribute.ToolId,
                            AttributeId = toolAttribute.AttributeId
                        }))
            .ToListAsync();

        return fallbackToolRange.ToUncertaintyAttributeViews();
    }
}
