/*
 * Registers AutoMapper type maps between sync response models and mobile domain models for
 * measurements, common lookups and service schedules. Each private static method adds CreateMap
 * calls to the IProfileExpression passed in and keeps no state of its own, so its whole effect
 * lies in that configuration. Every chain first applies IgnoreBaseEntityMembers and
 * IgnoreAllVirtual to the forward map, then calls Bidirectional with the same cfg, and most chains
 * call IgnoreAllVirtual again on whatever expression Bidirectional returns.
 */
using AutoMapper;
using Sydabex.Core.Extensions;
using Sydabex.Core.Infrastructure.Mapper;
using Sydabex.Mobile.Synchronization.Domain.Models.Assets;
using Sydabex.Mobile.Synchronization.Domain.Models.Commons;
using Sydabex.Mobile.Synchronization.Domain.Models.Companies;
using Sydabex.Mobile.Synchronization.Domain.Models.Measurements;
using Sydabex.Mobile.Synchronization.Domain.Models.Schedules;
using Sydabex.Sync.Models.Responses.Companies;
using Sydabex.Sync.Models.Responses.Levels;
using Sydabex.Sync.Models.Responses.Measurements;
using Sydabex.Sync.Models.Responses.Schedules;
using Sydabex.Sync.Models.Responses.Commons;
using CurrencyResponse = Sydabex.Sync.Models.Responses.Levels.CurrencyResponse;
using Sydabex.Mobile.Synchronization.Domain.Models.Price;
using Sydabex.Sync.Models.Responses.Assets;
using IdentityModel.OidcClient;

namespace Sydabex.Mobile.Synchronization.Services.Infrastructure
{
    public sealed partial class ObjectMapper : ISydabexMapper
    {
        #region "Private members"

        /// <summary>
        /// Adds the maps for measurement responses, plus the work status and employee tool
        /// selection lookups, to cfg.
        /// </summary>
        private static void MeasurementResponses(IProfileExpression cfg)
        {
            // Calls placed before Bidirectional configure the response-to-domain map. The trailing
            // IgnoreAllVirtual configures the expression that Bidirectional returns.
            cfg.CreateMap<MeasurementResponse, Domain.Models.Measurements.Measurement>()
                .IgnoreBaseEntityMembers()
                .IgnoreAllVirtual()
                .Bidirectional(cfg)
                .IgnoreAllVirtual();

            cfg.CreateMap<MeasurementBatchResponse, MeasurementBatch>()
                .IgnoreBaseEntityMembers()
                .IgnoreAllVirtual()
                .Bidirectional(cfg)
                .IgnoreAllVirtual();

            cfg.CreateMap<MeasurementToolResponse, MeasurementTool>()
                .IgnoreBaseEntityMembers()
                .IgnoreAllVirtual()
                .Bidirectional(cfg)
                .IgnoreAllVirtual();

            cfg.CreateMap<MeasurementConditionResponse, MeasurementCondition>()
                .IgnoreBaseEntityMembers()
                .IgnoreAllVirtual()
                .Bidirectional(cfg)
                .IgnoreAllVirtual();

            cfg.CreateMap<MeasurementConditionFactorResponse, MeasurementConditionFactor>()
                .IgnoreBaseEntityMembers()
                .IgnoreAllVirtual()
                .Bidirectional(cfg)
                .IgnoreAllVirtual();

            // This chain and the tool range chain below end at Bidirectional, so no trailing
            // IgnoreAllVirtual call is made on the expression it returns.
            cfg.CreateMap<MeasurementPointResponse, MeasurementPoint>()
                .IgnoreBaseEntityMembers()
                .IgnoreAllVirtual()
                .Bidirectional(cfg);

            cfg.CreateMap<MeasurementPointToolRangeResponse, MeasurementPointToolRange>()
                .IgnoreBaseEntityMembers()
                .IgnoreAllVirtual()
                .Bidirectional(cfg);

            cfg.CreateMap<MeasurementSetResponse, MeasurementSet>()
                .IgnoreBaseEntityMembers()
                .IgnoreAllVirtual()
                .Bidirectional(cfg)
                .IgnoreAllVirtual();

            cfg.CreateMap<MeasurementFieldResponse, MeasurementField>()
                .IgnoreBaseEntityMembers()
                .IgnoreAllVirtual()
                .Bidirectional(cfg)
                .IgnoreAllVirtual();

            cfg.CreateMap<WorkStatusLookupResponse, ServiceOrderWorkStatus>()
                .IgnoreBaseEntityMembers()
                .IgnoreAllVirtual()
                .Bidirectional(cfg)
                .IgnoreAllVirtual();

            // Tool and SessionToken are ignored before Bidirectional, so these two Ignore calls
            // apply to the map from EmployeeToolSelectionResponse to EmployeeToolSelection.
            cfg.CreateMap<EmployeeToolSelectionResponse, EmployeeToolSelection>()
                .IgnoreBaseEntityMembers()
                .IgnoreAllVirtual()
                .Ignore(dest => dest.Tool)
                .Ignore(dest => dest.SessionToken)
                .Bidirectional(cfg)
                .IgnoreAllVirtual();

            cfg.CreateMap<MeasurementPointToleranceResponse, MeasurementPointTolerance>()
                .IgnoreBaseEntityMembers()
                .IgnoreAllVirtual()
                .Bidirectional(cfg)
                .IgnoreAllVirtual();
        }

