/*
 * Updates single asset service records: their next-service data and free-text change fields such
 * as serial number, certificate number, asset tag and asset user. Each method loads through the
 * unit of work, edits the tracked entity and saves with CompleteAsync. UpdateNextServiceAsync also
 * updates the linked service order item, through an order item service resolved at call time,
 * before its final save.
 */
namespace Sydabex.Services.Services.Assets
{
    using System;
    using System.Threading.Tasks;
    using Sydabex.Core.DependencyInjection;
    using Sydabex.Core.Exceptions;
    using Sydabex.Core.Interfaces;
    using Sydabex.Data.Persistence.Uow;
    using Sydabex.Data.Views.Assets;
    using Sydabex.Data.Views.AssetServiceRecords;
    using Sydabex.Entities.Assets;
    using Sydabex.Entities.Orders;
    using Sydabex.Localization.Properties;
    using Sydabex.Services.Descriptors.Assets;
    using Sydabex.Services.Services.Assets.Interfaces;
    using Sydabex.Services.Services.Orders.Interfaces;

    internal sealed class AssetServiceRecordService : IAssetServiceRecordService
    {
        /// <summary>
        /// Its CompanyId decides whether the current company may change a record's schedule.
        /// </summary>
        private readonly ISydabexContext _sydabexContext;
        private readonly IUnitOfWork _uow;

        public AssetServiceRecordService(
            ISydabexContext sydabexContext,
            IUnitOfWork uow)
        {
            _sydabexContext = sydabexContext;
            _uow = uow;
        }

        public async Task<DateTime?> GetServiceDateAsync(int assetServiceRecordId)
        {
            return await _uow.AssetServiceRecordRepository.GetServiceDateAsync(assetServiceRecordId);
        }

        /// <summary>
        /// A forward request is refused with a business exception when the company may not change
        /// the schedule; non-forward requests go ahead either way. The record is then reset or
        /// given forward data, the order item gets the new date and task, and the record's next
        /// service is set from the descriptor before one save.
        /// </summary>
        public async Task<AssetServiceRecord> UpdateNextServiceAsync(AssetNextServiceDescriptor descriptor)
        {
            var asrInfo = await _uow.AssetServiceRecordRepository.GetAssetServiceRecordInfoViewAsync(descriptor.AssetServiceRecordId);

            if (!asrInfo.CanChangeSchedule(_sydabexContext.CompanyId) &&
                descriptor.IsForward)
            {
                throw new BusinessException(Resources.Exception_AssetTaskManagedByTheClient);
            }

            var assetServiceRecord = await _uow.AssetServiceRecordRepository.FindAsync(descriptor.AssetServiceRecordId);
            // With no segment id, segment name and service level are passed as null to every
            // update below.
            var segmentView = descriptor.ScheduleSegmentId == null ? null : await _uow.ServiceScheduleSegmentRepository.GetSegmentInformationViewAsync(descriptor.ScheduleSegmentId.Value);

            if (descriptor.IsNeedToResetNextService)
            {
                assetServiceRecord.ResetNextService();
            }
            else
            {
                assetServiceRecord.ForwardUpdateNextService(segmentView?.ScheduleSegmentId, descriptor.ForwardNextService, descriptor.NextServiceDate, segmentView?.SegmentName, segmentView?.ServiceLevelCode);
            }

            var orderItemService = DependencyResolver.Resolve<IOrderItemService>();

            await orderItemService.UpdateNextServiceDateAsync(descriptor.ServiceOrderItemId, descriptor.NextServiceDate);
            await orderItemService.UpdateNextServiceTaskAsync(descriptor.ServiceOrderItemId, segmentView?.SegmentName, segmentView?.ServiceLevelCode);

            // Runs after either branch, so the descriptor's date, segment name and service level
            // are applied even after a reset.
            assetServiceRecord.UpdateNextService(descriptor.NextServiceDate, segmentView?.SegmentName, segmentView?.ServiceLevelCode);

            await _uow.CompleteAsync();

            return assetServiceRecord;
        }

        public async Task<AssetServiceRecordCertificateView> GetAssetServiceRecordCertificateViewAsync(int assetServiceRecordId)
        {
            return await _uow.AssetServiceRecordRepository.GetAssetServiceRecordCertificateViewAsync(assetServiceRecordId);
        }

        /// <summary>
        /// When the repository returns no record, the method returns without saving; the three
        /// updates below follow the same pattern.
        /// </summary>
        public async Task UpdateSerialNumberChangeAsync(int assetServiceRecordId, string serialNumberChange)
        {
            var asr = await _uow.AssetServiceRecordRepository.FindAsync(assetServiceRecordId);

            if (asr == null)
            {
                return;
            }

            asr.SerialNumberChange = serialNumberChange;
            await _uow.CompleteAsync();
        }

        public async Task UpdateCertificateNumberAsync(int assetServiceRecordId, string certificateNumber)
        {
            var asr = await _uow.AssetServiceRecordRepository.FindAsync(assetServiceRecordId);

            if (asr == null)
            {
                return;
            }

            asr.CertificateNumber = certificateNumber;
            await _uow.CompleteAsync();
        }

        public async Task UpdateAssetTagChangeAsync(int assetServiceRecordId, string assetTagChange)
        {
            var asr = await _uow.AssetServiceRecordRepository.FindAsync(assetServiceRecordId);

            if (asr == null)
            {
                return;
            }

            asr.AssetTagChange = assetTagChange;
            await _uow.CompleteAsync();
        }

        public async Task UpdateAssetUserChangeAsync(int assetServiceRecordId, string assetUserChange)
        {
            var asr = await _uow.AssetServiceRecordRepository.FindAsync(assetServiceRecordId);

            if (asr == null)
            {
                return;
            }

            asr.AssetUserChange = assetUserChange;
            await _uow.CompleteAsync();
        }
    }
}
