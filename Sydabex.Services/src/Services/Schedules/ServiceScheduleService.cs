/*
 * Builds schedule and segment choices for a service order item, plus segment details and next-task
 * views for a schedule. GetSegmentListAsync and GetServiceScheduleViewsAsync both load the order
 * item and stop early unless the context's company is its client or vendor. They then gather
 * segments for the item's asset and add the item's own schedule when the loaded data lacks it.
 * GetScheduleListAsync builds on GetSegmentListAsync, and GetNextServiceTaskViewsAsync falls back
 * to the schedule's plain segments when it finds no next tasks.
 */
using Sydabex.Core.Helpers;
using Sydabex.Core.Interfaces;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Models;
using Sydabex.Core.Utils;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Views.Schedules;
using Sydabex.Services.Services.Schedules.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

#nullable enable

namespace Sydabex.Services.Services.Schedules
{
    internal sealed class ServiceScheduleService : IServiceScheduleService
    {
        private readonly ISydabexContext _sydabexContext;
        private readonly IUnitOfWork _uow;

        public ServiceScheduleService(ISydabexContext sydabexContext,
                                      IUnitOfWork uow)
        {
            _sydabexContext = sydabexContext;
            _uow = uow;          
        }

        public async Task<List<CoreListItem<string, int>>> GetScheduleSegmentsAsync(int serviceScheduleId)
        {
            var views = await _uow.ServiceScheduleSegmentRepository.GetSegmentLightViewsAsync(serviceScheduleId);
            // Each label is the segment name, a dash and the interval text from
            // ServiceIntervalModel, and the list is sorted by that label.
            return views.Select(item => new CoreListItem<string, int> 
            {
                Text = item.SegmentName + " - " + ServiceIntervalModel.IntervalText(item),
                Value = item.SegmentId
            })
            .OrderBy(item => item.Text)
            .ToList();
        }

        public async Task<List<CoreListItem<string, int>>> GetScheduleListAsync(int serviceOrderItemId)
        {
            var segmentsList = await GetSegmentListAsync(serviceOrderItemId);

            // Removes the placeholder with schedule id 0 that GetSegmentListAsync always puts
            // first, then keeps one entry per schedule, because several segments can belong to the
            // same schedule.
            var views = segmentsList.Where(item => item.ServiceScheduleId != 0)
                                    .DistinctBy(item => item.ServiceScheduleId);

            return views.Select(item => new CoreListItem<string, int> 
            {
                Value = item.ServiceScheduleId,
                Text = item.ScheduleName
            })
            .OrderBy(item => item.Text)
            .ToList();
        }

        public async Task<List<ScheduleSegmentShortInfo>> GetScheduleSegmentShortInfoListAsync(int serviceScheduleId)
        {
            return await _uow.ServiceScheduleSegmentRepository.GetScheduleSegmentShortInfoListAsync(serviceScheduleId);
        }

        public async Task<List<ScheduleSegmentItem>> GetSegmentListAsync(int serviceOrderItemId)
        {           
            // The first entry is a placeholder with schedule id 0, returned even when nothing else
            // is found, so callers always get at least one item; GetScheduleListAsync filters it
            // out.
            var segmentsList = new List<ScheduleSegmentItem>
            {
                new ScheduleSegmentItem { ServiceScheduleId = 0 }
            };

            var serviceOrderItem = await _uow.ServiceOrderItemRepository.GetServiceOrderItemForSegmentViewAsync(serviceOrderItemId);

            if (serviceOrderItem is null)
            {
                return segmentsList;
            }
            else if (serviceOrderItem.ClientCompanyId != _sydabexContext.CompanyId && serviceOrderItem.VendorCompanyId != _sydabexContext.CompanyId)
            {
                return segmentsList;
            }

            var segmentViews = await _uow.ServiceScheduleSegmentRepository.GetScheduleSegmentItemsAsync(serviceOrderItem.AssetId, 
                                                                                                        serviceOrderItem.ClientIsSponsored);

            // When the item refers to an agreement asset, that asset's segments are merged in with
            // Union, which drops duplicates according to the element type's equality.
            if (serviceOrderItem.ServiceAgreementItemAssetId.HasValue)
            {
                var assetSegments = await _uow.ServiceScheduleSegmentRepository.GetScheduleSegmentItemsAsync(serviceOrderItem.ServiceAgreementItemAssetId.Value, 
                                                                                                             serviceOrderItem.ClientIsSponsored);

                segmentViews = segmentViews.Union(assetSegments).ToList();
            }

            segmentsList.AddRange(segmentViews);

            if (serviceOrderItem.ServiceScheduleSegmentId.HasValue)
            {
                // Adds the item's current schedule when its assigned segment is not among the
                // loaded segments, so an assignment the assets no longer offer still appears in
                // the list.
                if (serviceOrderItem.ServiceScheduleId.HasValue && segmentViews.All(item => item.ScheduleSegmentId != serviceOrderItem.ServiceScheduleSegmentId))
                {
                    segmentsList.Add(new ScheduleSegmentItem
                    {
                        ServiceScheduleId = serviceOrderItem.ServiceScheduleId.Value,
                        ScheduleName = serviceOrderItem.ScheduleName
                    });
                }
            }         

            return segmentsList;
        }

