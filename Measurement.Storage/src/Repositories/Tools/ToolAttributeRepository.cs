/*
 * Looks up requested attribute values for one tool or for a set of tools from three levels: values
 * stored on the tool itself, on the tool's asset, and on that asset's product. Each method builds
 * three deferred queries through the unit of work's repository sources. Rows are tagged with
 * priority 1, 2 or 3 by level and always carry the tool id. The queries are merged with Union and
 * run together by one ToListAsync call, and the merged rows go to a conversion extension that
 * builds the returned views.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MeasurementCommon.Domain.Models.Tools;
using MeasurementCommon.Storage.Repositories.Tools.Interfaces;
using Measurement.Storage.Persistence.Context;
using Measurement.Storage.Repositories.Base;
using MeasurementCommon.Storage.Persistence.Uow;
using Sydabex.Core.Lib.Models.Attributes;
using Sydabex.Core.Lib.Models.Attributes.ToolAttributes;
using Sydabex.Core.Lib.Models.Uncertainty;
using Microsoft.EntityFrameworkCore;

namespace Measurement.Storage.Repositories.Tools
{
    public class ToolAttributeRepository : BaseMeasurementRepository<ToolAttribute>, IToolAttributeRepository
    {
        /// <summary>
        /// Supplies the tool, asset, product and tool-attribute sources for every query below; the
        /// lookups read through its repositories rather than through the context handed to the base
        /// class.
        /// </summary>
        private readonly IMeasurementUnitOfWork _uow;
        public ToolAttributeRepository(MeasurementDbContext context, IMeasurementUnitOfWork uow) : base(context)
        {
            _uow = uow;
        }

        /// <summary>
        /// For toolId 5 and attributes ["Range"], where the tool stores Range=10, its asset
        /// Range=12 and its product Range=15, the merged list holds three rows with Id 5 and
        /// priorities 1, 2 and 3. An empty attributes list makes every Contains filter false, so
        /// nothing is returned. The asset and product parts are inner joins, so a level with no
        /// matching attribute adds no row instead of a null one.
        /// </summary>
        public async Task<List<AttributeView>> GetToolFallbackAttributeViewsAsync(int toolId,
            List<string> attributes)
        {
            //Attributes of Exact Tool
            var toolAttributes = _uow.ToolAttributeRepository.Source
                .Where(item => item.ToolId == toolId && attributes.Contains(item.Attribute.Name))
                .Select(item => new AttributeFallbackView()
                {
                    Priority = 1,
                    AttributeName = item.Attribute.Name,
                    AttributeValue = item.Value,
                    Id = item.ToolId,
                    AttributeId = item.AttributeId

                });
            //Attributes of Asset
            var assetAttributes = _uow.ToolRepository.Source
                .Where(item => item.Id == toolId)
                .Join(_uow.AssetAttributeRepository.Source
                        .Where(item => attributes.Contains(item.Attribute.Name)), tool => tool.AssetId,
                    assetAttribute => assetAttribute.AssetId,
                    (tool, assetAttribute) => new {tool, assetAttribute})
                .Select(item => new AttributeFallbackView()
                {
                    Priority = 2,
                    AttributeName = item.assetAttribute.Attribute.Name,
                    AttributeValue = item.assetAttribute.Value,
                    Id = item.tool.Id,
                    AttributeId = item.assetAttribute.AttributeId
                });
            //Attributes of Product
            var productAttributes = _uow.ToolRepository.Source
                .Where(item => item.Id == toolId)
                .Join(_uow.ProductAttributeRepository.Source
                        .Where(item => attributes.Contains(item.Attribute.Name))
                    , tool => tool.Asset.ProductId,
                    productAttribute => productAttribute.ProductId,
                    (tool, productAttribute) => new {tool, productAttribute})
                .Select(item => new AttributeFallbackView()
                {
                    Priority = 3,
                    AttributeName = item.productAttribute.Attribute.Name,
                    AttributeValue = item.productAttribute.Value,
                    Id = item.tool.Id,
                    AttributeId = item.productAttribute.AttributeId
                });

            // The three queries stay deferred until here, so they are combined and executed
            // together in one call. Union drops only rows that match in every projected column,
            // and rows from different levels differ at least in Priority, so same-named values
            // from tool, asset and product are all kept.
            var attributeDtOs = await toolAttributes.Union(assetAttributes).Union(productAttributes).ToListAsync();

            // Every row of all three levels is passed on unfiltered; the Priority tag is what lets
            // the conversion tell a tool's own value from an asset or product value for the same
            // attribute.
            return attributeDtOs.ToUncertaintyAttributeViews();
        }

        /// <summary>
        /// Batch form of the single-tool lookup: the toolIds array replaces the equality checks
        /// with Contains, so one round trip covers all tools. Because Id is set to the tool id in
        /// every branch, rows from the three levels for the same tool share an Id even when several
        /// tools share one asset or product. Tools that match no attribute at any level produce no
        /// rows.
        /// </summary>
        public async Task<List<ToolAttributeView>> GetToolFallbackAttributeViewsAsync(int[] toolIds,
            List<string> attributes)
        {
            //Attributes of Exact Tool
            var toolAttributes = _uow.ToolAttributeRepository.Source
                .Where(item => toolIds.Contains(item.ToolId) && attributes.Contains(item.Attribute.Name))
                .Select(item => new AttributeFallbackView()
                {
                    Priority = 1,
                    Id = item.ToolId,
                    AttributeName = item.Attribute.Name,
                    AttributeValue = item.Value,
                    AttributeId = item.AttributeId
                });
            //Attributes of Asset
            var assetAttributes = _uow.ToolRepository.Source
                .Where(item => toolIds.Contains(item.Id))
                .Join(_uow.AssetAttributeRepository.Source
                        .Where(item => attributes.Contains(item.Attribute.Name)), tool => tool.AssetId,
                    assetAttribute => assetAttribute.AssetId,
                    (tool, assetAttribute) => new {tool, assetAttribute})
                .Select(item => new AttributeFallbackView()
                {
                    Priority = 2,
                    Id = item.tool.Id,
                    AttributeName = item.assetAttribute.Attribute.Name,
                    AttributeValue = item.assetAttribute.Value,
                    AttributeId = item.assetAttribute.AttributeId
                });
            //Attributes of Product
            var productAttributes = _uow.ToolRepository.Source
                .Where(item => toolIds.Contains(item.Id))
                .Join(_uow.ProductAttributeRepository.Source
                        .Where(item => attributes.Contains(item.Attribute.Name))
                    , tool => tool.Asset.ProductId,
                    productAttribute => productAttribute.ProductId,
                    (tool, productAttribute) => new {tool, productAttribute})
                .Select(item => new AttributeFallbackView()
                {
                    Priority = 3,
                    Id = item.tool.Id,
                    AttributeName = item.productAttribute.Attribute.Name,
                    AttributeValue = item.productAttribute.Value,
                    AttributeId = item.productAttribute.AttributeId
                });

            // One combined query for all requested tools; an empty toolIds array yields an empty
            // list.
            var attributeDtOs = await toolAttributes.Union(assetAttributes).Union(productAttributes).ToListAsync();

            // Uses the tool-specific conversion, so the per-tool Id stays available in the
            // returned views, unlike the single-tool overload, which converts with
            // ToUncertaintyAttributeViews.
            return attributeDtOs.ToUncertaintyToolAttributeViews();
        }


        /// <summary>
        /// Runs the same three-level lookup as the single-tool overload, treating measurementToolId
        /// directly as the tool id: it is compared with ToolAttribute.ToolId and Tool.Id, and no
        /// other key is looked up.
        /// </summary>
        public async Task<List<AttributeView>> GetToolFallbackAttributeViewsByMeasurementToolAsync(
            int measurementToolId,
            List<string> attributes)
        {
            //Attributes of Exact Tool
            var toolAttributes = _uow.ToolAttributeRepository.Source
                .Where(item => item.ToolId == measurementToolId && attributes.Contains(item.Attribute.Name))
                .Select(item => new AttributeFallbackView()
                {
                    Priority = 1,
                    AttributeName = item.Attribute.Name,
                    AttributeValue = item.Value,
                    Id = item.ToolId,
                    AttributeId = item.AttributeId
                });
            //Attributes of Asset
            var assetAttributes = _uow.ToolRepository.Source
                .Where(item => item.Id == measurementToolId)
                .Join(_uow.AssetAttributeRepository.Source
                        .Where(item => attributes.Contains(item.Attribute.Name)), tool => tool.AssetId,
                    assetAttribute => assetAttribute.AssetId,
                    (tool, assetAttribute) => new {tool, assetAttribute})
                .Select(item => new AttributeFallbackView()
                {
                    Priority = 2,
                    AttributeName = item.assetAttribute.Attribute.Name,
                    AttributeValue = item.assetAttribute.Value,
                    Id = item.tool.Id,
                    AttributeId = item.assetAttribute.AttributeId
                });
            //Attributes of Product
            var productAttributes = _uow.ToolRepository.Source
                .Where(item => item.Id == measurementToolId)
                .Join(_uow.ProductAttributeRepository.Source
                        .Where(item => attributes.Contains(item.Attribute.Name))
                    , tool => tool.Asset.ProductId,
                    productAttribute => productAttribute.ProductId,
                    (tool, productAttribute) => new {tool, productAttribute})
                .Select(item => new AttributeFallbackView()
                {
                    Priority = 3,
                    AttributeName = item.productAttribute.Attribute.Name,
                    AttributeValue = item.productAttribute.Value,
                    Id = item.tool.Id,
                    AttributeId = item.productAttribute.AttributeId
                });

            // Same combination as above: the three deferred queries are merged and run by one
            // ToListAsync call, with distinct Priority values keeping rows from different levels
            // apart.
            var attributeDtOs = await toolAttributes.Union(assetAttributes).Union(productAttributes).ToListAsync();

            // Returns the same view type as the single-tool overload, so callers can treat either
            // result the same way.
            return attributeDtOs.ToUncertaintyAttributeViews();
        }
    }
}
