/*
 * Registers AutoMapper type maps on a profile so that request descriptors can be turned into other
 * descriptors, entities and models, and views into models and transfer objects. Register is the
 * only public entry point. It hands the same profile to three private static groups, and each
 * group only adds CreateMap entries to it and keeps no state. A map with no ForMember copies only
 * the members that AutoMapper matches by name.
 */
namespace Sydabex.Services.Infrastructure
{
    using AutoMapper;
    using MeasurementCommon.Domain.Models;
    using MeasurementCommon.Domain.Models.Measurements;
    using MeasurementCommon.Service.Descriptors;
    using Sydabex.Core.Extensions;
    using Sydabex.Core.Infrastructure.Mapper;
    using Sydabex.Services.Descriptors.Orders.OrderParts;
    using Sydabex.Services.Models;
    using ServiceOrderCommon.Service.Services.ServiceOrders.Descriptors;

    public sealed class ObjectMapper : ISydabexMapper
    {
        #region Public Methods

        /// <summary>
        /// Registers every map on the given profile; descriptor, model and transfer maps are
        /// independent, so their order does not matter.
        /// </summary>
        public void Register(IProfileExpression cfg)
        {
            Descriptors(cfg);
            Models(cfg);
            DataTransferObjects(cfg);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// AutoMapper's configuration check reports destination members that have no source match
        /// unless they are ignored, so those members are listed here. The order-part map also
        /// clamps two values. A quantity below 1 becomes 1, so 0 or -3 maps to 1. A discount below
        /// 0 becomes 0, so -5 maps to 0.
        /// </summary>
        private static void Descriptors(IProfileExpression cfg)
        {
            // The same add descriptor has maps to two different upsert descriptors, so one request
            // can fill both kinds of upsert.
            cfg.CreateMap<AddAuxiliaryToolsDescriptor, UpsertAuxiliaryMeasurementToolsDescriptor>();
            cfg.CreateMap<AddAuxiliaryToolsDescriptor, UpsertAuxiliaryToolSelectionsDescriptor>();
            // This maps an upsert descriptor into a measurement tool view. With the Models maps,
            // that view can then become a search model or a tool model.
            cfg.CreateMap<UpsertAuxiliaryMeasurementToolsDescriptor, Sydabex.Core.Lib.Models.Measurements.MeasurementToolView>();
            // ParameterId and ServiceOrderItemId are not on the source and must be set by the
            // caller after mapping.
            cfg.CreateMap<UpsertToolSelectionDescriptor, UpsertEmployeeToolSelectionDescriptor>()
                .ForMember(d => d.ParameterId, m => m.Ignore())
                .ForMember(d => d.ServiceOrderItemId, m => m.Ignore());

            // Keys, the owning order item, concurrency and tracking flags are ignored so that an
            // update descriptor only overwrites tool data and never changes identity or
            // change-tracking state.
            cfg.CreateMap<MeasurementToolUpdateDescriptor, Sydabex.Entities.Measurements.MeasurementTool>()
                .ForMember(d => d.ServiceOrderItem, mo => mo.Ignore())
                .ForMember(d => d.Measurements, mo => mo.Ignore())
                .ForMember(d => d.DataVersion, mo => mo.Ignore())
                .ForMember(d => d.ServiceOrderItemId, mo => mo.Ignore())
                .ForMember(d => d.Id, mo => mo.Ignore())
                .ForMember(d => d.IsDirty, mo => mo.Ignore())
                .ForMember(d => d.UniqueId, mo => mo.Ignore())
                .ForMember(d => d.IsLocallyAdded, mo => mo.Ignore())
                .ForMember(d => d.IsAuxiliary, mo => mo.Ignore())
                .TemporaryIgnored(d => d.ToolSite)
                .TemporaryIgnored(d => d.ToolRoom)
                .TemporaryIgnored(d => d.ToolStation)
                .TemporaryIgnored(d => d.ToolLocation);

            // The change descriptor is copied by member name onto the tool model, with no member
            // ignored or converted.
            cfg.CreateMap<ChangeToolDescriptor, MeasurementToolModel>();

            // Order, item and key links are ignored so a new part gets its identity and parent
            // from the caller, not from the descriptor.
            cfg.CreateMap<AddOrderPartDescriptor, Sydabex.Entities.Orders.ServiceOrderItemPart>()
                .ForMember(d => d.ServiceOrderItem, mo => mo.Ignore())
                .ForMember(d => d.ServiceOrder, mo => mo.Ignore())
                .ForMember(d => d.ServiceOrderItemId, mo => mo.Ignore())
                .ForMember(d => d.Id, mo => mo.Ignore())
                .ForMember(d => d.UniqueId, mo => mo.Ignore())
                .ForMember(d => d.IsLocallyAdded, mo => mo.Ignore())
                .ForMember(d => d.DataVersion, mo => mo.Ignore())
                .ForMember(d => d.IsDirty, mo => mo.Ignore())
                .ForMember(d => d.Quantity, mo => mo.MapFrom(item => item.Quantity < 1 ? 1 : item.Quantity))
                .ForMember(d => d.Discount, mo => mo.MapFrom(item => item.Discount < 0 ? 0 : item.Discount));

            // A name-for-name copy between two service-level descriptors.
            cfg.CreateMap<UpdateServiceLevelDescriptor, ApplyServiceLevelDescriptor>();
        }
        /// <summary>
        /// Maps view types to model types and between two view types that share a name but live in
        /// different namespaces.
        /// </summary>
        private static void Models(IProfileExpression cfg)
        {
            // ErrorMessage is ignored, so the search model keeps whatever value it already has for
            // that member after mapping.
            cfg.CreateMap<Sydabex.Core.Lib.Models.Measurements.MeasurementToolView, Sydabex.Core.Lib.Models.Measurements.MeasurementToolSearchModel>()
                .ForMember(dest => dest.ErrorMessage, mo => mo.Ignore());
            cfg.CreateMap<Sydabex.Core.Lib.Models.Measurements.MeasurementToolView, MeasurementToolModel>();

            // The source and destination share the name ServiceOrderProcessView, so full
            // namespaces tell them apart. ClientSiteId is ignored and is not filled from the
            // source.
            cfg.CreateMap<Sydabex.Data.Views.Orders.ServiceOrderProcessView, ServiceOrderCommon.Storage.Repositories.Orders.Views.Order.ServiceOrderProcessView>()
                .ForMember(item => item.ClientSiteId, mo => mo.Ignore());

            // Environment factors are copied onto measurement condition factors by matching member
            // names.
            cfg.CreateMap<EnvironmentFactor, MeasurementConditionFactor>();
        }
        /// <summary>
        /// Only the order item task pricing view has a transfer-object map in this group.
        /// </summary>
        private static void DataTransferObjects(IProfileExpression cfg)
        {
            cfg.CreateMap<Sydabex.Core.Lib.Models.OrderItemTaskPricingView, Sydabex.Core.DataTransfer.ServiceOrderItems.Tasks.OrderItemTaskPricingDTO>();
        }

        #endregion
    }
}
