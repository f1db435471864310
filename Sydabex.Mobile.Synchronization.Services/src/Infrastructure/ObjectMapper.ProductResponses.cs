/*
 * Registers AutoMapper maps from the sync response models for assets, tools, attributes,
 * manufacturers, products and product parts to their domain models. All eight pairs use the same
 * chain on the given profile expression, so a new pair should copy that chain in the same order.
 */
using AutoMapper;
using Sydabex.Core.Extensions;
using Sydabex.Core.Infrastructure.Mapper;
using Sydabex.Mobile.Synchronization.Domain;
using Sydabex.Mobile.Synchronization.Domain.Models.Assets;
using Sydabex.Mobile.Synchronization.Domain.Models.Products;
using Sydabex.Sync.Models.Responses.Assets;
using Sydabex.Sync.Models.Responses.Products;
using Sydabex.Sync.Models.Responses.Sites;

namespace Sydabex.Mobile.Synchronization.Services.Infrastructure
{
    public sealed partial class ObjectMapper : ISydabexMapper
    {
        /// <summary>
        /// Only adds maps to the caller's profile expression; it returns nothing and keeps no
        /// state.
        /// </summary>
        private static void ProductResponses(IProfileExpression cfg)
        {
            // Each call acts on the expression the previous call returned, so the second
            // IgnoreAllVirtual applies to whatever Bidirectional returns.
            cfg.CreateMap<AssetAttributeResponse, AssetAttribute>()
                .IgnoreBaseEntityMembers()
                .IgnoreAllVirtual()
                .Bidirectional(cfg)
                .IgnoreAllVirtual();
           
            cfg.CreateMap<ToolAttributeResponse, ToolAttribute>()
                .IgnoreBaseEntityMembers()
                .IgnoreAllVirtual()
                .Bidirectional(cfg)
                .IgnoreAllVirtual();

            cfg.CreateMap<ToolRangeAttributeResponse, ToolRangeAttribute>()
                .IgnoreBaseEntityMembers()
                .IgnoreAllVirtual()
                .Bidirectional(cfg)
                .IgnoreAllVirtual();

            // The domain Attribute is written with its namespace so the name points at the domain
            // type rather than another Attribute in scope.
            cfg.CreateMap<AttributeResponse, Domain.Models.Products.Attribute>()
                .IgnoreBaseEntityMembers()
                .IgnoreAllVirtual()
                .Bidirectional(cfg)
                .IgnoreAllVirtual();
            
            cfg.CreateMap<ProductAttributeResponse, ProductAttribute>()
                .IgnoreBaseEntityMembers()
                .IgnoreAllVirtual()
                .Bidirectional(cfg)
                .IgnoreAllVirtual();

            cfg.CreateMap<ManufacturerResponse, Manufacturer>()
                .IgnoreBaseEntityMembers()
                .IgnoreAllVirtual()
                .Bidirectional(cfg)
                .IgnoreAllVirtual();

            cfg.CreateMap<ProductResponse, Product>()
                .IgnoreBaseEntityMembers()
                .IgnoreAllVirtual()
                .Bidirectional(cfg)
                .IgnoreAllVirtual();

            // No member is mapped by hand for any pair, so members are matched by AutoMapper's
            // conventions.
            cfg.CreateMap<ProductPartResponse, ProductPart>()
                .IgnoreBaseEntityMembers()
                .IgnoreAllVirtual()
                .Bidirectional(cfg)
                .IgnoreAllVirtual();
        }
    }
}
