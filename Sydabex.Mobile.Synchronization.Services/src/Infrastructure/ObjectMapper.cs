/*
 * Registers AutoMapper type maps from sync response classes to the local model classes aliased as
 * SqlModel, adding each one to the profile expression passed to Register. Register calls a fixed
 * sequence of static group methods that all add CreateMap entries to that same cfg, so the maps
 * exist only once Register has run on that configuration. Each map in the two groups shown chains
 * shared extension calls that exclude base-entity and virtual members, and nearly all of them also
 * call Bidirectional with cfg.
 */
using Sydabex.Core.Extensions;
using Sydabex.Core.Infrastructure.Mapper;
using Sydabex.Mobile.Synchronization.Domain.Models;
using Sydabex.Mobile.Synchronization.Domain.Models.Assets;
using Sydabex.Mobile.Synchronization.Domain.Models.Sites;
using Sydabex.Mobile.Synchronization.Domain.Models.Standards;
using System;
using AutoMapper;
using SqlModel = Sydabex.Mobile.Synchronization.Domain.Models;

namespace Sydabex.Mobile.Synchronization.Services.Infrastructure
{
    public sealed partial class ObjectMapper : ISydabexMapper
    {
        /// <summary>
        /// Holds no state and only forwards cfg to each group method in turn, so a new group of
        /// maps takes effect only if a call to it is added here.
        /// </summary>
        public void Register(IProfileExpression cfg)
        {
            PutModels(cfg);
            PostModels(cfg);
            SyncNewEntities(cfg);

            AssetResponses(cfg);
            StandardResponses(cfg);
            CommonResponses(cfg);
            CompanyResponses(cfg);
            ScheduleResponses(cfg);
            OrderResponses(cfg);
            MeasurementResponses(cfg);
            ProductResponses(cfg);
            LevelResponses(cfg);
        }
        /// <summary>
        /// Maps response types from both the Assets and Sites response namespaces onto asset and
        /// site models; the destination namespace can differ from the source's, as ToolResponse
        /// mapped to SqlModel.Assets.Tool shows, because each pairing is named by type.
        /// </summary>
        private static void AssetResponses(IProfileExpression cfg)
        {
            // IgnoreAllVirtual runs both before and after Bidirectional, so it is applied to the
            // expression CreateMap returns and again to whatever Bidirectional returns; most lines
            // below repeat this chain.
            cfg.CreateMap<Sync.Models.Responses.Assets.AssetPoolResponse, SqlModel.Assets.AssetPool>().IgnoreBaseEntityMembers().IgnoreAllVirtual().Bidirectional(cfg).IgnoreAllVirtual();
            cfg.CreateMap<Sync.Models.Responses.Sites.UncertaintyBudgetResponse, SqlModel.Sites.UncertaintyBudget>().IgnoreBaseEntityMembers().IgnoreAllVirtual().Bidirectional(cfg).IgnoreAllVirtual();
            // Unlike its neighbours, this chain calls no Bidirectional, so only the
            // response-to-model direction is registered, and the second IgnoreAllVirtual is
            // chained directly on the first one's result.
            cfg.CreateMap<Sync.Models.Responses.Sites.UncertaintyComponentResponse, SqlModel.Sites.UncertaintyComponent>().IgnoreBaseEntityMembers().IgnoreAllVirtual().IgnoreAllVirtual();
            cfg.CreateMap<Sync.Models.Responses.Sites.UncertaintyValueResponse, SqlModel.Sites.UncertaintyValue>().IgnoreBaseEntityMembers().IgnoreAllVirtual().Bidirectional(cfg).IgnoreAllVirtual();
            cfg.CreateMap<Sync.Models.Responses.Sites.EnvironmentFactorResponse, SqlModel.Sites.EnvironmentFactor>().IgnoreBaseEntityMembers().IgnoreAllVirtual().Bidirectional(cfg).IgnoreAllVirtual();
            cfg.CreateMap<Sync.Models.Responses.Sites.EnvironmentResponse, SqlModel.Sites.Environment>().IgnoreBaseEntityMembers().IgnoreAllVirtual().Bidirectional(cfg).IgnoreAllVirtual();
            cfg.CreateMap<Sync.Models.Responses.Sites.StationResponse, SqlModel.Sites.Station>().IgnoreBaseEntityMembers().IgnoreAllVirtual().Bidirectional(cfg).IgnoreAllVirtual();
            cfg.CreateMap<Sync.Models.Responses.Sites.ToolResponse, SqlModel.Assets.Tool>().IgnoreBaseEntityMembers().IgnoreAllVirtual().Bidirectional(cfg).IgnoreAllVirtual();
            cfg.CreateMap<Sync.Models.Responses.Sites.ToolServiceRecordResponse, SqlModel.Assets.ToolServiceRecord>().IgnoreBaseEntityMembers().IgnoreAllVirtual().Bidirectional(cfg).IgnoreAllVirtual();
            cfg.CreateMap<Sync.Models.Responses.Sites.ToolRangeResponse, SqlModel.Assets.ToolRange>().IgnoreBaseEntityMembers().IgnoreAllVirtual().Bidirectional(cfg).IgnoreAllVirtual();
            cfg.CreateMap<Sync.Models.Responses.Sites.ToolErrorCorrectionResponse, SqlModel.Assets.ToolErrorCorrection>().IgnoreBaseEntityMembers().IgnoreAllVirtual().Bidirectional(cfg).IgnoreAllVirtual();
            cfg.CreateMap<Sync.Models.Responses.Assets.AssetResponse, SqlModel.Assets.Asset>().IgnoreBaseEntityMembers().IgnoreAllVirtual().Bidirectional(cfg).IgnoreAllVirtual();
            cfg.CreateMap<Sync.Models.Responses.Assets.AssetEmployeeResponse, SqlModel.Assets.AssetEmployee>().IgnoreBaseEntityMembers().IgnoreAllVirtual().Bidirectional(cfg).IgnoreAllVirtual();
            cfg.CreateMap<Sync.Models.Responses.Assets.AssetVendorResponse, SqlModel.Assets.AssetVendor>().IgnoreBaseEntityMembers().IgnoreAllVirtual().Bidirectional(cfg).IgnoreAllVirtual();
            cfg.CreateMap<Sync.Models.Responses.Assets.AssetServiceRecordResponse, SqlModel.Assets.AssetServiceRecord>().IgnoreBaseEntityMembers().IgnoreAllVirtual().Bidirectional(cfg).IgnoreAllVirtual();
            cfg.CreateMap<Sync.Models.Responses.Assets.AssetAreaResponse, SqlModel.Assets.AssetArea>().IgnoreBaseEntityMembers().IgnoreAllVirtual().Bidirectional(cfg).IgnoreAllVirtual();
            cfg.CreateMap<Sync.Models.Responses.Sites.ToolPreferenceResponse, SqlModel.Assets.ToolPreference>().IgnoreBaseEntityMembers().IgnoreAllVirtual().Bidirectional(cfg).IgnoreAllVirtual();
            cfg.CreateMap<Sync.Models.Responses.Assets.AssetSystemComponentResponse, SqlModel.Assets.AssetSystemComponent>().IgnoreBaseEntityMembers().IgnoreAllVirtual().Bidirectional(cfg).IgnoreAllVirtual();

            // The Id selected by the lambda is passed to Ignore ahead of the shared chain, which
            // makes this the only map in the file that names a single member to skip.
            cfg.CreateMap<Sync.Models.Responses.Assets.AssetServiceForecastResponse, SqlModel.Assets.AssetServiceForecast>().Ignore(item => item.Id).IgnoreBaseEntityMembers().IgnoreAllVirtual().Bidirectional(cfg).IgnoreAllVirtual();
        }

