/*
 * Projects service order items into due views of their asset service records, with or without the
 * matching schedule segment's details. Both overloads first drop items whose record has no
 * schedule segment, and return deferred queries that Entity Framework translates and runs only
 * when enumerated. The overload taking a segment repository joins to its Source to fill the
 * interval, on-segment id, schedule id and segment name; the other leaves those fields at their
 * defaults.
 */
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Shared.Views;
using Sydabex.Data.Repositories.Interfaces.Schedules;
using Sydabex.Entities.Orders;
using System.Linq;

namespace Sydabex.Data.Extensions
{
    public static class AssetServiceRecordViewExtension
    {
        /// <summary>
        /// GroupJoin followed by SelectMany over the joined group behaves as an inner join: an item
        /// whose segment id has no row in repository.Source yields no view, and a segment id
        /// matching several rows would yield one view per row.
        /// </summary>
        public static IQueryable<AssetServiceRecordDueView> SelectAssetServiceRecordDueViews(this IQueryable<ServiceOrderItem> query, IServiceScheduleSegmentRepository repository)
        {
            // Filtering out null segment ids first is what lets the projection cast
            // ServiceScheduleSegmentId to int without a null value reaching the cast.
            return query
                .Where(item => item.AssetServiceRecord.ServiceScheduleSegmentId != null)
                .GroupJoin(repository.Source, serviceOrderItem => serviceOrderItem.AssetServiceRecord.ServiceScheduleSegmentId, serviceScheduleSegment => serviceScheduleSegment.Id,
                (serviceOrderItem, serviceScheduleSegmentJoin) => new { serviceOrderItem, serviceScheduleSegmentJoin })
                .SelectMany(x => x.serviceScheduleSegmentJoin,
                (h, serviceScheduleSegment) => new AssetServiceRecordDueView
            {
                Id = h.serviceOrderItem.AssetServiceRecordId,
                AssetId = h.serviceOrderItem.AssetServiceRecord.AssetId,
                ForwardSegmentId = h.serviceOrderItem.AssetServiceRecord.ForwardSegmentId,
                ServiceScheduleSegmentId = (int)h.serviceOrderItem.AssetServiceRecord.ServiceScheduleSegmentId,
                ServiceInterval = serviceScheduleSegment.ServiceInterval,
                OnSegmentId = serviceScheduleSegment.OnSegmentId,
                ServiceScheduleId = serviceScheduleSegment.ServiceScheduleId,
                SegmentName = serviceScheduleSegment.SegmentName,
                DueDate = h.serviceOrderItem.AssetServiceRecord.DueDate,
                ServiceDate = h.serviceOrderItem.AssetServiceRecord.ServiceDate,
                ResultStatus = h.serviceOrderItem.AssetServiceRecord.ResultStatus,
                AsFoundResult = h.serviceOrderItem.AssetServiceRecord.AsFoundResult,
                AsLeftResult = h.serviceOrderItem.AssetServiceRecord.AsLeftResult,
                ServiceOrderItemId = h.serviceOrderItem.Id,
                OrderStatus = h.serviceOrderItem.ServiceOrder.OrderStatus,
                ItemResultStatus = h.serviceOrderItem.ResultStatus,
                ItemAsFoundResult = h.serviceOrderItem.AsFoundResult,
                ItemAsLeftResult = h.serviceOrderItem.AsLeftResult,
                CompletedOn = h.serviceOrderItem.CompletedOn,
                NextServiceDate = h.serviceOrderItem.AssetServiceRecord.NextServiceDate,
                ForwardNextService = h.serviceOrderItem.AssetServiceRecord.ForwardNextService,
            });
        }

        /// <summary>
        /// Needs no repository and adds no join, so ServiceInterval, OnSegmentId, ServiceScheduleId
        /// and SegmentName keep their default values; callers needing them must use the overload
        /// that takes a repository.
        /// </summary>
        public static IQueryable<AssetServiceRecordDueView> SelectAssetServiceRecordDueViews(this IQueryable<ServiceOrderItem> query)
        {
            return query
                .Where(item => item.AssetServiceRecord.ServiceScheduleSegmentId != null)
                .Select(item => new AssetServiceRecordDueView
                {
                    Id = item.AssetServiceRecordId,
                    AssetId = item.AssetServiceRecord.AssetId,
                    ForwardSegmentId = item.AssetServiceRecord.ForwardSegmentId,
                    ServiceScheduleSegmentId = (int)item.AssetServiceRecord.ServiceScheduleSegmentId,
                    ServiceDate = item.AssetServiceRecord.ServiceDate,
                    ResultStatus = item.AssetServiceRecord.ResultStatus,
                    AsFoundResult = item.AssetServiceRecord.AsFoundResult,
                    AsLeftResult = item.AssetServiceRecord.AsLeftResult,
                    ServiceOrderItemId = item.Id,
                    OrderStatus = item.ServiceOrder.OrderStatus,
                    ItemResultStatus = item.ResultStatus,
                    ItemAsFoundResult = item.AsFoundResult,
                    ItemAsLeftResult = item.AsLeftResult,
                    CompletedOn = item.CompletedOn,
                    DueDate = item.AssetServiceRecord.DueDate,
                    NextServiceDate = item.AssetServiceRecord.NextServiceDate,
                    ForwardNextService = item.AssetServiceRecord.ForwardNextService,
                });
        }
    }
}
