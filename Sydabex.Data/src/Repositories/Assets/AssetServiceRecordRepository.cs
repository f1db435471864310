/*
 * Reads single asset service records by id and shapes them into small view objects for
 * certificates, next service, due dates and order details. Each method builds one LINQ query over
 * this repository's Source, often combined with the Source of sibling repositories reached through
 * the unit of work. No method writes. Methods ending in FirstAsync throw when the id matches no
 * record, while those ending in FirstOrDefaultAsync return a default instead.
 */
using Microsoft.EntityFrameworkCore;
using Sydabex.Data.Extensions;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Repositories.Interfaces.Assets;
using Sydabex.Data.Views.AssetServiceRecords;
using Sydabex.Entities.Assets;
using Sydabex.Entities.Companies;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Shared.Views;
using Sydabex.Data.Views.Assets;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Assets;

internal sealed class AssetServiceRecordRepository : Repository<AssetServiceRecord>, IAssetServiceRecordRepository
{
    /// <summary>
    /// Gives access to sibling repositories, such as the schedule segment and order item ones,
    /// whose queryable sources are joined into the queries below.
    /// </summary>
    private readonly IUnitOfWork _uow;

    public AssetServiceRecordRepository(IUnitOfWork uow, DatabaseContext context) : base(context)
    {
        _uow = uow;
    }

    /// <summary>
    /// Yields false both when the record's flag is false and when the query returns no row, since
    /// FirstOrDefaultAsync falls back to the default of bool.
    /// </summary>
    public async Task<bool> GetAssetServiceRecordForwardNextServiceAsync(int assetServiceRecordId)
    {
        return await GetEntityAsSource(assetServiceRecordId)
            .Select(item => item.ForwardNextService)
            .FirstOrDefaultAsync();
    }

    public async Task<AssetServiceRecordCertificateView> GetAssetServiceRecordCertificateViewAsync(int assetServiceRecordId)
    {
        // GroupJoin followed by SelectMany over DefaultIfEmpty forms a left outer join. A record
        // without a matching segment still yields one view, with ServiceScheduleId and
        // ScheduleVendorId left null. FirstAsync throws InvalidOperationException when no record
        // has the id.
        return await Source.Where(item => item.Id == assetServiceRecordId)
            .GroupJoin(_uow.ServiceScheduleSegmentRepository.Source, assetServiceRecord => assetServiceRecord.ServiceScheduleSegmentId, 
                serviceScheduleSegment => serviceScheduleSegment.Id, (assetServiceRecord, serviceScheduleSegmentJoin) => new
            {
                assetServiceRecord,
                serviceScheduleSegmentJoin
            }) .SelectMany(h => h.serviceScheduleSegmentJoin.DefaultIfEmpty(), (asr, serviceScheduleSegment) => new AssetServiceRecordCertificateView
            {
                ServiceScheduleSegmentId = asr.assetServiceRecord.ServiceScheduleSegmentId,
                ServiceScheduleId = serviceScheduleSegment == null ? null : serviceScheduleSegment.ServiceScheduleId,
                ScheduleVendorId = serviceScheduleSegment == null ? null : serviceScheduleSegment.ServiceSchedule.ClientVendorId,
                CompanyId = asr.assetServiceRecord.Asset.Site.CompanyId,
                AssetId = asr.assetServiceRecord.AssetId,
                AssetSerialNumber = asr.assetServiceRecord.SerialNumber,
                SerialNumberChange = asr.assetServiceRecord.SerialNumberChange,
                AssetTagChange = asr.assetServiceRecord.AssetTagChange,
                AssetUserChange = asr.assetServiceRecord.AssetUserChange,
                ForwardSegmentId = asr.assetServiceRecord.ForwardSegmentId,
                CertificateNumber = asr.assetServiceRecord.CertificateNumber,
                NextServiceLevel = asr.assetServiceRecord.NextServiceLevel
            }).FirstAsync();
    }