        public async Task<List<ServiceScheduleView>> GetServiceScheduleViewsAsync(int serviceOrderItemId)
        {
            var segmentsList = new List<ServiceScheduleView>();

            var serviceOrderItem = await _uow.ServiceOrderItemRepository.GetServiceOrderItemForSegmentViewAsync(serviceOrderItemId);

            if (serviceOrderItem is null)
            {
                return segmentsList;
            }
            else if (serviceOrderItem.ClientCompanyId != _sydabexContext.CompanyId && serviceOrderItem.VendorCompanyId != _sydabexContext.CompanyId)
            {
                return segmentsList;
            }

            // Unlike GetSegmentListAsync, this queries only the item's own asset and adds no
            // placeholder entry.
            var assetViews = await _uow.ServiceScheduleSegmentRepository.GetScheduleSegmentItemViewsAsync(serviceOrderItem.AssetId,
                                                                                                         serviceOrderItem.ClientIsSponsored);

            segmentsList.AddRange(assetViews);

            if (serviceOrderItem.ServiceScheduleSegmentId.HasValue)
            {
                // This check compares schedule ids, so the item's schedule is added only when none
                // of the loaded views already carries it.
                if (serviceOrderItem.ServiceScheduleId.HasValue && assetViews.All(item => item.ServiceScheduleId != serviceOrderItem.ServiceScheduleId))
                {
                    segmentsList.Add(new ServiceScheduleView
                    {
                        ServiceScheduleId = serviceOrderItem.ServiceScheduleId.Value,
                        ScheduleName = serviceOrderItem.ScheduleName
                    });
                }
            }

            return segmentsList;
        }

        public async Task<List<ServiceSegmentView>> GetServiceSegmentViewsAsync(int serviceScheduleId)
        {
            return await _uow.ServiceScheduleSegmentRepository.GetServiceSegmentViewsByScheduleIdAsync(serviceScheduleId);
        }

        public async Task<List<NextServiceTaskView>> GetNextServiceTaskViewsAsync(int serviceOrderItemId, int serviceScheduleId)
        {          
            // The order item is reduced to its asset id, which limits the next-task query for the
            // schedule to that asset.
            int assetId = await _uow.ServiceOrderItemRepository.GetAssetIdByServiceOrderItemIdAsync(serviceOrderItemId);

            var segments = await _uow.ServiceScheduleSegmentRepository.GetNextServiceTasksAsync(serviceScheduleId, assetId);

            // When the asset has no next tasks, the schedule's segment views are mapped to
            // next-task views with SydabexMapper, so callers get the schedule's segments rather
            // than an empty list.
            if (!segments.Any())
            {
                var serviceSegments = await _uow.ServiceScheduleSegmentRepository.GetServiceSegmentViewsByScheduleIdAsync(serviceScheduleId);
                segments = SydabexMapper.Map<List<ServiceSegmentView>, List<NextServiceTaskView>>(serviceSegments);
            }

            return segments;
        }
    }
}
