/*
 * Registers AutoMapper maps between sync response types and domain models for service charges,
 * reports, service groups, levels, options, tasks, measurements, parameters, pricing, tagged
 * assets and service agreements. LevelResponses receives an IProfileExpression and adds 37
 * CreateMap calls to it, each using the same extension chain: IgnoreBaseEntityMembers,
 * IgnoreAllVirtual, Bidirectional(cfg), then IgnoreAllVirtual again. Nothing is converted here;
 * the maps take effect only once the caller's configuration is built into a mapper. AutoMapper
 * resolves maps for nested members when that configuration is built, so the order of these
 * registrations does not decide which map a nested member uses.
 */
namespace Sydabex.Mobile.Synchronization.Services.Infrastructure
{
    using AutoMapper;
    using Core.Extensions;
    using Domain.Models.Levels;
    using Domain.Models.Orders;
    using Sync.Models.Responses.Agreements;
    using Sync.Models.Responses.Levels;
    using Sync.Models.Responses.Orders;



    /// <summary>
    /// The ObjectMapper class.
    /// </summary>
    public sealed partial class ObjectMapper : Core.Infrastructure.Mapper.ISydabexMapper
    {
        /// <summary>
        /// Levels the responses.
        /// </summary>
        /// <param name="cfg">Configuration for mapping.</param>
        private static void LevelResponses(IProfileExpression cfg)
        {
            #region Orders

            // CreateMap takes the source type first, so this maps a ServiceChargeResponse into a
            // ServiceCharge. Without a registered pair, AutoMapper throws a missing-map error at
            // the Map call instead of silently copying nothing. Members are matched by name, so a
            // property called Amount on both types would be copied as is, while any member
            // configured as ignored is left unset on the destination.
            cfg.CreateMap<ServiceChargeResponse, ServiceCharge>()
               .IgnoreBaseEntityMembers()
               .IgnoreAllVirtual()
               .Bidirectional(cfg)
               .IgnoreAllVirtual();

            #endregion

            #region Levels

            // Report Management.
            cfg.CreateMap<ReportDefinitionResponse, ReportDefinition>()
               .IgnoreBaseEntityMembers()
               .IgnoreAllVirtual()
               .Bidirectional(cfg)
               .IgnoreAllVirtual();

            // The second IgnoreAllVirtual is applied to whatever expression Bidirectional(cfg)
            // returns, not to the expression CreateMap produced. Removing either call changes a
            // different map expression, so a new pair should keep both calls.
            cfg.CreateMap<ReportVariantResponse, ReportVariant>()
               .IgnoreBaseEntityMembers()
               .IgnoreAllVirtual()
               .Bidirectional(cfg)
               .IgnoreAllVirtual();

            // Bidirectional receives cfg as an argument as well as the chained expression. When
            // this block is copied for a new pair, pass the same cfg that LevelResponses was
            // given, not another configuration object.
            cfg.CreateMap<ReportPreferenceResponse, ReportPreference>()
               .IgnoreBaseEntityMembers()
               .IgnoreAllVirtual()
               .Bidirectional(cfg)
               .IgnoreAllVirtual();

            cfg.CreateMap<ReportVariableResponse, ReportVariable>()
               .IgnoreBaseEntityMembers()
               .IgnoreAllVirtual()
               .Bidirectional(cfg)
               .IgnoreAllVirtual();

            // Nested objects or collections on ReportVariableValueResponse are converted only when
            // a map for their own types is registered in the same configuration. Otherwise,
            // mapping that member fails rather than being skipped.
            cfg.CreateMap<ReportVariableValueResponse, ReportVariableValue>()
               .IgnoreBaseEntityMembers()
               .IgnoreAllVirtual()
               .Bidirectional(cfg)
               .IgnoreAllVirtual();

            // Service Categories.
            cfg.CreateMap<ServiceCategoryResponse, ServiceCategory>()
               .IgnoreBaseEntityMembers()
               .IgnoreAllVirtual()
               .Bidirectional(cfg)
               .IgnoreAllVirtual();

            // Service Groups.
            cfg.CreateMap<ServiceGroupResponse, ServiceGroup>()
               .IgnoreBaseEntityMembers()
               .IgnoreAllVirtual()
               .Bidirectional(cfg)
               .IgnoreAllVirtual();

            cfg.CreateMap<ServiceGroupChargeResponse, ServiceGroupCharge>()
               .IgnoreBaseEntityMembers()
               .IgnoreAllVirtual()
               .Bidirectional(cfg)
               .IgnoreAllVirtual();

            cfg.CreateMap<ServiceGroupPartResponse, ServiceGroupPart>()
               .IgnoreBaseEntityMembers()
               .IgnoreAllVirtual()
               .Bidirectional(cfg)
               .IgnoreAllVirtual();

            // Each block names the response type as source and the domain type as destination.
            // Swapping the generic arguments would register the opposite direction under CreateMap
            // itself, leaving the chain's reverse handling pointing the other way.
            cfg.CreateMap<ServiceTemplateSiteResponse, ServiceTemplateSite>()
               .IgnoreBaseEntityMembers()
               .IgnoreAllVirtual()
               .Bidirectional(cfg)
               .IgnoreAllVirtual();

            // Service Group Request.
            cfg.CreateMap<ServiceGroupRequestResponse, ServiceGroupRequest>()
               .IgnoreBaseEntityMembers()
               .IgnoreAllVirtual()
               .Bidirectional(cfg)
               .IgnoreAllVirtual();


            // Service Group Reports.
            cfg.CreateMap<ServiceGroupReportResponse, ServiceGroupReport>()
               .IgnoreBaseEntityMembers()
               .IgnoreAllVirtual()
               .Bidirectional(cfg)
               .IgnoreAllVirtual();

            // Service Levels.
            cfg.CreateMap<ServiceLevelResponse, ServiceLevel>()
               .IgnoreBaseEntityMembers()
               .IgnoreAllVirtual()
               .Bidirectional(cfg)
               .IgnoreAllVirtual();

            // The chain adds no ForMember calls, so a property whose name differs between
            // ConversionRuleResponse and ConversionRule is not copied. A renamed member on either
            // side needs explicit configuration here.
            cfg.CreateMap<ConversionRuleResponse, ConversionRule>()
               .IgnoreBaseEntityMembers()
               .IgnoreAllVirtual()
               .Bidirectional(cfg)
               .IgnoreAllVirtual();

            // Service Option.
            cfg.CreateMap<ServiceOptionResponse, ServiceOption>()
               .IgnoreBaseEntityMembers()
               .IgnoreAllVirtual()
               .Bidirectional(cfg)
               .IgnoreAllVirtual();

            // Service Tasks.
            cfg.CreateMap<ServiceTaskResponse, ServiceTask>()
               .IgnoreBaseEntityMembers()
               .IgnoreAllVirtual()
               .Bidirectional(cfg)
               .IgnoreAllVirtual();

            // Service Measurements.
            cfg.CreateMap<ServiceMeasurementResponse, ServiceMeasurement>()
               .IgnoreBaseEntityMembers()
               .IgnoreAllVirtual()
               .Bidirectional(cfg)
               .IgnoreAllVirtual();

            cfg.CreateMap<ServiceMeasurementFieldResponse, ServiceMeasurementField>()
               .IgnoreBaseEntityMembers()
               .IgnoreAllVirtual()
               .Bidirectional(cfg)
               .IgnoreAllVirtual();

            // Service Parameters.
            cfg.CreateMap<ServiceParameterResponse, ServiceParameter>()
               .IgnoreBaseEntityMembers()
               .IgnoreAllVirtual()
               .Bidirectional(cfg)
               .IgnoreAllVirtual();

            cfg.CreateMap<ServiceOptionParameterResponse, ServiceOptionParameter>()
               .IgnoreBaseEntityMembers()
               .IgnoreAllVirtual()
               .Bidirectional(cfg)
               .IgnoreAllVirtual();

            cfg.CreateMap<ServiceLevelParameterResponse, ServiceLevelParameter>()
               .IgnoreBaseEntityMembers()
               .IgnoreAllVirtual()
               .Bidirectional(cfg)
               .IgnoreAllVirtual();

            // The Client-prefixed pair is a separate registration. AutoMapper does not reuse the
            // ServiceLevelParameter map for it, because no Include call sets up inheritance
            // between them here.
            cfg.CreateMap<ClientServiceLevelParameterResponse, ClientServiceLevelParameter>()
               .IgnoreBaseEntityMembers()
               .IgnoreAllVirtual()
               .Bidirectional(cfg)
               .IgnoreAllVirtual();

            cfg.CreateMap<ServiceParameterOverrideResponse, ServiceParameterOverride>()
               .IgnoreBaseEntityMembers()
               .IgnoreAllVirtual()
               .Bidirectional(cfg)
               .IgnoreAllVirtual();

            // Service Prices.
            cfg.CreateMap<ClientServicePricingResponse, ClientServicePricing>()
               .IgnoreBaseEntityMembers()
               .IgnoreAllVirtual()
               .Bidirectional(cfg)
               .IgnoreAllVirtual();

            // ClientServicePricing is registered just above as its own pair. A
            // ServicePricingResponse graph that holds client pricing entries therefore relies on
            // both registrations being present.
            cfg.CreateMap<ServicePricingResponse, ServicePricing>()
               .IgnoreBaseEntityMembers()
               .IgnoreAllVirtual()
               .Bidirectional(cfg)
               .IgnoreAllVirtual();

            cfg.CreateMap<ServicePricingSiteResponse, ServicePricingSite>()
               .IgnoreBaseEntityMembers()
               .IgnoreAllVirtual()
               .Bidirectional(cfg)
               .IgnoreAllVirtual();

            cfg.CreateMap<ServiceTaskPriceResponse, ServiceTaskPrice>()
               .IgnoreBaseEntityMembers()
               .IgnoreAllVirtual()
               .Bidirectional(cfg)
               .IgnoreAllVirtual();

            cfg.CreateMap<ServiceTaskPriceAttributeResponse, ServiceTaskPriceAttribute>()
               .IgnoreBaseEntityMembers()
               .IgnoreAllVirtual()
               .Bidirectional(cfg)
               .IgnoreAllVirtual();

            cfg.CreateMap<ServiceOptionPriceResponse, ServiceOptionPrice>()
               .IgnoreBaseEntityMembers()
               .IgnoreAllVirtual()
               .Bidirectional(cfg)
               .IgnoreAllVirtual();

            // The comment headings in this method only group the pairs for readers. AutoMapper
            // sees a flat list of registrations, so moving a pair between headings has no effect.
            cfg.CreateMap<TaggedAssetResponse, TaggedAsset>()
               .IgnoreBaseEntityMembers()
               .IgnoreAllVirtual()
               .Bidirectional(cfg)
               .IgnoreAllVirtual();

            cfg.CreateMap<TaggedAssetServiceTypeResponse, TaggedAssetServiceType>()
               .IgnoreBaseEntityMembers()
               .IgnoreAllVirtual()
               .Bidirectional(cfg)
               .IgnoreAllVirtual();

            // Service Types.
            cfg.CreateMap<ServiceTypeResponse, ServiceType>()
               .IgnoreBaseEntityMembers()
               .IgnoreAllVirtual()
               .Bidirectional(cfg)
               .IgnoreAllVirtual();

            // Service Options.
            cfg.CreateMap<ServiceOptionFieldResponse, ServiceOptionField>()
               .IgnoreBaseEntityMembers()
               .IgnoreAllVirtual()
               .Bidirectional(cfg)
               .IgnoreAllVirtual();

            #endregion

            #region Services Agreement

            // Domain.Models.Price is not among the using directives, so these three destinations
            // carry their namespace path. Dropping the prefix would fail to compile, or could bind
            // to a same-named type from an imported namespace.
            cfg.CreateMap<ServiceAgreementResponse, Domain.Models.Price.ServiceAgreement>()
                .IgnoreBaseEntityMembers()
                .IgnoreAllVirtual()
                .Bidirectional(cfg)
                .IgnoreAllVirtual();

            cfg.CreateMap<ServiceAgreementItemResponse, Domain.Models.Price.ServiceAgreementItem>()
                .IgnoreBaseEntityMembers()
                .IgnoreAllVirtual()
                .Bidirectional(cfg)
                .IgnoreAllVirtual();

            // This is the last registration; the method only adds to cfg and returns nothing. Any
            // new agreement pair added below it follows the same four-call chain.
            cfg.CreateMap<ServiceAgreementOptionResponse, Domain.Models.Price.ServiceAgreementOption>()
                .IgnoreBaseEntityMembers()
                .IgnoreAllVirtual()
                .Bidirectional(cfg)
                .IgnoreAllVirtual();

            #endregion
        }
    }
}
