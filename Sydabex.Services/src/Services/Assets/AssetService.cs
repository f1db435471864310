/*
 * Computes and stores next-service data for asset service records, and also offers asset lookups
 * and asset creation. All work goes through the shared unit of work: repositories load views or
 * entities, ScheduleUtil derives due and next-service dates from a record's due view and the
 * segments of its schedule, and CompleteAsync saves tracked changes. UpdateAsrSegmentAsync
 * reassigns a record's segment and its due date through GetAssetItemDueDateAsync, saves, and only
 * then calls CalculateNextServiceAsync, which queries the record's due view from the repository.
 * The batch path loads due views and segments once for all records and matches them per record in
 * memory.
 */
namespace Sydabex.Services.Services.Assets
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;
    using Sydabex.Core.DependencyInjection;
    using Sydabex.Core.Exceptions;
    using Sydabex.Core.Interfaces;
    using Sydabex.Core.Lib.Enums;
    using Sydabex.Core.Lib.Extensions;
    using Sydabex.Core.Lib.Utils;
    using Sydabex.Core.Shared.Views;
    using Sydabex.Data.Persistence.Uow;
    using Sydabex.Data.Views.Assets;
    using Sydabex.Entities.Assets;
    using Sydabex.Localization.Properties;
    using Sydabex.Services.Descriptors.Assets;
    using Sydabex.Services.Models;
    using Sydabex.Services.Services.Assets.Interfaces;

    internal sealed class AssetService : IAssetService
    {
        /// <summary>
        /// Supplies the current company id for schedule permission checks, info-block lookups and
        /// new asset ownership, and the employee id stamped on new assets.
        /// </summary>
        private readonly ISydabexContext _sydabexContext;
        /// <summary>
        /// Gives every method its repositories and CompleteAsync, which each writing method calls
        /// to save its changes.
        /// </summary>
        private readonly IUnitOfWork _uow;

        public AssetService(
            ISydabexContext sydabexContext,
            IUnitOfWork uow)
        {
            _sydabexContext = sydabexContext;
            _uow = uow;
        }

        /// <summary>
        /// Answered by one repository query; nothing here is read or changed.
        /// </summary>
        public async Task<bool> GetAssetServiceRecordForwardNextServiceAsync(int assetServiceRecordId)
        {
            return await _uow.AssetServiceRecordRepository.GetAssetServiceRecordForwardNextServiceAsync(assetServiceRecordId);
        }

        public async Task<List<ClientAssetView>> GetClientAssetViewsAsync(int clientCompanyId, string search)
        {
            return await _uow.AssetRepository.GetClientAssetViewsAsync(clientCompanyId, search);
        }

        public async Task<List<ClientAssetView>> GetClientAssetAgreementViewsAsync(int clientCompanyId, string search)
        {
            return await _uow.AssetRepository.GetClientAssetAgreementViewsAsync(clientCompanyId, search);
        }

        /// <summary>
        /// Returns an empty list when either the due view for the order item or its schedule
        /// segment cannot be found. Otherwise it projects due records from the schedule's segments
        /// and keeps only those with a next service date. If none has one, a single entry naming
        /// the record's current segment with no date is returned, so the result is never empty once
        /// both lookups succeed.
        /// </summary>
        public async Task<List<AssetServiceView>> GetAssetServiceViewsAsync(int serviceOrderItemId)
        {
            var assetServiceRecordDueView = await _uow.ServiceOrderItemRepository.GetAssetServiceRecordDueViewAsync(serviceOrderItemId);
            if (assetServiceRecordDueView == null)
            {
                return new List<AssetServiceView>();
            }

            var serviceScheduleSegment = await _uow.ServiceScheduleSegmentRepository.FindAsync(assetServiceRecordDueView.ServiceScheduleSegmentId);
            if (serviceScheduleSegment == null)
            {
                return new List<AssetServiceView>();
            }

            // Copied from the loaded segment onto the due view before the view reaches
            // ScheduleUtil, so the calculation uses this segment's interval, schedule and name.
            assetServiceRecordDueView.ServiceInterval = serviceScheduleSegment.ServiceInterval;
            assetServiceRecordDueView.OnSegmentId = serviceScheduleSegment.OnSegmentId;
            assetServiceRecordDueView.ServiceScheduleId = serviceScheduleSegment.ServiceScheduleId;
            assetServiceRecordDueView.SegmentName = serviceScheduleSegment.SegmentName;

            // Only the segments of the one schedule just copied onto the view are loaded.
            var assetSegmentDueViews = await _uow.ServiceScheduleSegmentRepository.GetAssetSegmentDueViewsAsync(new[]
            {
                assetServiceRecordDueView.ServiceScheduleId
            });

            ScheduleUtil.UpdateAssetServiceFromOrderItem(assetServiceRecordDueView);

            // Calculate Next Service
            var assetServiceViews = ScheduleUtil.CalculateAssetServiceDueRecords(assetServiceRecordDueView, assetSegmentDueViews)
                .Where(item => item.NextServiceDate.HasValue)
                .Select(item => new AssetServiceView
                {
                    SegmentId = item.ServiceScheduleSegmentId,
                    NextServiceDate = item.NextServiceDate.Value,
                    SegmentName = item.SegmentName
                })
                .ToList();

            if (assetServiceViews.Any())
            {
                return assetServiceViews;
            }

            // Fallback entry: SegmentId and SegmentName come from the record itself and
            // NextServiceDate is left unset.
            return new List<AssetServiceView>
            {
                new AssetServiceView
                {
                    SegmentId = assetServiceRecordDueView.ServiceScheduleSegmentId,
                    SegmentName = assetServiceRecordDueView.SegmentName
                }
            };
        }

        /// <summary>
        /// Recalculates, in one batch, the records whose original service order item is among the
        /// given ids; an empty result skips the batch and its save.
        /// </summary>
        public async Task UpdateAsrNextServiceByServiceOrderItemsAsync(int[] serviceOrderItemIds)
        {
            var assetServiceRecords = await _uow.ServiceOrderItemRepository.GetAssetServiceRecordsByOriginalServiceOrderItemsAsync(serviceOrderItemIds);

            if (assetServiceRecords.Empty())
            {
                return;
            }

            await UpdateAsrNextServiceByAssetServiceRecordsAsync(assetServiceRecords);
        }

        /// <summary>
        /// Moves one record to a new schedule segment, or clears its segment when the id is null,
        /// zero or negative or no segment view is found for it, and returns the resulting state.
        /// Returns null with no changes when the current company may not change this record's
        /// schedule.
        /// </summary>
        public async Task<AssetServiceRecordUpdateModel> UpdateAsrSegmentAsync(int assetServiceRecordId, int? serviceScheduleSegmentId)
        {
            var asrInfo = await _uow.AssetServiceRecordRepository.GetAssetServiceRecordInfoViewAsync(assetServiceRecordId);

            if (!asrInfo.CanChangeSchedule(_sydabexContext.CompanyId))
            {
                return null;
            }

            var asr = await _uow.AssetServiceRecordRepository.FindAsync(assetServiceRecordId);
            var serviceOrderItem = asrInfo.ServiceOrderItemId == null ? null : await _uow.ServiceOrderItemRepository.FindAsync(asrInfo.ServiceOrderItemId.Value);
            // The effective service date is the order item's completion time when that is present,
            // else the record's own service date; it is the base for the due-date rule and is
            // written back to the record below.
            DateTime? serviceDate = serviceOrderItem?.CompletedOn ?? asr.ServiceDate;

            var segment = serviceScheduleSegmentId > 0 ? await _uow.ServiceScheduleSegmentRepository.GetScheduleSegmentUpdateViewAsync(serviceScheduleSegmentId.Value) : null;
            if (segment != null)
            {
                // The due date is recomputed only when the segment actually changes; choosing the
                // same segment keeps the stored due date but still refreshes names and next
                // service below.
                if (asr.ServiceScheduleSegmentId != segment.ScheduleSegmentId)
                {
                    DateTime? dueDate = null;
                    if (segment.ScheduleInterval != ScheduleInterval.OneTime)
                    {
                        dueDate = await GetAssetItemDueDateAsync(asr.AssetId, segment.ScheduleSegmentId, segment.OriginalDueDateBasedOn, serviceDate, segment.PastDueGracePeriod, segment.DaysAfterDue, asr.Id);
                    }

                    // The due date is never earlier than the service date. A lifted comparison
                    // with a null operand is false, so a one-time segment (dueDate null) falls
                    // back to the effective service date.
                    asr.DueDate = dueDate > serviceDate ? dueDate : serviceDate;
                }

                // Runs for both a changed and an unchanged segment, so schedule and segment names
                // are refreshed either way.
                asr.UpdateSegment(segment.ScheduleSegmentId, segment.ScheduleName, segment.SegmentName);
                asr.ServiceDate = serviceDate;
                // Saved here before CalculateNextServiceAsync, which loads the record's due view
                // through the repository rather than reading this tracked entity, so the query
                // sees the new segment.
                await _uow.CompleteAsync();
                // With no service date, the next-service fields on the record and the order item
                // are left as they were.
                if (serviceDate.HasValue)
                {
                    var assetSegmentDueRecordView = await CalculateNextServiceAsync(asr);
                    // A null result (one-time interval or no due view) passes null for all three
                    // next-service values.
                    asr.UpdateNextService(assetSegmentDueRecordView?.NextServiceDate, assetSegmentDueRecordView?.SegmentName, assetSegmentDueRecordView?.ServiceLevelCode);
                    if (serviceOrderItem != null)
                    {
                        serviceOrderItem.UpdateNextService(assetSegmentDueRecordView?.NextServiceDate, assetSegmentDueRecordView?.SegmentName, assetSegmentDueRecordView?.ServiceLevelCode);
                    }
                }
            }
            else
            {
                // Clearing the segment also resets the order item's next service when there is
                // one; the due date is not touched in this branch.
                asr.ResetSegment();
                if (serviceOrderItem != null)
                {
                    serviceOrderItem.ResetNextService();
                }
            }

            // Second save, covering the next-service updates or the reset.
            await _uow.CompleteAsync();
            // ScheduleInterval is null in the model whenever the segment was cleared.
            return new AssetServiceRecordUpdateModel
            {
                AssetServiceRecordId = asr.Id,
                AssetId = asr.AssetId,
                ServiceOrderItemId = asrInfo.ServiceOrderItemId,
                NextServiceDate = asr.NextServiceDate,
                ServiceScheduleSegmentId = asr.ServiceScheduleSegmentId,
                ScheduleInterval = segment?.ScheduleInterval,
                NextServiceLevel = asr.NextServiceLevel,
                ForwardSegmentId = asr.ForwardSegmentId,
                DueDate = asr.DueDate
            };
        }

        /// <summary>
        /// Picks the segment's due-date rule: the created date shifted by the grace period and days
        /// after due, the created date cut to midnight, or, for any other rule, a date kept per
        /// asset and segment in the schedule repository. A null createdDate gives null in the
        /// midnight case.
        /// </summary>
        public async Task<DateTime?> GetAssetItemDueDateAsync(int assetId, int scheduleSegmentId, OriginalDueDateBasedOn originalDueDateBasedOn, DateTime? createdDate, PastDueGracePeriod pastDueGracePeriod, int daysAfterDue, int assetServiceRecordId)
        {
            switch (originalDueDateBasedOn)
            {
                case OriginalDueDateBasedOn.DateCreatedPlusIntervalPlusTolerance:
                    return ScheduleUtil.ShiftDueDateInSchedule(createdDate, pastDueGracePeriod, daysAfterDue);
                case OriginalDueDateBasedOn.DateCreatedPlusIntervalMidnight:
                    return createdDate?.Date;
                default:
                    return await _uow.AssetServiceScheduleRepository.GetAssetItemDueDateAsync(assetId, scheduleSegmentId, assetServiceRecordId);
            }
        }

        /// <summary>
        /// Returns null when the record has no due view or a one-time interval; otherwise loads
        /// every segment of the record's schedule and lets ScheduleUtil pick the next service.
        /// </summary>
        public async Task<AssetSegmentDueRecordView> CalculateNextServiceAsync(AssetServiceRecord assetServiceRecord)
        {
            var assetServiceRecordDueViews = await _uow.AssetServiceRecordRepository.GetAssetServiceRecordDueViewsAsync(new[]
            {
                assetServiceRecord.Id
            });

            var dueView = assetServiceRecordDueViews.FirstOrDefault();
            if (dueView == null || dueView.ServiceInterval == ScheduleInterval.OneTime)
            {
                return null;
            }

            // Getting existing Segments
            var assetSegmentDueViews = await _uow.ServiceScheduleSegmentRepository.GetAssetSegmentDueViewsAsync(new[]
            {
                dueView.ServiceScheduleId
            });

            return ScheduleUtil.CalculateAssetNextService(dueView, assetSegmentDueViews);
        }

        /// <summary>
        /// Loads, in two queries before the loop, the due views of all records and the segments of
        /// every schedule they use. Records without a segment add no schedule id, and Distinct
        /// removes schedule ids shared by several segments.
        /// </summary>
        private async Task UpdateAsrNextServiceByAssetServiceRecordsAsync(IReadOnlyCollection<AssetServiceRecord> assetServiceRecords)
        {
            int[] assetServiceRecordIds = assetServiceRecords
                .Select(item => item.Id)
                .ToArray();

            int[] serviceScheduleSegmentIds = assetServiceRecords
                .Where(item => item.ServiceScheduleSegmentId.HasValue)
                .Select(item => item.ServiceScheduleSegmentId.Value)
                .ToArray();

            var scheduleSegmentDictionary = await _uow.ServiceScheduleSegmentRepository.GetServiceScheduleIdsDictionaryAsync(serviceScheduleSegmentIds);

            var serviceScheduleIds = scheduleSegmentDictionary
                .Select(item => item.Value)
                .Distinct()
                .ToArray();

            var assetServiceRecordDueViews = await _uow.AssetServiceRecordRepository.GetAssetServiceRecordDueViewsAsync(assetServiceRecordIds);

            // Getting existing Segments
            var assetSegmentDueViews = await _uow.ServiceScheduleSegmentRepository.GetAssetSegmentDueViewsAsync(serviceScheduleIds);

            // Records with no matching due view or a one-time interval are skipped and keep their
            // current next service.
            foreach (var assetServiceRecord in assetServiceRecords)
            {
                // Searching
                var dueView = assetServiceRecordDueViews.FirstOrDefault(item => item.Id == assetServiceRecord.Id);
                if (dueView == null || dueView.ServiceInterval == ScheduleInterval.OneTime)
                {
                    continue;
                }

                // Taken before the view is passed to UpdateAssetServiceFromOrderItem, so that call
                // cannot change which records count as forward.
                bool isForward = dueView.IsForward();

                ScheduleUtil.UpdateAssetServiceFromOrderItem(dueView);

                // Calculate Next Service
                if (!isForward)
                {
                    var filteredSegments = assetSegmentDueViews.Where(item => item.ServiceScheduleId == dueView.ServiceScheduleId).ToList();
                    var assetSegmentDueRecordView = ScheduleUtil.CalculateAssetServiceDueRecords(dueView, filteredSegments).FirstOrDefault();
                    assetServiceRecord.UpdateNextService(assetSegmentDueRecordView?.NextServiceDate, assetSegmentDueRecordView?.SegmentName, assetSegmentDueRecordView?.ServiceLevelCode);
                }
            }

            // One save covers every record updated in the loop.
            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Creates and saves an asset of the Asset record type, activated on today's local date and
        /// owned by the current company and employee; the saved entity is returned.
        /// </summary>
        public async Task<Asset> CreateNewAssetAsync(AddAssetDescriptor addAssetDescriptor)
        {
            var asset = new Asset
            {
                RecordType = AssetRecordType.Asset,
                ProductId = addAssetDescriptor.ProductId,
                SerialNumber = addAssetDescriptor.SerialNumber,
                AssetTag = addAssetDescriptor.AssetTag,
                AssetUser = addAssetDescriptor.AssetUser,
                SiteId = addAssetDescriptor.SiteId,
                AssetName = addAssetDescriptor.AssetName,
                AssetDescription = addAssetDescriptor.AssetDescription,
                AssetMaker = addAssetDescriptor.AssetMaker,
                ActivationDate = DateTime.Today,
                CreatedByCompanyId = _sydabexContext.CompanyId,
                CreatedById = _sydabexContext.EmployeeId
            };

            _uow.AssetRepository.Add(asset);
            await _uow.CompleteAsync();
            return asset;
        }

        public async Task<AssetInfoBlock> GetAssetInfoBlockViewAsync(int assetId)
        {
            return await _uow.AssetRepository.GetAssetInfoBlockViewAsync(assetId, _sydabexContext.CompanyId);
        }

        /// <summary>
        /// Returns null when the master agreement has no asset views for the client. Children are
        /// fetched for the asset ids of all views and all attached to the first view, which is the
        /// only one returned.
        /// </summary>
        public async Task<ClientAssetView> GetMasterAgreemntAssetViewAsync(int masterAgreementId, int clientCompanyId)
        {
            var views = await _uow.AssetRepository.GetMasterAgreementAssetAsync(masterAgreementId, clientCompanyId);

            if (!views.Any())
            {
                return null;
            }

            int[] parentAssetIds = views
                .Select(item => item.AssetId)
                .ToArray();

            // The component service is resolved from the container at call time rather than
            // injected.
            var childrenViews = await DependencyResolver.Resolve<IAssetSystemComponentService>().GetChildrenAssetViewsAsync(parentAssetIds, clientCompanyId);

            views.FirstOrDefault().ChildrenAssets = new ObservableCollection<ClientAssetView>(childrenViews);

            return views.FirstOrDefault();
        }
    }
}
