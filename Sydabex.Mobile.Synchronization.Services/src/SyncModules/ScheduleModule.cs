/*
 * Downloads six kinds of schedule records in turn, each through the inherited ExecuteAsync. Each
 * call gets a fetch delegate over the schedule service and two values built from that step's
 * endpoint path. Sync reports a progress message and then awaits that step before it starts the
 * next, so requests go out in the order shown. An exception from any step ends the run before the
 * later steps. The descriptor supplies the token and domain that every fetch passes to the
 * service.
 */
using Sydabex.Mobile.Synchronization.Domain.Models.Schedules;
using Sydabex.Mobile.Synchronization.Services.Descriptors;
using Sydabex.Mobile.Synchronization.Services.Extensions;
using Sydabex.Mobile.Synchronization.Services.Queuing;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Interfaces;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Models;
using Sydabex.Mobile.Synchronization.Services.SyncModules.Base;
using Sydabex.Mobile.Synchronization.Storage.Persistance.Uow;
using Sydabex.Sync.Models.Responses.Schedules;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Synchronization.Services.SyncModules
{
	/// <summary>
	/// Holds only injected services of its own; the unit of work and the queue manager are handed
	/// to the base class.
	/// </summary>
	internal class ScheduleModule : BaseSyncModule, ISyncModule
	{
		private readonly IScheduleService _scheduleService;
		private readonly IAssetService _assetService;

		/// <summary>
		/// The unit of work and queue manager go to the base constructor, and the two services are
		/// stored in fields.
		/// </summary>
		public ScheduleModule(IScheduleService scheduleService, ISyncUnitOfWork uow, IAssetService assetService,
			ISynchronizationQueueManager syncService) : base(uow, syncService)
		{
			_scheduleService = scheduleService;
			_assetService = assetService;
		}

		/// <summary>
		/// onSyncing must not be null, because it is invoked directly before each step and a null
		/// delegate throws a NullReferenceException. The caller's cancellationToken is passed to
		/// every ExecuteAsync call.
		/// </summary>
		public async Task Sync(SyncModuleDescriptor descriptor, Action<string> onSyncing,
			CancellationToken cancellationToken = default)
		{
			onSyncing.Invoke("Downloading ServiceSchedules...");
			// Each step pairs a domain model with its response type. The endpoint string is
			// written twice, once through NeedRequestDataSeparately and once through
			// ParticipateInInternalSync, so renaming an endpoint means changing both. The delegate
			// reads descriptor.Token and descriptor.Domain when it runs, not when it is created.
			await ExecuteAsync<ServiceSchedule, ServiceScheduleResponse>(descriptor,
				async (SyncRequest request, CancellationToken token) =>
					await _scheduleService.GetServiceSchedulesAsync(request, descriptor.Token, descriptor.Domain),
				"api/sync/Schedules".NeedRequestDataSeparately(), "api/sync/Schedules".ParticipateInInternalSync(),
				cancellationToken: cancellationToken);

			onSyncing.Invoke("Downloading Schedule Category...");
			await ExecuteAsync<ScheduleCategory, ScheduleCategoryResponse>(descriptor,
				async (SyncRequest request, CancellationToken token) =>
					await _scheduleService.GetScheduleCategoriesAsync(request, descriptor.Token, descriptor.Domain),
				"api/sync/ScheduleCategories".NeedRequestDataSeparately(),
				"api/sync/ScheduleCategories".ParticipateInInternalSync(),
				cancellationToken: cancellationToken);

			onSyncing.Invoke("Downloading ServiceScheduleSegments...");
			await ExecuteAsync<ServiceScheduleSegment, ServiceScheduleSegmentResponse>(descriptor,
				async (SyncRequest request, CancellationToken token) =>
					await _scheduleService.GetServiceScheduleSegmentsAsync(request, descriptor.Token, descriptor.Domain),
				"api/sync/ScheduleSegments".NeedRequestDataSeparately(),
				"api/sync/ScheduleSegments".ParticipateInInternalSync(), cancellationToken: cancellationToken);

			onSyncing.Invoke("Downloading ServiceScheduleOptions...");
			await ExecuteAsync<ServiceScheduleOption, ServiceScheduleOptionResponse>(descriptor,
				async (SyncRequest request, CancellationToken token) =>
					await _scheduleService.GetServiceScheduleOptionsAsync(request, descriptor.Token, descriptor.Domain),
				"api/sync/ScheduleOptions".NeedRequestDataSeparately(),
				"api/sync/ScheduleOptions".ParticipateInInternalSync(), cancellationToken: cancellationToken);

			onSyncing.Invoke("Downloading AssetServiceSchedules...");
			// Asset schedules are requested after the four ServiceSchedule-related steps and
			// before segment employees, since each earlier step is awaited first.
			await ExecuteAsync<AssetServiceSchedule, AssetServiceScheduleResponse>(descriptor,
				async (SyncRequest request, CancellationToken token) =>
					await _scheduleService.GetAssetServiceSchedulesAsync(request, descriptor.Token, descriptor.Domain),
				"api/sync/AssetSchedules".NeedRequestDataSeparately(), "api/sync/AssetSchedules".ParticipateInInternalSync(),
				cancellationToken: cancellationToken);

			onSyncing.Invoke("Downloading SegmentEmployees...");
			// This is the last step: once it finishes without throwing, the task returned by Sync
			// completes.
			await ExecuteAsync<SegmentEmployee, SegmentEmployeeResponse>(descriptor,
				async (SyncRequest request, CancellationToken token) =>
					await _scheduleService.GetSegmentEmployeesAsync(request, descriptor.Token, descriptor.Domain),
				"api/sync/SegmentEmployees".NeedRequestDataSeparately(),
				"api/sync/SegmentEmployees".ParticipateInInternalSync(), cancellationToken: cancellationToken);
		}
	}
}