    public async Task<AssetNextServiceView?> GetAssetNextServiceViewAsync(int assetServiceRecordId)
    {
        // Returns null when no row comes back, so callers must check it before reading the
        // next-service fields.
        return await GetEntityAsSource(assetServiceRecordId).Select(item =>new AssetNextServiceView
        {
            NextServiceDate = item.NextServiceDate,
            NextServiceLevel = item.NextServiceLevel,
            NextServiceLevelCode = item.NextServiceLevelCode
        }).FirstOrDefaultAsync();
    }

    public async Task<List<AssetServiceRecordDueView>> GetAssetServiceRecordDueViewsAsync(int[] assetServiceRecordIds)
    {
        // Contains on the array becomes an SQL IN filter on order items, so only records with at
        // least one order item are reached. An empty array matches nothing. The projection into
        // views is left to SelectAssetServiceRecordDueViews.
        return await _uow.ServiceOrderItemRepository.Source.Where(item => assetServiceRecordIds.Contains(item.AssetServiceRecordId))
            .SelectAssetServiceRecordDueViews(_uow.ServiceScheduleSegmentRepository).ToListAsync();
    }

    /// <summary>
    /// Throws through FirstAsync when the id matches no record. Casting to int? and
    /// ServiceOrderStatus? makes FirstOrDefault give null for a record without order items, rather
    /// than 0 or the enum's zero value. ScheduleVendorCompanyId is likewise null when the record
    /// has no segment or no ClientVendor row matches the schedule's client vendor id.
    /// </summary>
    public async Task<AssetServiceRecordInfoView> GetAssetServiceRecordInfoViewAsync(int assetServiceRecordId)
    {
        // The order fields come from the record's latest order item, the schedule vendor from the
        // client vendor of the segment's schedule.
        return await _uow.AssetServiceRecordRepository.Source.Where(item => item.Id == assetServiceRecordId).Select(item =>
            new AssetServiceRecordInfoView
            {
                AsrId = item.Id,
                AssetId = item.AssetId,
                AssetCompanyId = item.Asset.Site.CompanyId,
                AssetSiteId = item.Asset.SiteId,
                CompanyIsSponsored = item.Asset.Site.Company.IsSponsored,
                CreatorCompanyId = item.Asset.CreatedByCompanyId,
                ServiceScheduleSegmentId = item.ServiceScheduleSegmentId,
                ServiceOrderItemId = item.ServiceOrderItems.OrderByDescending(orderItem => orderItem.Id).Select(orderItem => (int?)orderItem.Id).FirstOrDefault(),
                OrderStatus = item.ServiceOrderItems.OrderByDescending(orderItem => orderItem.Id).Select(orderItem => (ServiceOrderStatus?)orderItem.ServiceOrder.OrderStatus).FirstOrDefault(),
                VendorCompanyId = item.ServiceOrderItems.OrderByDescending(orderItem => orderItem.Id).Select(orderItem => (int?)orderItem.ServiceOrder.ClientVendor.VendorCompanyId).FirstOrDefault(),
                ScheduleVendorCompanyId = _uow.ServiceScheduleSegmentRepository.Source.Where(segment => segment.Id == item.ServiceScheduleSegmentId)
                    .SelectMany(segment => _context.Set<ClientVendor>().Where(clientVendor => clientVendor.Id == segment.ServiceSchedule.ClientVendorId))
                    .Select(clientVendor => (int?)clientVendor.VendorCompanyId).FirstOrDefault()
            }).FirstAsync();
    }

    /// <summary>
    /// When no record has this id, FirstOrDefaultAsync yields the default of ServiceDate's type
    /// instead of throwing.
    /// </summary>
    public async Task<DateTime?> GetServiceDateAsync(int assetServiceRecordId)
    {
        return await _uow.AssetServiceRecordRepository.Source.Where(item => item.Id == assetServiceRecordId)
            .Select(item => item.ServiceDate).FirstOrDefaultAsync();
    }
}
