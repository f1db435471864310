/*
 * An AutoMapper profile that maps schedule segments and order items to views, and a process view
 * to an authorize model. Members not named in ForMember are filled by AutoMapper's same-name
 * convention.
 */
using ServiceOrderCommon.Domain.Models.Schedules;
using ServiceOrderCommon.Storage.Repositories.Orders.Views.Order;
using ServiceOrderCommon.Domain.Models.Orders;
using ServiceOrderCommon.Domain.Views.ServiceOrderItem;
using Sydabex.Core.Shared.Views;
using AutoMapper;
using ServiceOrderCommon.Storage.Repositories.Orders.Views.OrderItem;
using Sydabex.Core.Lib.Authorize.Models;

namespace ServiceOrderCommon.Service.Mapper
{
    public class MappingRegister : Profile
    {
        public MappingRegister()
        {
            // The segment's Id becomes SegmentId. ServiceLevelCode is flattened from the
            // ServiceLevel navigation, and the interval and weekday members are renamed.
            CreateMap<ServiceScheduleSegment, AssetSegmentDueView>()
                .ForMember(d => d.SegmentId, mo => mo.MapFrom(s => s.Id))
                .ForMember(d => d.ServiceLevelCode, mo => mo.MapFrom(s => s.ServiceLevel.ServiceLevelCode))
                .ForMember(d => d.IntervalType, mo => mo.MapFrom(s => s.ServiceInterval))
                .ForMember(d => d.OnWeekdays, mo => mo.MapFrom(s => s.OnWeekDays));

            CreateMap<ServiceOrderItem, ServiceOrderItemProcessView>()
                .ForMember(d => d.ServiceOrderItemId, mo => mo.MapFrom(s => s.Id));

            // OriginalOrderItemId and CompletedOn are mapped explicitly even though their names
            // already match.
            CreateMap<ServiceOrderItem, SubcontractorItemView>()
                .ForMember(d => d.SubcontractorOrderItemId, mo => mo.MapFrom(s => s.Id))
                .ForMember(d => d.OriginalOrderItemId, mo => mo.MapFrom(s => s.OriginalOrderItemId))
                .ForMember(d => d.CompletedOn, mo => mo.MapFrom(s => s.CompletedOn));

            // Asset and segment ids come from the AssetServiceRecord navigation, so it has to be
            // loaded for them to be filled.
            CreateMap<ServiceOrderItem, AssetSegmentView>()
                .ForMember(d => d.AssetId, mo => mo.MapFrom(s => s.AssetServiceRecord.AssetId))
                .ForMember(d => d.ScheduleSegmentId, mo => mo.MapFrom(s => s.AssetServiceRecord.ServiceScheduleSegmentId))
                .ForMember(d => d.ServiceOrderItemId, mo => mo.MapFrom(s => s.Id));

            // Relies entirely on matching member names.
            CreateMap<ServiceOrderProcessView, ServiceOrderAuthorizeModel>();
        }
    }
}
