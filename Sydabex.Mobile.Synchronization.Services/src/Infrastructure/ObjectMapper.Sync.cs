/*
 * Registers AutoMapper maps from domain models to the Put and Post synchronization models, split
 * into two static methods that each add maps to an IProfileExpression. Most maps rely on
 * AutoMapper pairing members with the same name. Explicit member options either take a value from
 * a differently named source member or leave a destination member out of the map. Most Post maps
 * also exclude a Conflicted member, so that member is not written by the map. Both methods must be
 * applied to a configuration before any of these maps is used.
 */
using Sydabex.Core.Extensions;
using Sydabex.Sync.Models.Post;
using AutoMapper;


namespace Sydabex.Mobile.Synchronization.Services.Infrastructure
{
    public sealed partial class ObjectMapper
    {
        #region Put Mapping
        /// <summary>
        /// Each CreateMap pairs a domain type with its Put counterpart, and the pairing runs one
        /// way, from domain to Put. Types that appear as members of other mapped types, such as
        /// Address or MeasurementPoint, need their own entry so AutoMapper can map those members.
        /// </summary>
        private static void PutModels(IProfileExpression cfg)
        {
            cfg.CreateMap<Domain.Models.Commons.Address, Sync.Models.Put.Companies.Address>();
            cfg.CreateMap<Domain.Models.Assets.Asset, Sync.Models.Put.Assets.Asset>();
            cfg.CreateMap<Domain.Models.Assets.AssetServiceRecord, Sync.Models.Put.Assets.AssetServiceRecord>();

            cfg.CreateMap<Domain.Models.Assets.AssetVendor, Sync.Models.Put.Assets.AssetVendor>();

            cfg.CreateMap<Domain.Models.Measurements.MeasurementTool, Sync.Models.Put.Measurements.MeasurementTool>();
            cfg.CreateMap<Domain.Models.Measurements.EmployeeToolSelection, Sync.Models.Put.Measurements.EmployeeToolSelection>();
            cfg.CreateMap<Domain.Models.Measurements.MeasurementBatch, Sync.Models.Put.Measurements.MeasurementBatch>();
            cfg.CreateMap<Domain.Models.Measurements.Measurement, Sync.Models.Put.Measurements.Measurement>();
            cfg.CreateMap<Domain.Models.Measurements.MeasurementCondition, Sync.Models.Put.Measurements.MeasurementCondition>();
            cfg.CreateMap<Domain.Models.Measurements.MeasurementConditionFactor, Sync.Models.Put.Measurements.MeasurementConditionFactor>();
            cfg.CreateMap<Domain.Models.Measurements.MeasurementPoint, Sync.Models.Put.Measurements.MeasurementPoint>();
            cfg.CreateMap<Domain.Models.Measurements.MeasurementPointToolRange, Sync.Models.Put.Measurements.MeasurementPointToolRange>();
            cfg.CreateMap<Domain.Models.Measurements.MeasurementPointTolerance, Sync.Models.Put.Measurements.MeasurementPointTolerance>();
            // FileContainerId and ExcelFormName are excluded, so the Put set never takes values
            // for them from the domain object. The Post map for MeasurementSet excludes the same
            // two members.
            cfg.CreateMap<Domain.Models.Measurements.MeasurementSet, Sync.Models.Put.Measurements.MeasurementSet>()
                .ForMember(d => d.FileContainerId, mo => mo.Ignore())
                .ForMember(d => d.ExcelFormName, mo => mo.Ignore());
            cfg.CreateMap<Domain.Models.Measurements.MeasurementField, Sync.Models.Put.Measurements.MeasurementField>();

            cfg.CreateMap<Domain.Models.Orders.ServiceOrderTask, Sync.Models.Put.Orders.ServiceOrderTask>();
            // The destination members are spelled SubmitedById and SubmitedOnUtc, so name matching
            // alone would not pair them with SubmittedById and SubmittedOnUtc. MapFrom links each
            // pair, and SecondaryPo is left out of the map.
            cfg.CreateMap<Domain.Models.Orders.ServiceOrder, Sync.Models.Put.Orders.ServiceOrder>()
                .ForMember(d => d.SubmitedById, mo => mo.MapFrom(s => s.SubmittedById))
                .ForMember(d => d.SubmitedOnUtc, mo => mo.MapFrom(s => s.SubmittedOnUtc))
                .ForMember(d => d.SecondaryPo, mo => mo.Ignore());
            // FlatTaxRate and IsTaxExempt are excluded and get no value from the domain contract.
            cfg.CreateMap<Domain.Models.Orders.ServiceContract, Sync.Models.Put.Orders.ServiceContract>()
                .ForMember(d => d.FlatTaxRate, mo => mo.Ignore())
                .ForMember(d => d.IsTaxExempt, mo => mo.Ignore());
            cfg.CreateMap<Domain.Models.Orders.ServiceOrderItem, Sync.Models.Put.Orders.ServiceOrderItem>();
            cfg.CreateMap<Domain.Models.Orders.ServiceOrderItemPart, Sync.Models.Put.Orders.ServiceOrderItemPart>();
            // The lambda names are swapped: the first selects the destination's Description, and
            // the second reads ServiceTaskDescription from the domain task.
            cfg.CreateMap<Domain.Models.Orders.ServiceOrderItemTask, Sync.Models.Put.Orders.ServiceOrderItemTask>()
                .ForMember(src => src.Description, mo => mo.MapFrom(dest => dest.ServiceTaskDescription));
            cfg.CreateMap<Domain.Models.Orders.ServiceOrderItemField, Sync.Models.Put.Orders.ServiceOrderItemField>();
            cfg.CreateMap<Domain.Models.Orders.ServiceOrderItemStatusHistory, Sync.Models.Put.Orders.ServiceOrderItemStatusHistory>();
            cfg.CreateMap<Domain.Models.Orders.ServiceOrderNote, Sync.Models.Put.Orders.ServiceOrderNote>();

            cfg.CreateMap<Domain.Models.Assets.AssetSystemComponent, Sync.Models.Put.Assets.AssetSystemComponent>();
        }
        #endregion

