/*
 * Loads and saves the next-service choice for one asset service record. GetInitialDataViewAsync
 * gathers three things and packs them into a ChangeNextServiceView: the order item's asset service
 * views, the segments of the given schedule, and the record's forward flag. UpdateNextService puts
 * the user's choice into an AssetNextServiceDescriptor and wraps the service's reply in a
 * NextServiceUpdateResultView. Services are resolved from DependencyResolver on each call, so the
 * class keeps no state and the two methods can be called in any order.
 */
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Lib.Models;
using Sydabex.Mobile.DataViews.LabelReports;
using Sydabex.Services.Descriptors.Assets;
using Sydabex.Services.Services.Assets.Interfaces;
using Sydabex.Services.Services.Schedules.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Mvvm.Models.Measurements
{
    public class ChangeNextServiceModel : BaseModel
    {
        public async Task<ChangeNextServiceView> GetInitialDataViewAsync(int assetServiceRecordId, int serviceOrderItemId, int? serviceScheduleId)
        {
            var assetService = DependencyResolver.Resolve<IAssetService>();
            var scheduleService = DependencyResolver.Resolve<IServiceScheduleService>();
            var assetServiceViews = await assetService.GetAssetServiceViewsAsync(serviceOrderItemId);
            // When serviceScheduleId is null, no schedule lookup is made and the view gets an
            // empty segment list, so a record without a schedule can still be shown.
            var nextServiceTasks = serviceScheduleId == null ? new List<CoreListItem<string, int>>() : await scheduleService.GetScheduleSegmentsAsync(serviceScheduleId.Value);
            var isForward = await assetService.GetAssetServiceRecordForwardNextServiceAsync(assetServiceRecordId);

            return new ChangeNextServiceView(assetServiceViews, nextServiceTasks, assetServiceRecordId, isForward);
        }

        /// <summary>
        /// nextServiceDate and scheduleSegmentId are nullable and go into the descriptor as given,
        /// with no checks here.
        /// </summary>
        public async Task<NextServiceUpdateResultView> UpdateNextService(int serviceOrderItemId, int assetServiceRecordId, bool isForward, DateTime? nextServiceDate, int? scheduleSegmentId)
        {
            var assetServiceRecordService = DependencyResolver.Resolve<IAssetServiceRecordService>();
            var descriptor = new AssetNextServiceDescriptor
            {
                NextServiceDate = nextServiceDate,
                AssetServiceRecordId = assetServiceRecordId,
                IsForward = isForward,
                ScheduleSegmentId = scheduleSegmentId,
                ServiceOrderItemId = serviceOrderItemId
            };

            var result = await assetServiceRecordService.UpdateNextServiceAsync(descriptor);

            return NextServiceUpdateResultView.CreateResult(result);
        }
    }
}
