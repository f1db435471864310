/*
 * Loads attribute values for a set of asset or tool ids, with one row per place each value is
 * found, through the unit of work's query method. Every row carries the requested id as Id and a
 * Priority number telling where the value came from. The id list is spliced into the SQL text once
 * per source.
 */
using Dapper;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Models.Attributes;
using Sydabex.Mobile.Reporting.Storage.Persistance.Uow;
using Sydabex.Mobile.Reporting.Storage.Repositories.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;


namespace Sydabex.Mobile.Reporting.Storage.Repositories
{
    internal sealed class AttributeRepository : IAttributeRepository
    {
        /// <summary>
        /// The unit of work runs every query; the class holds no other state.
        /// </summary>
        private readonly IReportingUnitOfWork _uow;

        public AttributeRepository(IReportingUnitOfWork uow)
        {
            _uow = uow;
        }

        /// <summary>
        /// Priority 1 rows come from the asset's own attributes and priority 2 rows from its
        /// product's attributes. UNION ALL keeps both, so an attribute set on the asset and on its
        /// product yields two rows with the same Id and AttributeId.
        /// </summary>
        public async Task<List<AttributeFallbackView>> GetAttributeFallbackViewsByAssetIdsAsync(
            int[] assetIds)
        {
            return await _uow.QueryAsync<AttributeFallbackView>(
            $@"SELECT
1 as [Priority],
assetAttribute.AssetId as Id,
attribute.[Name] as [AttributeName],
assetAttribute.[Value] as AttributeValue,
attribute.Id as AttributeId,
attribute.IsService

FROM AssetAttribute as assetAttribute
INNER JOIN Attribute as attribute on attribute.Id = assetAttribute.AttributeId

WHERE assetAttribute.AssetId IN({assetIds.AsSqlArray()})

UNION ALL

SELECT

2 as [Priority],
asset.Id as Id,
attribute.[Name] as [AttributeName],
productAttribute.[Value] as AttributeValue,
attribute.Id as AttributeId,
attribute.IsService

FROM Asset as asset
INNER JOIN ProductAttribute as productAttribute on asset.ProductId = productAttribute.ProductId
INNER JOIN Attribute as attribute on attribute.Id = productAttribute.AttributeId

WHERE asset.Id IN({assetIds.AsSqlArray()})");
        }

        /// <summary>
        /// Same pattern one level deeper: priority 1 is the tool's own value, 2 comes through its
        /// asset, and 3 through that asset's product. An attribute set on all three returns three
        /// rows numbered 1, 2 and 3.
        /// </summary>
        public async Task<List<AttributeFallbackView>> GetAttributeFallbackViewsByToolIdsAsync(
            int[] toolIds)
        {
            return await _uow.QueryAsync<AttributeFallbackView>(
            $@"SELECT
1 as [Priority],
toolAttribute.ToolId as Id,
attribute.[Name] as [AttributeName],
toolAttribute.[Value] as AttributeValue,
attribute.Id as AttributeId,
attribute.IsService

FROM ToolAttribute as toolAttribute
INNER JOIN Attribute as attribute on attribute.Id = toolAttribute.AttributeId

WHERE toolAttribute.ToolId IN({toolIds.AsSqlArray()})

UNION ALL

SELECT
2 as [Priority],
tool.Id as Id,
attribute.[Name] as [AttributeName],
assetAttribute.[Value] as AttributeValue,
attribute.Id as AttributeId,
attribute.IsService

FROM Tool as tool
INNER JOIN AssetAttribute as assetAttribute on tool.AssetId = assetAttribute.AssetId
INNER JOIN Attribute as attribute on attribute.Id = assetAttribute.AttributeId

WHERE tool.Id IN({toolIds.AsSqlArray()})

UNION ALL

SELECT

3 as [Priority],
tool.Id as Id,
attribute.[Name] as [AttributeName],
productAttribute.[Value] as AttributeValue,
attribute.Id as AttributeId,
attribute.IsService

FROM Tool as tool
INNER JOIN Asset as asset on tool.AssetId = asset.Id
INNER JOIN ProductAttribute as productAttribute on asset.ProductId = productAttribute.ProductId
INNER JOIN Attribute as attribute on attribute.Id = productAttribute.AttributeId

WHERE tool.Id IN({toolIds.AsSqlArray()})");
        }
    }
}