        #region Post Mapping
        /// <summary>
        /// Covers a different set of types from PutModels, targeting Post models. Most entries
        /// leave Conflicted unmapped, either through ForMember with Ignore or through the Ignore
        /// and TemporaryIgnored helpers.
        /// </summary>
        private static void PostModels(IProfileExpression cfg)
        {
            cfg.CreateMap<Domain.Models.Measurements.MeasurementTool, Sync.Models.Post.Measurements.MeasurementTool>().ForMember(d => d.Conflicted, mo => mo.Ignore());
            cfg.CreateMap<Domain.Models.Measurements.MeasurementCondition, Sync.Models.Post.Measurements.MeasurementCondition>().ForMember(d => d.Conflicted, mo => mo.Ignore());
            cfg.CreateMap<Domain.Models.Measurements.MeasurementConditionFactor, Sync.Models.Post.Measurements.MeasurementConditionFactor>().ForMember(d => d.Conflicted, mo => mo.Ignore());
            cfg.CreateMap<Domain.Models.Measurements.MeasurementSet, Sync.Models.Post.Measurements.MeasurementSet>()
                .ForMember(d => d.Conflicted, mo => mo.Ignore())
                .ForMember(d => d.FileContainerId, mo => mo.Ignore())
                .ForMember(d => d.ExcelFormName, mo => mo.Ignore());
            // Here Conflicted is passed to the TemporaryIgnored helper instead of ForMember. The
            // same helper is used for Measurement below.
            cfg.CreateMap<Domain.Models.Measurements.MeasurementPoint, Sync.Models.Post.Measurements.MeasurementPoint>().TemporaryIgnored(d => d.Conflicted);
            cfg.CreateMap<Domain.Models.Measurements.MeasurementPointTolerance, Sync.Models.Post.Measurements.MeasurementPointTolerance>().ForMember(d => d.Conflicted, mo => mo.Ignore());
            cfg.CreateMap<Domain.Models.Measurements.MeasurementField, Sync.Models.Post.Measurements.MeasurementField>().ForMember(d => d.Conflicted, mo => mo.Ignore());
            cfg.CreateMap<Domain.Models.Measurements.MeasurementBatch, Sync.Models.Post.Measurements.MeasurementBatch>().ForMember(d => d.Conflicted, mo => mo.Ignore());
            cfg.CreateMap<Domain.Models.Measurements.Measurement, Sync.Models.Post.Measurements.Measurement>().TemporaryIgnored(d => d.Conflicted);


            // Uses the Ignore helper on Conflicted instead of the longer ForMember form.
            cfg.CreateMap<Domain.Models.Orders.ServiceOrderItem, Sync.Models.Post.ServiceOrders.ServiceOrderItem>().Ignore(d => d.Conflicted);
            // ReceivedOn is excluded along with Conflicted, so neither is filled from the domain
            // order.
            cfg.CreateMap<Domain.Models.Orders.ServiceOrder, Sync.Models.Post.ServiceOrders.ServiceOrder>()
                .ForMember(d => d.ReceivedOn, mo => mo.Ignore())
                .ForMember(d => d.Conflicted, mo => mo.Ignore());
            cfg.CreateMap<Domain.Models.Assets.AssetServiceRecord, Sync.Models.Post.ServiceOrders.AssetServiceRecord>().ForMember(d => d.Conflicted, mo => mo.Ignore());
            // IsDrivenBySchedule gets no value from the domain schedule, and neither does
            // Conflicted.
            cfg.CreateMap<Domain.Models.Schedules.AssetServiceSchedule, Sync.Models.Post.ServiceOrders.AssetServiceSchedule>()
                .ForMember(d => d.IsDrivenBySchedule, mo => mo.Ignore())
                .ForMember(d => d.Conflicted, mo => mo.Ignore());
            cfg.CreateMap<Domain.Models.Orders.ServiceOrderTask, Sync.Models.Post.ServiceOrders.ServiceOrderTask>().ForMember(d => d.Conflicted, mo => mo.Ignore());
            cfg.CreateMap<Domain.Models.Orders.ServiceOrderItemPart, Sync.Models.Post.ServiceOrders.ServiceOrderItemPart>().ForMember(d => d.Conflicted, mo => mo.Ignore());
            // Combines the Ignore helper for Conflicted with the same
            // Description-from-ServiceTaskDescription mapping as the Put task map.
            cfg.CreateMap<Domain.Models.Orders.ServiceOrderItemTask, Sync.Models.Post.ServiceOrders.ServiceOrderItemTask>()
                .Ignore(d => d.Conflicted)
                .ForMember(src => src.Description, mo => mo.MapFrom(dest => dest.ServiceTaskDescription));
            cfg.CreateMap<Domain.Models.Companies.Employee, Sync.Models.Post.Companies.Employee>().ForMember(d => d.Conflicted, mo => mo.Ignore());
            cfg.CreateMap<Domain.Models.Orders.ServiceOrderItemField, Sync.Models.Post.ServiceOrders.ServiceOrderItemField>().ForMember(d => d.Conflicted, mo => mo.Ignore());
            // The only map in this method with no member options, so every destination member is
            // matched by name alone.
            cfg.CreateMap<Domain.Models.Assets.AssetVendor, Sync.Models.Post.Assets.AssetVendor>();
        }
        #endregion
    }
}