        /// <summary>
        /// Maps standard, group, specification, product-standard and tolerance responses, plus
        /// AssetStandardResponse from the Assets response namespace, each through the full chain
        /// including Bidirectional.
        /// </summary>
        private static void StandardResponses(IProfileExpression cfg)
        {
            cfg.CreateMap<Sync.Models.Responses.Standards.StandardResponse, SqlModel.Standards.Standard>().IgnoreBaseEntityMembers().IgnoreAllVirtual().Bidirectional(cfg).IgnoreAllVirtual();
            cfg.CreateMap<Sync.Models.Responses.Standards.StandardGroupResponse, SqlModel.Standards.StandardGroup>().IgnoreBaseEntityMembers().IgnoreAllVirtual().Bidirectional(cfg).IgnoreAllVirtual();
            cfg.CreateMap<Sync.Models.Responses.Standards.SpecificationResponse, SqlModel.Standards.Specification>().IgnoreBaseEntityMembers().IgnoreAllVirtual().Bidirectional(cfg).IgnoreAllVirtual();
            cfg.CreateMap<Sync.Models.Responses.Assets.AssetStandardResponse, SqlModel.Assets.AssetStandard>().IgnoreBaseEntityMembers().IgnoreAllVirtual().Bidirectional(cfg).IgnoreAllVirtual();
            cfg.CreateMap<Sync.Models.Responses.Standards.ProductStandardResponse, SqlModel.Standards.ProductStandard>().IgnoreBaseEntityMembers().IgnoreAllVirtual().Bidirectional(cfg).IgnoreAllVirtual();
            cfg.CreateMap<Sync.Models.Responses.Standards.SpecificationToleranceResponse, SqlModel.Standards.SpecificationTolerance>().IgnoreBaseEntityMembers().IgnoreAllVirtual().Bidirectional(cfg).IgnoreAllVirtual();
        }
    }
}