        /// <summary>
        /// Adds the maps for the state, country and currency lookups to cfg, using the same chain
        /// as the other maps.
        /// </summary>
        private static void CommonResponses(IProfileExpression cfg)
        {
            cfg.CreateMap<StateResponse, State>()
                .IgnoreBaseEntityMembers()
                .IgnoreAllVirtual()
                .Bidirectional(cfg)
                .IgnoreAllVirtual();

            cfg.CreateMap<CountryResponse, Country>()
                .IgnoreBaseEntityMembers()
                .IgnoreAllVirtual()
                .Bidirectional(cfg)
                .IgnoreAllVirtual();

            // CurrencyResponse here is the Levels type named by the alias at the top of the file.
            cfg.CreateMap<CurrencyResponse, Currency>()
                .IgnoreBaseEntityMembers()
                .IgnoreAllVirtual()
                .Bidirectional(cfg)
                .IgnoreAllVirtual();
        }
       
        /// <summary>
        /// Adds the maps for service schedules, their categories, segments, options, segment
        /// employees and asset links to cfg.
        /// </summary>
        private static void ScheduleResponses(IProfileExpression cfg)
        {
            cfg.CreateMap<ServiceScheduleResponse, ServiceSchedule>()
                .IgnoreBaseEntityMembers()
                .IgnoreAllVirtual()
                .Bidirectional(cfg)
                .IgnoreAllVirtual();

            cfg.CreateMap<ScheduleCategoryResponse, ScheduleCategory>()
                .IgnoreBaseEntityMembers()
                .IgnoreAllVirtual()
                .Bidirectional(cfg)
                .IgnoreAllVirtual();

            cfg.CreateMap<ServiceScheduleSegmentResponse, ServiceScheduleSegment>()
                .IgnoreBaseEntityMembers()
                .IgnoreAllVirtual()
                .Bidirectional(cfg)
                .IgnoreAllVirtual();

            // Unlike the Ignore calls on EmployeeToolSelection, this Ignore of IsDrivenBySchedule
            // comes after Bidirectional, so it configures the expression Bidirectional returns
            // rather than the forward map.
            cfg.CreateMap<AssetServiceScheduleResponse, AssetServiceSchedule>()
                .IgnoreBaseEntityMembers()
                .IgnoreAllVirtual()
                .Bidirectional(cfg)
                .Ignore(item=>item.IsDrivenBySchedule)
                .IgnoreAllVirtual();

            cfg.CreateMap<ServiceScheduleOptionResponse, ServiceScheduleOption>()
                .IgnoreBaseEntityMembers()
                .IgnoreAllVirtual()
                .Bidirectional(cfg)
                .IgnoreAllVirtual();

            cfg.CreateMap<SegmentEmployeeResponse, SegmentEmployee>()
                .IgnoreBaseEntityMembers()
                .IgnoreAllVirtual()
                .Bidirectional(cfg)
                .IgnoreAllVirtual();
        }

        #endregion "Private members"
    }
}
