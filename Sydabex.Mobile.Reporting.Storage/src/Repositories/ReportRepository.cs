/*
 * Answers read-only report queries against the local reporting database for one service order, its
 * child orders, or a chosen set of order items, and returns flat view rows for report rendering.
 * Large joins are raw SQL run through the unit of work. Item-id arrays are spliced into IN lists,
 * and three shared SQL templates receive an order-based or item-based WHERE clause at {0}. Simpler
 * lookups are LINQ over the unit of work's repositories. Some results feed later calls: item ids
 * from GetServiceOrderItemIdsAsync fit the item-based overloads, and task ids fit
 * GetServiceOrderItemFieldViewsByTasksAsync. The only instance state is the unit of work passed to
 * the constructor.
 */
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Entities;
using Sydabex.Core.Lib;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Shared.Reports.Views;
using Sydabex.Data.Views.Orders;
using ServiceOrderItemFieldView = Sydabex.Report.Views.ServiceOrderItemFieldView;
using Sydabex.Mobile.Reporting.Domain.Models;
using Sydabex.Mobile.Reporting.Domain.Models.Companies;
using Sydabex.Mobile.Reporting.Domain.Models.Measurements;
using Sydabex.Mobile.Reporting.Domain.Models.Orders;
using Sydabex.Mobile.Reporting.Domain.Models.Reports;
using Sydabex.Mobile.Reporting.Storage.Persistance.Uow;
using Sydabex.Mobile.Reporting.Storage.Repositories.Interfaces;
using Sydabex.Mobile.Reporting.Storage.Views;
using Sydabex.Report.Datasets;
using Sydabex.Report.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Reporting.Storage.Repositories
{
    /// <summary>
    /// Read-only queries over the local reporting database that feed certificate and order report
    /// generation. Large views use raw SQL through the unit of work, and simpler lookups use LINQ.
    /// </summary>
    internal sealed class ReportRepository : IReportRepository
    {
        #region Constructors

        /// <summary>
        /// The unit of work supplies both the LINQ repositories and the raw SQL helpers used in
        /// this class.
        /// </summary>
        public ReportRepository(IReportingUnitOfWork uow)
        {
            // The argument is stored without a check. Every query method reads _uow, so a null
            // unit of work shows up as a NullReferenceException at the first query, not here.
            _uow = uow;
        }

        #endregion

        #region Implementation of IReportRepository
        /// <summary>
        /// Returns all notes on the order, with ServiceOrderNoteType exposed as Type.
        /// </summary>
        public async Task<List<ServiceOrderNoteView>> GetServiceOrderNotesAsync(int serviceOrderId)
        {
            // Only the Owner, Date, ShortMessage and Message columns keep their names, and
            // ServiceOrderNoteType is renamed to match the view. The filter tests ServiceOrderId
            // alone, so notes on child orders (ParentOrderId) are not included. There is no ORDER
            // BY, so notes come back in whatever order the database returns them, and a caller
            // that wants them by Date has to sort them.
            var sqlByOrder =
            @"SELECT
            [Owner] as [Owner],
            [Date] as [Date],
            ShortMessage as ShortMessage,
            [Message] as [Message],
            ServiceOrderNoteType as [Type]
            FROM ServiceOrderNote WHERE ServiceOrderId = @ServiceOrderId";

            // The anonymous object's ServiceOrderId property fills the @ServiceOrderId
            // placeholder, so the id is bound as a value and is not written into the SQL text.
            return await _uow.QueryAsync<ServiceOrderNoteView>(sqlByOrder, new { ServiceOrderId = serviceOrderId });
        }

        /// <summary>
        /// Returns the distinct ids of live items that carry at least one task whose service level
        /// is bound to the report definition through ReportPreference. Items on the order and on
        /// its child orders (ParentOrderId) both count. Items marked DoNotComplete or flagged
        /// deleted are left out.
        /// </summary>
        public async Task<int[]> GetServiceOrderItemIdsAsync(int serviceOrderId, int reportDefinitionId)
        {
            // DISTINCT is needed because one item with several matching tasks would otherwise come
            // back once per task.
            var query = @"SELECT DISTINCT soi.Id
            FROM ReportPreference as rp
            JOIN ServiceTask as st on rp.ServiceLevelId = st.ServiceLevelId
            JOIN ServiceOrderItemTask as soit on st.Id = soit.ServiceTaskId
            JOIN ServiceOrderItem as soi on soit.ServiceOrderItemId = soi.Id
            JOIN ServiceOrder as so on soi.ServiceOrderId = so.Id

            WHERE rp.ReportDefinitionId = @ReportDefinitionId
            AND (so.Id = @ServiceOrderId OR so.ParentOrderId = @ServiceOrderId)
            AND soi.WorkStatus <> @WorkStatus
            AND soi.IsDeleted = 0";

            // WorkStatus is passed as its integer value, because the column holds the enum's
            // numeric form.
            return await _uow.QueryIdsAsync(query, new { ServiceOrderId = serviceOrderId, ReportDefinitionId = reportDefinitionId, WorkStatus = (int)WorkStatus.DoNotComplete });
        }

        /// <summary>
        /// Returns the value of the FileName variable for this definition, or null when it is not
        /// set.
        /// </summary>
        public async Task<string> GetFilenameTemplateAsync(int reportDefinitionId)
        {
            // The name test goes through the ReportVariable navigation, so the match is on the
            // variable's name and not on a variable id. If several FileName values exist for one
            // definition, FirstOrDefaultAsync takes one of them with no ordering, so which one is
            // returned is not fixed by this query.
            var query = await _uow.ReportVariableValueRepository.Source
                .Where(item => item.ReportDefinitionId == reportDefinitionId)
                .Where(item => item.ReportVariable.VariableName == "FileName")
                .Select(item => item.VariableValue)
                .FirstOrDefaultAsync();

            // A stored null VariableValue and a missing FileName row both come back as null. A
            // stored empty string is returned as an empty string.
            return query;
        }

        /// <summary>
        /// DISTINCT drops fields that repeat with identical values. Fields with a null or empty
        /// Name are skipped, because that Name is used as the FieldId key.
        /// </summary>
        public async Task<List<ServiceOrderItemFieldReport>> GetServiceOrderItemFieldsByOrderItemsAsync(int[] serviceOrderItemIds)
        {
            // Fields belong to tasks, so the join on ServiceOrderItemTask links each field back to
            // its item, and each row carries both ServiceOrderItemTaskId and ServiceOrderItemId.
            // The item ids are spliced into the IN list through AsSqlArray and are not bound as
            // parameters. DISTINCT compares the whole row. Two fields with the same Name and Value
            // on different tasks therefore stay as two rows, because their ServiceOrderItemTaskId
            // differs.
            var sql = @"SELECT DISTINCT
            itemField.Value as Value,
            itemField.Name as FieldId,
            itemField.ServiceOrderItemTaskId as ServiceOrderItemTaskId,
            itemTask.ServiceOrderItemId as ServiceOrderItemId

            FROM ServiceOrderItemField as itemField
            JOIN ServiceOrderItemTask as itemTask on itemField.ServiceOrderItemTaskId = itemTask.Id

            WHERE itemTask.ServiceOrderItemId IN (" + serviceOrderItemIds.AsSqlArray() + @")
            AND itemField.Name IS NOT NULL
            AND itemField.Name <> ''";

            // No parameter object is passed, because the only input, the id list, is already part
            // of the SQL text.
            return await _uow.QueryAsync<ServiceOrderItemFieldReport>(sql);
        }

        /// <summary>
        /// Same shape as the item-based overload, but it covers every item on the order and does
        /// not skip deleted items.
        /// </summary>
        public async Task<List<ServiceOrderItemFieldReport>> GetServiceOrderItemFieldsByOrderAsync(int serviceOrderId)
        {
            // The query starts from ServiceOrderItem and filters on soi.ServiceOrderId, so only
            // items placed directly on this order are covered. Items on child orders are not
            // reached, which differs from GetServiceOrderItemIdsAsync. The aliases match the
            // item-based query, so both methods fill ServiceOrderItemFieldReport the same way,
            // even though [Value] and [Name] are bracket-quoted here.
            var sql = @"SELECT DISTINCT
            soif.[Value] as [Value],
            soif.[Name] as FieldId,
            soif.ServiceOrderItemTaskId as ServiceOrderItemTaskId,
            soit.ServiceOrderItemId as ServiceOrderItemId

            FROM ServiceOrderItem as soi
            JOIN ServiceOrderItemTask as soit on soi.Id = soit.ServiceOrderItemId
            JOIN ServiceOrderItemField as soif on soit.Id = soif.ServiceOrderItemTaskId

            WHERE soi.ServiceOrderId = @ServiceOrderId AND soif.[Name] IS NOT NULL AND soif.[Name] <> ''";

            return await _uow.QueryAsync<ServiceOrderItemFieldReport>(sql, new { ServiceOrderId = serviceOrderId });
        }

        /// <summary>
        /// Sorted oldest first by local CreatedOn, so the history reads in the order the changes
        /// happened. The inner join on Employee leaves out rows whose employee is missing.
        /// </summary>
        public async Task<List<ServiceOrderItemStatusHistoryView>> GetServiceOrderItemStatusHistoryViewsAsync(int[] serviceOrderItemIds)
        {
            // Each history row is joined to the employee who created it. The employee's
            // CustomerFirstName and CustomerLastName are renamed FirstName and LastName for the
            // view. The ORDER BY sorts on CreatedOn alone, across all requested items together, so
            // the histories of different items are interleaved by time. A caller that needs one
            // timeline per item must group by ServiceOrderItemId. Both CreatedOn and CreatedOnUtc
            // are read, but only CreatedOn drives the order.
            var sql = @"SELECT
	        itemStatusHistory.ServiceOrderItemId as ServiceOrderItemId,
		    itemStatusHistory.PreviousStatusName as PreviousStatusName,
		    itemStatusHistory.SelectedStatusName as SelectedStatusName,
		    itemStatusHistory.Explanation as Explanation,
		    itemStatusHistory.IsPasswordReentered as IsPasswordReentered,
		    itemStatusHistory.CreatedOn as CreatedOn,
		    itemStatusHistory.CreatedOnUtc as CreatedOnUtc,
		    employee.Id as EmployeeId,
		    employee.CustomerFirstName as FirstName,
		    employee.CustomerLastName as LastName,
		    employee.Alias as Alias
	      FROM ServiceOrderItemStatusHistory as itemStatusHistory
	      JOIN Employee as employee on itemStatusHistory.EmployeeId = employee.Id

	      WHERE itemStatusHistory.ServiceOrderItemId in (" + serviceOrderItemIds.AsSqlArray() + @")
	      ORDER BY itemStatusHistory.CreatedOn";

            // Rows keep the ORDER BY sequence. Entries with equal CreatedOn have no tiebreaker, so
            // their relative order is not fixed.
            return await _uow.QueryAsync<ServiceOrderItemStatusHistoryView>(sql);
        }

        /// <summary>
        /// Returns After Calibration measurements for the given items, for charting. An empty id
        /// array returns an empty list without querying the database.
        /// </summary>
        public async Task<List<MeasurementChartView>> GetMeasurementChartViewsAsync(int[] serviceOrderItemIds)
        {
            // When Empty reports no ids, the method returns before any SQL text is built, so
            // AsSqlArray never sees an empty array here.
            if (serviceOrderItemIds.Empty())
            {
                return new List<MeasurementChartView>();
            }

            // The join chain goes from each Measurement up through its batch, point and set, then
            // out to the item, its order, the asset service record and the asset, and finally to
            // the point's Parameter for the unit abbreviation. Every join is inner, so a
            // measurement is dropped when any link is missing, for example an item without an
            // asset service record or a point whose ParameterId has no Parameter row. ProductId,
            // ServiceOrderId, ClientVendorId and Nominal are returned, so a caller can build the
            // four arrays that GetSimilarMeasurementChartViewsAsync filters on.
            var sql = @"SELECT
            asset.ProductId as ProductId,
            soi.ServiceOrderId as ServiceOrderId,
            COALESCE(so.VendorId, 0) as ClientVendorId,

            mBatch.ServiceOrderItemId as ServiceOrderItemId,
            mPoint.UnitOfMeasure as UnitOfMeasure,
            COALESCE(m.Mean, 0) as Mean,
            COALESCE(m.SD, 0) as SD,
            COALESCE(mPoint.Nominal, 0) as Nominal,
            m.[Values] as [Values],
            mPoint.MeasurementSetId as MeasurementSetId,
            mPoint.ParameterId as ParameterId,
            mPoint.ToleranceMaximum as ToleranceMax,
            mPoint.ToleranceMinimum as ToleranceMin,
            mPoint.ToleranceType as ToleranceType,
            mPoint.ExpectedValue as ExpectedValue,
            mPoint.PrecisionType as PrecisionType,
            mPoint.[Precision] as [Precision],
            mPoint.Readings as Readings,
            mPoint.ResolutionCount as ResolutionCount,
            mPoint.Resolution as Resolution,
            mSet.UseExpectedValue as UseExpectedValue,
            mSet.ReadingEntryLogic as ReadingEntryLogic,
            mSet.ReadingEntryMath as ReadingEntryMath,

            parameter.Abbreviation as AbbreviatedUOM

            FROM Measurement as m
            JOIN MeasurementBatch as mBatch on m.MeasurementBatchId = mBatch.Id
            JOIN MeasurementPoint as mPoint on m.MeasurementPointId = mPoint.Id
            JOIN MeasurementSet as mSet on mPoint.MeasurementSetId = mSet.Id
            JOIN ServiceOrderItem as soi on mBatch.ServiceOrderItemId = soi.Id
            JOIN ServiceOrder as so on soi.ServiceOrderId = so.Id
            JOIN AssetServiceRecord as asr on soi.AssetServiceRecordId = asr.Id
            JOIN Asset as asset on asr.AssetId = asset.Id
            JOIN Parameter as parameter on mPoint.ParameterId = parameter.Id

            WHERE mBatch.ServiceOrderItemId IN (" + serviceOrderItemIds.AsSqlArray() + @")
            AND mBatch.BatchType = @BatchType";

            // BatchType is bound as its integer value, so only batches stored with the
            // AfterCalibration number are returned. Before-calibration readings never reach these
            // charts.
            return await _uow.QueryAsync<MeasurementChartView>(sql, new { BatchType = (int)BatchType.AfterCalibration });
        }

        /// <summary>
        /// Loads After Calibration measurements from earlier orders that match on vendor, product
        /// and nominal value. These feed charts that compare the current readings with history. An
        /// empty nominals array returns an empty list without querying the database.
        /// </summary>
        public async Task<List<MeasurementChartView>> GetSimilarMeasurementChartViewsAsync(decimal[] nominals, int[] productIds, int[] serviceOrderIds, int[] clientVendorIds)
        {
            // Only nominals is tested. The other three arrays are used exactly as passed.
            if (nominals.Empty())
            {
                return new List<MeasurementChartView>();
            }

            // The COALESCE calls turn a missing vendor, mean, SD or nominal into 0. The chart view
            // then gets a number instead of a null for those columns.
            var sql = @"SELECT
            asset.ProductId as ProductId,
            soi.ServiceOrderId as ServiceOrderId,
            COALESCE(so.VendorId, 0) as ClientVendorId,
            mBatch.ServiceOrderItemId as ServiceOrderItemId,
            mPoint.UnitOfMeasure as UnitOfMeasure,
            COALESCE(m.Mean, 0) as Mean,
            COALESCE(m.SD, 0) as SD,
            COALESCE(mPoint.Nominal, 0) as Nominal,
            m.[Values] as [Values],
            mPoint.MeasurementSetId as MeasurementSetId,
            mPoint.ParameterId as ParameterId,
            mPoint.ToleranceMaximum as ToleranceMax,
            mPoint.ToleranceMinimum as ToleranceMin,
            mPoint.ToleranceType as ToleranceType,
            mPoint.ExpectedValue as ExpectedValue,
            mPoint.PrecisionType as PrecisionType,
            mPoint.[Precision] as [Precision],
            mPoint.Readings as Readings,
            mPoint.ResolutionCount as ResolutionCount,
            mPoint.Resolution as Resolution,
            mSet.UseExpectedValue as UseExpectedValue,
            mSet.ReadingEntryLogic as ReadingEntryLogic,
            mSet.ReadingEntryMath as ReadingEntryMath,
            parameter.Abbreviation as AbbreviatedUOM

            FROM Measurement as m
            JOIN MeasurementBatch as mBatch on m.MeasurementBatchId = mBatch.Id
            JOIN MeasurementPoint as mPoint on m.MeasurementPointId = mPoint.Id
            JOIN MeasurementSet as mSet on mPoint.MeasurementSetId = mSet.Id
            JOIN ServiceOrderItem as soi on mBatch.ServiceOrderItemId = soi.Id
            JOIN ServiceOrder as so on soi.ServiceOrderId = so.Id
            JOIN AssetServiceRecord as asr on soi.AssetServiceRecordId = asr.Id
            JOIN Asset as asset on asr.AssetId = asset.Id
            JOIN Parameter as parameter on mPoint.ParameterId = parameter.Id

            WHERE
            so.Id < @ServiceOrderId -- select all prev orders
            AND so.VendorId IN (" + clientVendorIds.AsSqlArray() + @") -- select our orders
            AND asset.ProductId IN (" + productIds.AsSqlArray() + @") -- filter by product
            AND mBatch.BatchType = @BatchType -- only AsLeft
            AND mPoint.Nominal IN (" + nominals.AsSqlArray() + @") -- select by similar Nominals
            AND soi.IsDeleted = 0";

            // Only the highest order id in the set is used as the cutoff. With ids {120, 135},
            // every matching order with an id below 135 qualifies, and that includes order 120.
            // serviceOrderIds must not be empty, because Max throws InvalidOperationException on
            // an empty sequence.
            var maxServiceOrderId = serviceOrderIds.Max();

            // The IN filters are independent and not matched as pairs. With products {42, 57} and
            // nominals {10, 20}, a product-57 point at Nominal 20 qualifies even if the current
            // order measured product 57 only at Nominal 10. Vendors work the same way: any listed
            // vendor's earlier order counts for any listed product. Deleted items are excluded
            // through soi.IsDeleted, but a historical item in DoNotComplete status is not filtered
            // out.
            return await _uow.QueryAsync<MeasurementChartView>(sql, new { BatchType = (int)BatchType.AfterCalibration, ServiceOrderId = maxServiceOrderId });
        }

        /// <summary>
        /// Returns the asset behind an item's service record. LIMIT 1 keeps it to a single id.
        /// </summary>
        public async Task<int> GetAssetIdByServiceOrderItemAsync(int serviceOrderItemId)
        {
            // The asset is found through the item's AssetServiceRecordId and then that record's
            // AssetId. An item with no matching service record produces no row.
            var sql = @"SELECT
            asr.AssetId
            FROM ServiceOrderItem as soi
            JOIN AssetServiceRecord as asr on soi.AssetServiceRecordId = asr.Id
            WHERE soi.Id = @ServiceOrderItemId
            LIMIT 1";

            var invoicedIds = await _uow.QueryIdAsync(sql, new { ServiceOrderItemId = serviceOrderItemId });

            return invoicedIds;
        }

        /// <summary>
        /// Returns null when no order has this id.
        /// </summary>
        public async Task<OrderVariableReportView> GetOrderVariableReportViewAsync(Int32 serviceOrderId)
        {
            // ClientVendor fields are read through the navigation inside Select, so they are
            // fetched in the same query. ServiceDate is filled from the order's DesiredDate. The
            // item-level GetOrderItemVariableReportView fills its ServiceDate from the item's
            // CompletedOn instead.
            return await _uow.ServiceOrderRepository.Source
                .Where(item => item.Id == serviceOrderId)
                .Include(item => item.ClientVendor)
                .Select(item => new OrderVariableReportView
                {
                    CustomerCode = item.ClientVendor.ClientAccountNumberText,
                    VendorCompanyId = item.ClientVendor.VendorCompanyId,
                    ServiceOrderNumber = item.ServiceOrderNumber,
                    CustomOrderNumber = item.CustomOrderNumber,
                    ServiceOrderId = item.Id,
                    ServiceDate = item.DesiredDate
                })
                .FirstOrDefaultAsync();
        }

        /// <summary>
        /// Serial number prefers SerialNumberChange whenever it is non-null, even if it is empty.
        /// AssetPool and AssetDepartment fall back to an empty string. The two bool flags become 0
        /// or 1 so the report can use them as numbers.
        /// </summary>
        public async Task<ItemVariableReportView> GetOrderItemVariableReportView(Int32 serviceOrderItemId)
        {
            // The order numbers, CustomerCode and VendorCompanyId are read through the
            // ServiceOrder and ClientVendor navigations, so one item query also returns its
            // order's header values. AsFoundExists and AsLeftExists test for any MeasurementBatch
            // of the matching BatchType on this item. For example, an item with only an
            // AfterCalibration batch gets AsFoundExists 0 and AsLeftExists 1. TaskName is taken
            // from the service record's SegmentName. FirstOrDefaultAsync returns null when no item
            // has the id.
            return await _uow.ServiceOrderItemRepository.Source
                .Where(item => item.Id == serviceOrderItemId)
                .Select(item => new ItemVariableReportView
                {
                    ServiceOrderItemId = item.Id,
                    CustomerCode = item.ServiceOrder.ClientVendor.ClientAccountNumberText,
                    ServiceLevel = item.ServiceLevel,
                    ServiceLevelCode = item.ServiceLevelCode,
                    ServiceDate = item.CompletedOn,
                    AssetTag = item.AssetServiceRecord.AssetTag,
                    AssetUser = item.AssetServiceRecord.AssetUser,
                    AssetPool = item.AssetServiceRecord.Asset.AssetPool != null ? item.AssetServiceRecord.Asset.AssetPool.Name : string.Empty,
                    AssetDepartment = item.AssetServiceRecord.Asset.Department != null ? item.AssetServiceRecord.Asset.Department.Name : string.Empty,
                    SerialNumber = item.AssetServiceRecord.SerialNumberChange != null ? item.AssetServiceRecord.SerialNumberChange : item.AssetServiceRecord.SerialNumber,
                    TaskName = item.AssetServiceRecord.SegmentName,
                    VendorCompanyId = item.ServiceOrder.ClientVendor.VendorCompanyId,
                    ServiceOrderNumber = item.ServiceOrder.ServiceOrderNumber,
                    CustomOrderNumber = item.ServiceOrder.CustomOrderNumber,
                    OrderItemNumber = item.OrderItemNumber,
                    ServiceOrderId = item.ServiceOrderId,
                    AssetServiceRecordId = item.AssetServiceRecordId,
                    IsLimited = item.IsLimited ? 1 : 0,
                    AsFoundExists = item.MeasurementBatches.Where(tasks => tasks.BatchType == BatchType.BeforeCalibration).Any() ? 1 : 0,
                    AsLeftExists = item.MeasurementBatches.Where(tasks => tasks.BatchType == BatchType.AfterCalibration).Any() ? 1 : 0,
                })
                .FirstOrDefaultAsync();
        }

        #region SpecGroupPdfReport

        /// <summary>
        /// Returns every certification held by the company.
        /// </summary>
        public async Task<List<CompanyCertificationReportView>> GetCompanyCertificationReportsAsync(int companyId)
        {
            // The projection runs in the query, so only the listed columns are read. No ordering
            // is applied. A company with no certifications produces an empty list.
            var query = await _uow.CertificationRepository.Source.Where(item => item.CompanyId == companyId).Select(item => new CompanyCertificationReportView
            {
                CertificationId = item.Id,
                CertificateNumber = item.CertificateNumber,
                CertificationAuthority = item.CertificationAuthority,
                CertificationDate = item.CertificationDate,
                CertificationName = item.CertificationName,
                CertificationStandard = item.CertificationStandard,
                ExpirationDate = item.ExpirationDate,
                InitialDate = item.InitialDate
            })
            .ToListAsync();

            return query;
        }

        #endregion

        /// <summary>
        /// Returns named measurement fields for the items. Fields without a FieldId are skipped,
        /// because FieldId is the key used to look the field up. An empty array returns an empty
        /// list without querying.
        /// </summary>
        public async Task<List<MeasurementFieldReport>> GetMeasurementFieldsByOrderItemsAsync(int[] serviceOrderItemIds)
        {
            // This check runs before the SQL is built, so an empty id array returns immediately
            // and the IN list is never written.
            if (serviceOrderItemIds.Empty())
            {
                return new List<MeasurementFieldReport>();
            }

            // Measurement fields hang off MeasurementSet and not off points, so each field reaches
            // its item through set, batch and item. BatchType is returned so the same FieldId
            // recorded in both a before- and an after-calibration batch of one item comes back as
            // two rows that differ only in BatchType. DISTINCT compares all nine columns, so
            // identical fields in two different sets also stay separate through MeasurementSetId.
            var sql = @"SELECT DISTINCT
            mBatch.BatchType as BatchType,
            mField.Name as Name,
            mField.Value as Value,
            mField.FieldId as FieldId,
            mSet.Id as MeasurementSetId,
            mSet.MeasurementName as MeasurementName,

            soi.Id as ServiceOrderItemId,
            soi.ServiceOrderId as ServiceOrderId

            FROM MeasurementField as mField
            JOIN MeasurementSet as mSet on mField.MeasurementSetId = mSet.Id
            JOIN MeasurementBatch as mBatch on mSet.MeasurementBatchId = mBatch.Id
            JOIN ServiceOrderItem as soi on mBatch.ServiceOrderItemId = soi.Id

            WHERE
            soi.Id IN (" + serviceOrderItemIds.AsSqlArray() + @")
            AND mField.FieldId IS NOT NULL
            AND mField.FieldId <> ''";

            // No parameter object is needed, because the ids are already in the SQL text and the
            // query has no @ placeholders.
            return await _uow.QueryAsync<MeasurementFieldReport>(sql);
        }

        /// <summary>
        /// The order-based variant does not filter on IsDeleted.
        /// </summary>
        public async Task<List<MeasurementFieldReport>> GetMeasurementFieldsByOrderAsync(int serviceOrderId)
        {
            // This uses the same columns and joins as the item-based version, with the filter
            // moved to soi.ServiceOrderId. Only items placed directly on this order are covered,
            // and items on child orders are not.
            var sql = @"SELECT DISTINCT

            mBatch.BatchType as BatchType,
            mField.Name as Name,
            mField.Value as Value,
            mField.FieldId as FieldId,
            mSet.Id as MeasurementSetId,
            mSet.MeasurementName as MeasurementName,

            soi.Id as ServiceOrderItemId,
            soi.ServiceOrderId as ServiceOrderId

            FROM MeasurementField as mField
            JOIN MeasurementSet as mSet on mField.MeasurementSetId = mSet.Id
            JOIN MeasurementBatch as mBatch on mSet.MeasurementBatchId = mBatch.Id
            JOIN ServiceOrderItem as soi on mBatch.ServiceOrderItemId = soi.Id

            WHERE
            soi.ServiceOrderId = @ServiceOrderId
            AND mField.FieldId IS NOT NULL
            AND mField.FieldId <> ''";

            return await _uow.QueryAsync<MeasurementFieldReport>(sql, new { ServiceOrderId = serviceOrderId });
        }

        /// <summary>
        /// Order-level charges are parts with no ServiceOrderItemId. Item-level parts are excluded.
        /// </summary>
        public async Task<List<ServiceOrderChargeReport>> GetServiceOrderChargesAsync(int serviceOrderId)
        {
            // Both Where calls apply together: the part must belong to this order and must have no
            // item. DeliveryCharge is exposed as FixedCharge. Parts that do belong to items of
            // this order are read instead by OrderSummaryQuery, through its left join on
            // ServiceOrderItemPart.
            var query = await _uow.ServiceOrderItemPartRepository.Source
                .Where(item => item.ServiceOrderId == serviceOrderId)
                .Where(item => item.ServiceOrderItemId == null)
                .Select(item => new ServiceOrderChargeReport
                {
                    FixedCharge = item.DeliveryCharge,
                    Price = item.Price,
                    Description = item.Description,
                    Discount = item.Discount,
                    IsHourlyPricing = item.IsHourlyPricing,
                    IsTaxable = item.IsTaxable,
                    Name = item.Name,
                    Quantity = item.Quantity,
                    TimeSpentInMinutes = item.TimeSpentInMinutes,
                    UnitName = item.UnitName,
                    ServiceOrderId = item.ServiceOrderId,
                    CreatedBy = item.CreatedBy,
                    ChargeDate = item.ChargeDate
                })
                .ToListAsync();

            return query;
        }

        /// <summary>
        /// Returns the order-level tasks of one order as flat rows. TaskOrder is returned but not
        /// used for sorting, so a caller that needs the configured sequence must order by TaskOrder
        /// itself.
        /// </summary>
        public async Task<List<ServiceOrderTaskReport>> GetServiceOrderTasksAsync(int serviceOrderId)
        {
            // Only ServiceOrderId is tested, so tasks of child orders are not included. An order
            // with no tasks produces an empty list.
            var query = await _uow.ServiceOrderTaskRepository.Source
                .Where(item => item.ServiceOrderId == serviceOrderId)
                .Select(item => new ServiceOrderTaskReport
                {
                    TaskDetails = item.TaskDetails,
                    TaskName = item.TaskName,
                    TaskOrder = item.TaskOrder,
                    TimeSpent = item.TimeSpent,
                    Price = item.Price,
                    IsHourly = item.IsHourly
                })
                .ToListAsync();

            return query;
        }

        /// <summary>
        /// Returns up to six address rows, each tagged with a ReportAddressType: shipping and
        /// billing for the order, the vendor site and the vendor company. The left joins keep a
        /// row, with null fields, when the owner exists but has no address. A source whose id does
        /// not match contributes no row.
        /// </summary>
        public async Task<List<AddressView>> GetAddressesAsync(int serviceOrderId, int siteId, int companyId)
        {
            // Each of the six SELECT branches lists the same thirteen columns in the same order,
            // as UNION ALL requires. A column added to one branch must be added to all six.
            // StateProvince carries the state's Abbreviation, while CountryName carries the
            // country's full Name. For example, an order whose ShippingAddressId is null still
            // produces an OrderShippingAddress row with every address column null. A siteId that
            // matches no Site drops both vendor-site rows, so with a matching order and company
            // the result has four rows.
            var sql = @"SELECT

            @OrderShippingAddress as AddressType,
            address.Company as Company,
            address.Address1 as Address1,
            address.Address2 as Address2,
            address.City as City,
            address.Email as Email,
            address.FaxNumber as FaxNumber,
            address.FirstName as FirstName,
            address.LastName as LastName,
            address.PhoneNumber as PhoneNumber,
            address.ZipPostalCode as ZipPostalCode,
            country.Name as CountryName,
            st.Abbreviation as StateProvince

            FROM ServiceOrder as serviceOrder
            LEFT JOIN Address as address on serviceOrder.ShippingAddressId = address.Id
            LEFT JOIN State as st on address.StateProvinceId = st.Id
            LEFT JOIN Country as country on address.CountryId = country.Id

            WHERE serviceOrder.Id = @ServiceOrderId

            UNION ALL

            SELECT

            @OrderBillingAddress as AddressType,
            address.Company as Company,
            address.Address1 as Address1,
            address.Address2 as Address2,
            address.City as City,
            address.Email as Email,
            address.FaxNumber as FaxNumber,
            address.FirstName as FirstName,
            address.LastName as LastName,
            address.PhoneNumber as PhoneNumber,
            address.ZipPostalCode as ZipPostalCode,
            country.Name as CountryName,
            st.Abbreviation as StateProvince

            FROM ServiceOrder as serviceOrder
            LEFT JOIN Address as address on serviceOrder.BillingAddressId = address.Id
            LEFT JOIN State as st on address.StateProvinceId = st.Id
            LEFT JOIN Country as country on address.CountryId = country.Id

            WHERE serviceOrder.Id = @ServiceOrderId

            UNION ALL

            SELECT

            @VendorSiteShippingAddress as AddressType,
            address.Company as Company,
            address.Address1 as Address1,
            address.Address2 as Address2,
            address.City as City,
            address.Email as Email,
            address.FaxNumber as FaxNumber,
            address.FirstName as FirstName,
            address.LastName as LastName,
            address.PhoneNumber as PhoneNumber,
            address.ZipPostalCode as ZipPostalCode,
            country.Name as CountryName,
            st.Abbreviation as StateProvince

            FROM Site as site
            LEFT JOIN Address as address on site.ShippingAddressId = address.Id
            LEFT JOIN State as st on address.StateProvinceId = st.Id
            LEFT JOIN Country as country on address.CountryId = country.Id

            WHERE site.Id = @SiteId

            UNION ALL

            SELECT

            @VendorSiteBillingAddress as AddressType,
            address.Company as Company,
            address.Address1 as Address1,
            address.Address2 as Address2,
            address.City as City,
            address.Email as Email,
            address.FaxNumber as FaxNumber,
            address.FirstName as FirstName,
            address.LastName as LastName,
            address.PhoneNumber as PhoneNumber,
            address.ZipPostalCode as ZipPostalCode,
            country.Name as CountryName,
            st.Abbreviation as StateProvince

            FROM Site as site
            LEFT JOIN Address as address on site.BillingAddressId = address.Id
            LEFT JOIN State as st on address.StateProvinceId = st.Id
            LEFT JOIN Country as country on address.CountryId = country.Id

            WHERE site.Id = @SiteId

            UNION ALL

            SELECT

            @VendorCompanyShippingAddress as AddressType,
            address.Company as Company,
            address.Address1 as Address1,
            address.Address2 as Address2,
            address.City as City,
            address.Email as Email,
            address.FaxNumber as FaxNumber,
            address.FirstName as FirstName,
            address.LastName as LastName,
            address.PhoneNumber as PhoneNumber,
            address.ZipPostalCode as ZipPostalCode,
            country.Name as CountryName,
            st.Abbreviation as StateProvince

            FROM Company as company
            LEFT JOIN Address as address on company.ShippingAddressId = address.Id
            LEFT JOIN State as st on address.StateProvinceId = st.Id
            LEFT JOIN Country as country on address.CountryId = country.Id

            WHERE company.Id = @CompanyId

            UNION ALL

            SELECT

            @VendorCompanyBillingAddress as AddressType,
            address.Company as Company,
            address.Address1 as Address1,
            address.Address2 as Address2,
            address.City as City,
            address.Email as Email,
            address.FaxNumber as FaxNumber,
            address.FirstName as FirstName,
            address.LastName as LastName,
            address.PhoneNumber as PhoneNumber,
            address.ZipPostalCode as ZipPostalCode,
            country.Name as CountryName,
            st.Abbreviation as StateProvince

            FROM Company as company
            LEFT JOIN Address as address on company.BillingAddressId = address.Id
            LEFT JOIN State as st on address.StateProvinceId = st.Id
            LEFT JOIN Country as country on address.CountryId = country.Id

            WHERE company.Id = @CompanyId";

            // The numeric address type is passed as a parameter for each UNION branch, so callers
            // can tell the rows apart by AddressType.
            return await _uow.QueryAsync<AddressView>(sql, new
            {
                ServiceOrderId = serviceOrderId,
                SiteId = siteId,
                CompanyId = companyId,
                OrderShippingAddress = (int)ReportAddressType.OrderShippingAddress,
                OrderBillingAddress = (int)ReportAddressType.OrderBillingAddress,
                VendorSiteShippingAddress = (int)ReportAddressType.VendorSiteShippingAddress,
                VendorSiteBillingAddress = (int)ReportAddressType.VendorSiteBillingAddress,
                VendorCompanyShippingAddress = (int)ReportAddressType.VendorCompanyShippingAddress,
                VendorCompanyBillingAddress = (int)ReportAddressType.VendorCompanyBillingAddress
            });
        }

        /// <summary>
        /// Builds the header view of a single order, with its totals, dates, signatures, vendor and
        /// contract data. The inner joins require the order to have a client vendor with both a
        /// vendor company and a client company. Without them, no row is returned.
        /// </summary>
        public async Task<ServiceOrderReportView> GetServiceOrderReportViewAsync(int serviceOrderId)
        {
            // NumberOfInstruments counts non-deleted items on this order and on its direct child
            // orders. An order with 3 live items plus a child order with 2 gives 5.
            // ShippingAddress holds only Address1 of the order's shipping address;
            // GetAddressesAsync returns the full addresses. ProviderLogo comes from Company
            // left-joined on the vendor company's own id. Several columns are renamed for the
            // view: ServicePrivateComments becomes PrivateNotes, ShippingOption becomes
            // OrderShippingOption, VendorId becomes ClientVendorId, and the service group name
            // becomes MasterTemplateName.
            var sql = @"SELECT distinct
            serviceOrder.Id as ServiceOrderId,
            serviceOrder.Guid as Guid,
            serviceOrder.ShippedOn as ShippedOn,
            serviceOrder.SubmitedOn as SubmitedOn,
            serviceOrder.CreatedOn as CreatedOn,
            serviceOrder.InvoicedOn as InvoicedOn,
            serviceOrder.CompletedOn as CompletedOn,
            serviceOrder.QualityControlOn as QualityControlOn,
            serviceOrder.AcceptedOn as AcceptedOn,
            serviceOrder.ApprovedOn as ApprovedOn,
            serviceOrder.DeliveredOn as DeliveredOn,
            serviceOrder.PaidOn as PaidOn,
            serviceOrder.VendorSignedOn as VendorSignedOn,
            serviceOrder.ClientSignedOn as ClientSignedOn,
            serviceOrder.TradeInCredit as TradeInCredit,
            serviceOrder.PrepaidCredit as PrepaidCredit,
            serviceOrder.CancelledOn as CancelledOn,
            serviceOrder.SignOffOn as SignOffOn,
            serviceOrder.Instructions as Instructions,
            serviceOrder.ShipmentStatus as ShipmentStatus,
            serviceOrder.ShippingOption as OrderShippingOption,
            serviceOrder.PaymentStatus as PaymentStatus,
            serviceOrder.PaymentOption as PaymentOption,
            serviceOrder.OrderStatus as OrderStatus,
            serviceOrder.PrintServiceComment as PrintServiceComment,
            serviceOrder.ServiceNotes as ServiceNotes,
            serviceOrder.ServicePrivateComments as PrivateNotes,
            serviceOrder.PrintPartReparis as PrintPartReparis,
            serviceOrder.PONumber as PONumber,
            serviceOrder.SecondaryPO as SecondaryPo,
            serviceOrder.PrintSeparateMeasurement as PrintSeparateMeasurement,
            serviceOrder.SiteAccessNotes as SiteAccessNotes,
            serviceOrder.ServiceOrderNumber as ServiceOrderNumber,
            serviceOrder.VendorSignature as VendorSignature,
            serviceOrder.ClientSignature as ClientSignature,
            serviceOrder.TrackingNumber as TrackingNumber,
            serviceOrder.CustomOrderNumber as CustomOrderNumber,
            serviceOrder.SignOffById as SignOffById,
            serviceOrder.VendorSignOffById as VendorSignOffById,
            serviceOrder.CompletedById as CompletedById,
            serviceOrder.CreatedById as CreatedById,
            serviceOrder.ShippedById as ShippedById,
            serviceOrder.AcceptedById as AcceptedById,
            serviceOrder.ApprovedById as ApprovedById,
            serviceOrder.QualityControlById as QualityControlById,
            serviceOrder.InvoicedById as InvoicedById,
            serviceOrder.DeliveredById as DeliveredById,
            serviceOrder.PaidById as PaidById,
            serviceOrder.CancelledById as CancelledById,
            serviceOrder.OwnerId as OwnerId,
            serviceOrder.VendorSiteId as VendorSiteId,
            serviceOrder.PartsTotal as PartsTotal,
            serviceOrder.PartsTotalBeforeDiscount as PartsTotalBeforeDiscount,
            serviceOrder.RepairsTotal as RepairsTotal,
            serviceOrder.ServiceTotal as ServiceTotal,
            serviceOrder.LateFee as LateFee,
            serviceOrder.ShippingFee as ShippingFee,
            serviceOrder.TaxAmount as TaxAmount,
            serviceOrder.EffectiveTaxRate as EffectiveTaxRate,
            serviceOrder.GrandTotal as GrandTotal,
            serviceOrder.ReturnAccount as ReturnAccount,
            serviceOrder.PartsDiscountTotal as PartsDiscountTotal,
            serviceOrder.PaidAmount as PaidAmount,
            serviceOrder.ServiceDiscount as ServiceDiscount,
            serviceOrder.TravelCharge as TravelCharge,
            serviceOrder.RemainingBalance as RemainingBalance,
            serviceOrder.ServiceContractId as ServiceContractId,
            serviceOrder.BusinessFromTime as BusinessFromTime,
            serviceOrder.BusinessToTime as BusinessToTime,
            serviceOrder.ProcessDateOption as ProcessDateOption,
            serviceOrder.DesiredDate as DesiredDate,
            serviceOrder.DeadlineDate as DeadlineDate,
            serviceOrder.VendorSignOffOn as VendorSignOffOn,
            vendorSite.SiteName as VendorSite,
            vendorSite.SiteCode as VendorSiteCode,
            vendorSite.FederalNumber as VendorFederalNumber,
            ownerDepartment.Name as OwnerDepartment,
            serviceOrder.ShippingServiceName as ShippingServiceName,
            serviceOrder.ReturnShippingServiceName as ReturnShippingServiceName,
            shippingAddress.Address1 as ShippingAddress,
            serviceContract.POBalance as POBalance,
            serviceContract.InterestRate as ServiceContractInterestRate,
            vendorCompany.InterestRate as VendorCompanyInterestRate,
            serviceContract.GracePeriod as ServiceContractGracePeriod,
            serviceContract.ServiceTaxation as ServiceContractServiceTaxation,
            vendorCompany.GracePeriod as VendorCompanyGracePeriod,
            serviceOrder.VendorId as ClientVendorId,
            vendorCompany.Id as VendorCompanyId,
            clientVendor.ClientAccountNumberText as ClientAccountNumberText,
            clientVendor.AssetsStickerNote as AssetStickerNotes,
            clientVendor.OrdersStickerNote as OrderStickerNotes,
            clientVendor.AccountStickerNote as ClientStickerNotes,
            clientCompany.AlternativeNames as ClientCompanyAlternativeNames,
            clientCompany.DomainName as ClientCompanyDomain,
            vendorCompany.DomainName as DomainName,
            serviceGroup.ServiceGroupName as MasterTemplateName,
            company.Logo as ProviderLogo,

            clientClass.Name as ClientClass,
            clientVendor.ClientStatus as ClientStatus,
            clientVendor.ClientInvoicing as ClientInvoicing,
            clientVendor.ClientStanding as ClientStanding,
            clientVendor.ClientCategory as ClientCategory,

            clientSite.SiteCode as ClientSiteCode,
            orderWorkflow.WorkflowName as OrderWorkflowName,
            requestWorkflow.WorkflowName as RequestWorkflowName,

            (select
            _employee.CustomerFirstName as FirstName

            from ServiceOrderAssignment as _soa
            join Employee as _employee on _soa.EmployeeId = _employee.Id
            where _soa.ServiceOrderId = serviceOrder.Id
            LIMIT 1) as AssigneeFirstName,

            (select
            _employee.CustomerLastName as LastName

            from ServiceOrderAssignment as _soa
            join Employee as _employee on _soa.EmployeeId = _employee.Id
            where _soa.ServiceOrderId = serviceOrder.Id
            LIMIT 1) as AssigneeLastName,

            (SELECT count(1) as count FROM ServiceOrder as _so
            join ServiceOrderItem as _soi on _so.Id = _soi.ServiceOrderId
            where _soi.IsDeleted = 0
            AND (_so.Id = serviceOrder.Id or _so.ParentOrderId = serviceOrder.Id)) as NumberOfInstruments,

            serviceGroup.ServiceGroupName as MasterTemplateName

            FROM ServiceOrder as serviceOrder
            INNER JOIN ClientVendor as clientVendor on serviceOrder.VendorId = clientVendor.Id
            INNER JOIN Company as vendorCompany on clientVendor.VendorCompanyId = vendorCompany.Id
            INNER JOIN Company as clientCompany on clientVendor.ClientCompanyId = clientCompany.Id

            LEFT JOIN ServiceGroup as serviceGroup on serviceOrder.MasterTemplateId = serviceGroup.Id
            LEFT JOIN Company as company on vendorCompany.Id = company.Id
            LEFT JOIN ServiceContract as serviceContract on serviceOrder.ServiceContractId = serviceContract.Id
            LEFT JOIN Site as vendorSite on serviceOrder.VendorSiteId = vendorSite.Id
            LEFT JOIN Site as clientSite on serviceOrder.ClientSiteId = clientSite.Id
            LEFT JOIN Department as ownerDepartment on serviceOrder.OwnerDepartmentId = ownerDepartment.Id
            LEFT JOIN Address as shippingAddress on serviceOrder.ShippingAddressId = shippingAddress.Id
            LEFT JOIN ClientClass as clientClass on clientVendor.ClientClassId = clientClass.Id
            LEFT JOIN ServiceOrderWorkflow as orderWorkflow on serviceOrder.WorkflowId = OrderWorkflow.Id
            LEFT JOIN ServiceOrderWorkflow as requestWorkflow on serviceOrder.RequestWorkflowId = requestWorkflow.Id
            WHERE serviceOrder.Id = @ServiceOrderId";

            // QueryFirstAsync is used here, so an order id that matches no row does not produce a
            // default value.
            return await _uow.QueryFirstAsync<ServiceOrderReportView>(sql, new { ServiceOrderId = serviceOrderId });
        }

        /// <summary>
        /// Picks the RDLC template for a report definition. A variant tied to the order's client
        /// vendor wins over the generic one. When no vendor-specific variant exists, it falls back
        /// to a variant whose ClientVendorId is null. Null comes back only if neither kind has a
        /// non-null template.
        /// </summary>
        public async Task<byte[]> GetFirstRdlcTemplateAsync(int reportDefinitionId, int serviceOrderId)
        {
            // The inner join on ClientVendorId = VendorId keeps only variants whose vendor matches
            // this order. A variant with a null ClientVendorId never equals a vendor id, so
            // generic variants never show up here.
            var rdlcJoinQuery = from reportVariants in _uow.ReportVariantRepository.Source
                                    .Where(item => item.ReportDefinitionId == reportDefinitionId)
                                    .Where(item => item.RdlcTemplate != null)
                                join serviceOrder in _uow.ServiceOrderRepository.Source
                                    .Where(item => item.Id == serviceOrderId)
                                on reportVariants.ClientVendorId equals serviceOrder.VendorId into serviceOrderJoin
                                from serviceOrder in serviceOrderJoin
                                select reportVariants.RdlcTemplate;

            // AnyAsync and then FirstOrDefaultAsync run the same query twice, once to test and
            // once to fetch. Both steps see the same filter, so a true result always gives a
            // non-null template.
            var hasJoin = await rdlcJoinQuery.AnyAsync();

            // hasJoin is true exactly when this definition has at least one variant with a
            // non-null template whose ClientVendorId equals the order's VendorId.
            if (hasJoin)
            {
                // When several vendor-specific variants qualify, the query has no ORDER BY, so the
                // one the database returns first is used.
                var rdlcJoin = await rdlcJoinQuery.FirstOrDefaultAsync();

                // A vendor-specific match returns here, so a generic variant is never considered
                // once any vendor variant exists.
                return rdlcJoin;
            }

            // Fallback for orders whose vendor has no dedicated variant. Only variants with no
            // vendor at all are eligible, so another vendor's template is never used here.
            var rdlc = await _uow.ReportVariantRepository.Source
                .Where(item => item.ReportDefinitionId == reportDefinitionId)
                .Where(item => item.ClientVendorId == null)
                .Where(item => item.RdlcTemplate != null)
                .Select(item => item.RdlcTemplate)
                .FirstOrDefaultAsync();

            // For example, a definition with a template for vendor 5 and no generic variant
            // returns that template for vendor 5's orders and null for vendor 9's orders. If a
            // generic variant with a template is added, vendor 9's orders get the generic
            // template, and vendor 5's orders keep their own.
            return rdlc;
        }

        /// <summary>
        /// Returns the tracked entity itself rather than a projected view, so every mapped column
        /// is loaded. Returns null when no definition has the id.
        /// </summary>
        public async Task<ReportDefinition> GetReportDefinitionAsync(int reportDefinitionId)
        {
            return await _uow.ReportDefinitionRepository.Source
                .Where(item => item.Id == reportDefinitionId)
                .FirstOrDefaultAsync();
        }

        /// <summary>
        /// Returns every variant of the definition, both vendor-specific and generic, including
        /// those whose RdlcTemplate is null, in no particular order. Condition is returned here and
        /// is not consulted by GetFirstRdlcTemplateAsync, which chooses a template by vendor alone.
        /// </summary>
        public async Task<List<ReportVariantConditionView>> GetReportVariantConditionViewsByDefinitionAsync(int reportDefinitionId)
        {
            // RdlcTemplate is projected for each variant, so the result holds the bytes of every
            // template of the definition at once.
            return await _uow.ReportVariantRepository.Source
                .Where(item => item.ReportDefinitionId == reportDefinitionId)
                .Select(item => new ReportVariantConditionView
                {
                    RdlcTemplate = item.RdlcTemplate,
                    Condition = item.Condition,
                    ClientVendorId = item.ClientVendorId
                })
                .ToListAsync();
        }

        /// <summary>
        /// Builds a map from variable name to value for the report definition. If two values share
        /// a VariableName, ToDictionaryAsync throws ArgumentException.
        /// </summary>
        public async Task<Dictionary<string, string>> GetReportVariableValuesAsync(int reportDefinitionId)
        {
            // Include loads ReportVariable so that its VariableName can serve as the dictionary
            // key. The dictionary uses the default string comparer, so lookups are case-sensitive:
            // FileName and filename are different keys. A definition with no values produces an
            // empty dictionary. GetFilenameTemplateAsync reads the FileName entry from this same
            // table separately.
            return await _uow.ReportVariableValueRepository.Source
                .Where(item => item.ReportDefinitionId == reportDefinitionId)
                .Include(item => item.ReportVariable)
                .ToDictionaryAsync(vv => vv.ReportVariable.VariableName, vv => vv.VariableValue);
        }

        /// <summary>
        /// Returns one asset summary row per live item on this order, matched to the report
        /// definition through its task service levels. Unlike GetServiceOrderItemIdsAsync, it does
        /// not look at child orders.
        /// </summary>
        public async Task<List<AssetSummaryView>> GetAssetSummaryViewsAsync(int reportDefinitionId, int serviceOrderId)
        {
            // The innermost subquery filters items before the task and preference joins. The
            // distinct middle layer then collapses items that match through several tasks into one
            // row. Without that DISTINCT, an item with two matching tasks would produce two
            // summaries.
            var sql = @"select
                serviceOrderItem.Id as ServiceOrderItemId,
                assetServiceRecord.SerialNumberChange as SerialNumberChange,
                assetServiceRecord.SerialNumber as SerialNumber,
                assetServiceRecord.AssetTagChange as AssetTagChange,
                assetServiceRecord.AssetTag as AssetTag,
                assetServiceRecord.AssetUserChange as AssetUserChange,
                assetServiceRecord.AssetUser as AssetUser,
                assetServiceRecord.AssetDescription as AssetDescription,
                assetServiceRecord.AssetName as AssetName,

                asset.Class as Class,
                asset.Condition as Condition,
                asset.Criticality as Criticality,
                asset.EquipmentId as EquipmentId,
                asset.LegacyIdentifier as LegacyIdentifier,

                assetPool.Name as AssetPool,
                station.StationName as Station,
                env.RoomNumber as Room,

                assetServiceRecord.NextServiceDate as NextServiceDate,
                assetServiceRecord.ProviderCompany as ProviderCompany,
                assetServiceRecord.ProviderPhone as ProviderPhone,
                assetServiceRecord.AssetId as AssetId,
                assetServiceRecord.ServiceOrderNumber as ServiceOrderNumber,
                assetServiceRecord.CustomOrderNumber as CustomOrderNumber,
                assetServiceRecord.CertificateNumber as CertificateNumber,
                assetServiceRecord.ServiceNotes as ServiceNotes,
                assetServiceRecord.ProviderTechnician as ProviderTechnician,
                assetServiceRecord.ServiceCharge as ServiceCharge,
                assetServiceRecord.DueDate as DueDate,
                assetServiceRecord.PartsCharge as PartsCharge,
                assetServiceRecord.PartsChargeBeforeDiscount as PartsChargeBeforeDiscount,
                assetServiceRecord.RepairsCharge as RepairsCharge,
                assetServiceRecord.ScheduleName as ScheduleName,
                assetServiceRecord.SegmentName as SegmentName,
                assetServiceRecord.NextServiceLevel as NextSegmentName,

                serviceOrderItem.CompletedOn as ServiceDate,
                serviceOrderItem.OrderItemNumber as OrderItemNumber,
                serviceOrderItem.IsLimited as IsLimited,
                serviceOrderItem.ResultStatus as ResultStatus,
                serviceOrderItem.ServiceOrderId as ServiceOrderId,
                serviceOrderItem.ServiceLevel as ServiceLevel,
                serviceOrderItem.ServiceLevelCode as ServiceLevelCode,
                serviceOrderItem.NextServiceLevel as NextServiceLevel,
                serviceOrderItem.NextServiceLevelCode as NextServiceLevelCode,
                serviceOrderItem.AsFoundResult as AsFoundResult,
                serviceOrderItem.AsLeftResult as AsLeftResult,
                serviceOrderItem.CompletedByName as CompletedByName,
                completedByEmployee.Alias as CompletedByAlias,

                simpleProduct.ManufacturerPartNumber as PartNumber,
                productPart.DisplayPartNumber as DisplayPartNumber,

                site.CompanyId as OwnerCompanyId,
                company.CompanyName as OwnerCompanyName,

                serviceScheduleSegment.IntervalLength as IntervalLength,
                serviceScheduleSegment.IntervalCycle as IntervalCycle

                from
                (
            	    select distinct
            	    __soi.Id as Id,
            	    __soi.CompletedById as CompletedById,
                    __soi.CompletedOn as CompletedOn,
            	    __soi.AssetServiceRecordId as AssetServiceRecordId,
            	    __soi.OrderItemNumber as OrderItemNumber,
            	    __soi.ResultStatus as ResultStatus,
            	    __soi.ServiceOrderId as ServiceOrderId,
            	    __soi.ServiceLevel as ServiceLevel,
            	    __soi.ServiceLevelCode as ServiceLevelCode,
            	    __soi.NextServiceLevel as NextServiceLevel,
            	    __soi.NextServiceLevelCode as NextServiceLevelCode,
            	    __soi.AsFoundResult as AsFoundResult,
            	    __soi.AsLeftResult as AsLeftResult,
            	    __soi.CompletedByName as CompletedByName,
                    __soi.NextServiceDate as NextServiceDate,
            	    __soi.IsLimited as IsLimited
            	    from
            	    (
            		    select
            		    _soi.Id as Id,
            		    _soi.CompletedById as CompletedById,
                        _soi.CompletedOn as CompletedOn,
            		    _soi.AssetServiceRecordId as AssetServiceRecordId,
            		    _soi.OrderItemNumber as OrderItemNumber,
            		    _soi.ResultStatus as ResultStatus,
            		    _soi.ServiceOrderId as ServiceOrderId,
            		    _soi.ServiceLevel as ServiceLevel,
            		    _soi.ServiceLevelCode as ServiceLevelCode,
            		    _soi.NextServiceLevel as NextServiceLevel,
            		    _soi.NextServiceLevelCode as NextServiceLevelCode,
            		    _soi.AsFoundResult as AsFoundResult,
            		    _soi.AsLeftResult as AsLeftResult,
            		    _soi.CompletedByName as CompletedByName,
                        _soi.NextServiceDate as NextServiceDate,
            	        _soi.IsLimited as IsLimited
            		    from ServiceOrderItem as _soi
            		    where _soi.ServiceOrderId = @ServiceOrderId
            		    and _soi.WorkStatus <> @WorkStatus
            		    and _soi.IsDeleted = 0
            	    ) as __soi
            	    JOIN ServiceOrderItemTask as soit on soit.ServiceOrderItemId = __soi.Id
            	    JOIN ServiceTask as st on soit.ServiceTaskId= st.Id
            	    JOIN ServiceLevel as sl on st.ServiceLevelId = sl.Id
            	    JOIN ReportPreference as rp on sl.Id = rp.ServiceLevelId
            	    where rp.ReportDefinitionId = @ReportDefinitionId
                ) as serviceOrderItem

                JOIN AssetServiceRecord as assetServiceRecord on serviceOrderItem.AssetServiceRecordId = assetServiceRecord.Id
                JOIN Asset as asset on assetServiceRecord.AssetId = asset.Id
                LEFT JOIN Station as station ON asset.StationId = station.Id
                LEFT JOIN Environment as env on asset.EnvironmentId = env.Id
                JOIN Site as site on asset.SiteId = site.Id
                JOIN Company as company on site.CompanyId = company.Id
                JOIN Product as simpleProduct on asset.ProductId = simpleProduct.Id
                left join ProductPart as productPart on simpleProduct.Id = productPart.ProductId and productPart.CompanyId = company.Id
                LEFT JOIN ServiceScheduleSegment as serviceScheduleSegment on assetServiceRecord.ServiceScheduleSegmentId = serviceScheduleSegment.Id
                LEFT JOIN AssetPool as assetPool on asset.AssetPoolId = assetPool.Id

                LEFT JOIN Employee as completedByEmployee on serviceOrderItem.CompletedById = completedByEmployee.Id";

            // The innermost query keeps only items of this order that are not DoNotComplete and
            // not deleted. Asset, Site, Company and Product are inner joins, so an item is dropped
            // if any of these rows is missing. Station, Environment, AssetPool, ProductPart, the
            // schedule segment and the completing employee are left joins and come back null when
            // missing. ProductPart is matched on both the product and the company that owns the
            // asset's site, so DisplayPartNumber is the part number recorded for that company.
            // WorkStatus is bound as the enum's integer.
            return await _uow.QueryAsync<AssetSummaryView>(sql, new { ReportDefinitionId = reportDefinitionId, ServiceOrderId = serviceOrderId, WorkStatus = (int)WorkStatus.DoNotComplete });
        }

        /// <summary>
        /// Returns the attributes of the asset for a live item.
        /// </summary>
        public async Task<List<AssetAttributeReportView>> GetAssetAttributeReportViewsByItemAsync(int serviceOrderItemId)
        {
            // The query starts from a single item. Because the item points to one service record
            // and that record to one asset, every returned row shares the same AssetId. The join
            // on AssetAttribute is inner, so an asset with no attributes produces an empty list.
            // DISTINCT folds identical name and value pairs, while one attribute name stored with
            // two values gives two rows.
            var sql = @"SELECT distinct
            assetAttribute.AssetId as AssetId,
            attribute.Name as AttributeName,
            assetAttribute.Value as AttributeValue,
            attribute.IsService as IsService

            FROM ServiceOrderItem as serviceOrderItem
            JOIN AssetServiceRecord as assetServiceRecord on serviceOrderItem.AssetServiceRecordId = assetServiceRecord.Id
            JOIN Asset as asset on assetServiceRecord.AssetId = asset.Id
            JOIN AssetAttribute as assetAttribute on assetAttribute.AssetId = asset.Id
            JOIN Attribute as attribute on attribute.Id = assetAttribute.AttributeId

            WHERE
            serviceOrderItem.Id = @ServiceOrderItemId
            AND serviceOrderItem.IsDeleted = 0";

            return await _uow.QueryAsync<AssetAttributeReportView>(sql, new { ServiceOrderItemId = serviceOrderItemId });
        }

        /// <summary>
        /// Returns attribute rows for every asset on the order, with deleted items included.
        /// DISTINCT merges assets that appear on several items.
        /// </summary>
        public async Task<List<AssetAttributeReportView>> GetAssetAttributeReportViewsByOrderAsync(int serviceOrderId)
        {
            // Only items placed directly on the order are covered, and child orders are not
            // joined. Each row keeps its AssetId, so attributes of different assets stay apart
            // even when their names and values match.
            var sql = @"SELECT distinct
            assetAttribute.AssetId as AssetId,
            attribute.Name as AttributeName,
            assetAttribute.Value as AttributeValue,
            attribute.IsService as IsService

            FROM ServiceOrderItem as serviceOrderItem
            JOIN AssetServiceRecord as assetServiceRecord on serviceOrderItem.AssetServiceRecordId = assetServiceRecord.Id
            JOIN Asset as asset on assetServiceRecord.AssetId = asset.Id JOIN AssetAttribute as assetAttribute on assetAttribute.AssetId = asset.Id
            JOIN Attribute as attribute on attribute.Id = assetAttribute.AttributeId

            WHERE
            serviceOrderItem.ServiceOrderId = @ServiceOrderId";

            return await _uow.QueryAsync<AssetAttributeReportView>(sql, new { ServiceOrderId = serviceOrderId });
        }

        /// <summary>
        /// Returns the summary for a single item, skipping deleted items. QueryFirstAsync is used,
        /// so the item must exist.
        /// </summary>
        public async Task<AssetSummaryView> GetAssetSummaryViewAsync(int serviceOrderItemId)
        {
            // The columns match GetAssetSummaryViewsAsync, but the WHERE clause tests only the
            // item id and IsDeleted. The item therefore need not be bound to any report definition
            // through its tasks, and it is returned even when marked DoNotComplete. Inner joins on
            // AssetServiceRecord, Asset, Site, Company and Product mean an item missing any of
            // those rows gives no row.
            var query = @"SELECT distinct

            serviceOrderItem.Id as ServiceOrderItemId,
            assetServiceRecord.SerialNumberChange as SerialNumberChange,
            assetServiceRecord.SerialNumber as SerialNumber,
            assetServiceRecord.AssetTagChange as AssetTagChange,
            assetServiceRecord.AssetTag as AssetTag,
            assetServiceRecord.AssetUserChange as AssetUserChange,
            assetServiceRecord.AssetUser as AssetUser,
            assetServiceRecord.AssetDescription as AssetDescription,
            assetServiceRecord.AssetName as AssetName,
            assetServiceRecord.NextServiceDate as NextServiceDate,
            assetServiceRecord.ProviderCompany as ProviderCompany,
            assetServiceRecord.ProviderPhone as ProviderPhone,
            assetServiceRecord.AssetId as AssetId,
            assetServiceRecord.ServiceOrderNumber as ServiceOrderNumber,
            assetServiceRecord.CustomOrderNumber as CustomOrderNumber,
            assetServiceRecord.CertificateNumber as CertificateNumber,
            assetServiceRecord.ServiceNotes as ServiceNotes,
            assetServiceRecord.ProviderTechnician as ProviderTechnician,
            assetServiceRecord.ServiceCharge as ServiceCharge,
            assetServiceRecord.DueDate as DueDate,
            assetServiceRecord.PartsCharge as PartsCharge,
            assetServiceRecord.PartsChargeBeforeDiscount as PartsChargeBeforeDiscount,
            assetServiceRecord.RepairsCharge as RepairsCharge,
            assetServiceRecord.ScheduleName as ScheduleName,
            assetServiceRecord.SegmentName as SegmentName,
            assetServiceRecord.NextServiceLevel as NextSegmentName,

            asset.Class as Class,
            asset.Condition as Condition,
            asset.Criticality as Criticality,
            asset.EquipmentId as EquipmentId,
            asset.LegacyIdentifier as LegacyIdentifier,

            assetPool.Name as AssetPool,
            station.StationName as Station,
            env.RoomNumber as Room,

            serviceOrderItem.CompletedOn as ServiceDate,
            serviceOrderItem.OrderItemNumber as OrderItemNumber,
            serviceOrderItem.IsLimited as IsLimited,
            serviceOrderItem.ResultStatus as ResultStatus,
            serviceOrderItem.ServiceOrderId as ServiceOrderId,
            serviceOrderItem.ServiceLevel as ServiceLevel,
            serviceOrderItem.ServiceLevelCode as ServiceLevelCode,
            serviceOrderItem.NextServiceLevel as NextServiceLevel,
            serviceOrderItem.NextServiceLevelCode as NextServiceLevelCode,
            serviceOrderItem.AsFoundResult as AsFoundResult,
            serviceOrderItem.AsLeftResult as AsLeftResult,

            serviceOrderItem.CompletedByName as CompletedByName,
            completedByEmployee.Alias as CompletedByAlias,

            simpleProduct.ManufacturerPartNumber as PartNumber,
            productPart.DisplayPartNumber as DisplayPartNumber,

            site.CompanyId as OwnerCompanyId,
            company.CompanyName as OwnerCompanyName,

            serviceScheduleSegment.IntervalLength as IntervalLength,
            serviceScheduleSegment.IntervalCycle as IntervalCycle

            FROM ServiceOrderItem as serviceOrderItem
            JOIN AssetServiceRecord as assetServiceRecord on serviceOrderItem.AssetServiceRecordId = assetServiceRecord.Id
            JOIN Asset as asset on assetServiceRecord.AssetId = asset.Id
            LEFT JOIN Station as station ON asset.StationId = station.Id
            LEFT JOIN Environment as env on asset.EnvironmentId = env.Id
            JOIN Site as site on asset.SiteId = site.Id
            JOIN Company as company on site.CompanyId = company.Id
            JOIN Product as simpleProduct on asset.ProductId = simpleProduct.Id
            LEFT JOIN ProductPart as productPart on simpleProduct.Id = productPart.ProductId and productPart.CompanyId = company.Id
            LEFT JOIN AssetPool as assetPool on asset.AssetPoolId = assetPool.Id
            LEFT JOIN Employee as completedByEmployee on serviceOrderItem.CompletedById = completedByEmployee.Id
            LEFT JOIN ServiceScheduleSegment as serviceScheduleSegment on assetServiceRecord.ServiceScheduleSegmentId = serviceScheduleSegment.Id

            WHERE
            serviceOrderItem.Id = @ServiceOrderItemId
            AND serviceOrderItem.IsDeleted = 0";

            return await _uow.QueryFirstAsync<AssetSummaryView>(query, new { ServiceOrderItemId = serviceOrderItemId, WorkStatus = (int)WorkStatus.DoNotComplete });
        }

        /// <summary>
        /// Returns only the items placed directly on this order. Items on child orders are not
        /// included.
        /// </summary>
        public async Task<int[]> GetOrderItemIdsByOrderAsync(int serviceOrderId)
        {
            // There is no ORDER BY, so the ids come back in database order. Deleted items are
            // excluded.
            var sql = @"SELECT soi.Id
            FROM ServiceOrderItem as soi
            WHERE soi.ServiceOrderId = @ServiceOrderId AND soi.IsDeleted = 0";

            // The int array can be passed straight to the item-based overloads in this class, such
            // as GetMeasurementViewsByItemsAsync or GetOrderSummaryViewsByItemsAsync.
            return await _uow.QueryIdsAsync(sql, new { ServiceOrderId = serviceOrderId });
        }

        /// <summary>
        /// Returns one row per listed item with its largest channel count and a flag for individual
        /// channel logic. The item clause tests only soi.Id, so a listed item is included whatever
        /// its IsDeleted value.
        /// </summary>
        public async Task<List<ServiceOrderItemChannelView>> GetServiceOrderItemChannelViewsByItemsAsync(int[] serviceOrderItemIds)
        {
            // An empty array returns early, so the template is never formatted with an empty IN
            // list.
            if (serviceOrderItemIds.Empty())
            {
                return new List<ServiceOrderItemChannelView>();
            }

            // The item ids are written straight into the IN list, so no ServiceOrderId parameter
            // is needed. An empty array returns early, before any SQL is built.
            var where = "WHERE soi.Id  IN (" + serviceOrderItemIds.AsSqlArray() + ")";
            // string.Format replaces {0} in the template with the WHERE clause. The template
            // contains no other braces, so Format has nothing else to parse.
            var query = string.Format(ServiceOrderItemChannelViewsQuery, where);

            // These enum values are passed without an int cast, while the order overload casts
            // them. The query compares them with mPoint.ChannelsType.
            return await _uow.QueryAsync<ServiceOrderItemChannelView>(query, new
            {
                IndividualAcrossLogic = MultipleChannelLogic.IndividualAcrossLogic,
                IndividualDownLogic = MultipleChannelLogic.IndividualDownLogic
            });
        }

        /// <summary>
        /// Returns the same per-item channel rows as the item overload, for the non-deleted items
        /// placed directly on this order. Child orders are not reached because only
        /// soi.ServiceOrderId is tested.
        /// </summary>
        public async Task<List<ServiceOrderItemChannelView>> GetServiceOrderItemChannelViewsByOrderAsync(int serviceOrderId)
        {
            // @ServiceOrderId stays in the text as a placeholder after Format and is bound from
            // the parameter object below. The filter sits inside the DISTINCT subquery, so deleted
            // items are removed before grouping.
            var where = "WHERE soi.ServiceOrderId = @ServiceOrderId AND soi.IsDeleted = 0";
            // GROUP BY includes ClientVendorId, but each item belongs to one order and so to one
            // vendor, which gives one row per item. For example, an item with points of
            // ChannelCount 1 and 4, one of them using IndividualDownLogic, reports ChannelsCount 4
            // and UseChannelConditionLogic 1.
            var query = string.Format(ServiceOrderItemChannelViewsQuery, where);

            return await _uow.QueryAsync<ServiceOrderItemChannelView>(query, new { IndividualAcrossLogic = (int)MultipleChannelLogic.IndividualAcrossLogic, IndividualDownLogic = (int)MultipleChannelLogic.IndividualDownLogic, ServiceOrderId = serviceOrderId });
        }

        /// <summary>
        /// The ids are written straight into the IN list.
        /// </summary>
        public async Task<List<EmployeeNameView>> GetEmployeeNameViewAsync(IEnumerable<int> employeeIds)
        {
            // The IN list matches rows of Employee, so a duplicate id in employeeIds still yields
            // that employee once. An id with no Employee row is simply missing from the result.
            var sql = @"SELECT
            employee.Id as EmployeeId,
            employee.Alias as Alias,
            employee.CustomerFirstName as FirstName,
            employee.CustomerLastName as LastName

            FROM Employee as employee
            WHERE employee.Id IN (" + employeeIds.AsSqlArray() + ")";
            return await _uow.QueryAsync<EmployeeNameView>(sql);
        }

        /// <summary>
        /// Covers the order and its child orders, and skips deleted items. Each item can yield
        /// several rows: one per part through the left join on ServiceOrderItemPart, and one per
        /// parent-system link.
        /// </summary>
        public async Task<List<OrderSummaryView>> GetOrderSummaryViewsByOrderAsync(int serviceOrderId)
        {
            // The clause uses the aliases soi and so, which the template declares for
            // ServiceOrderItem and ServiceOrder. For an order 50 with child order 51, items on
            // both are returned. Rows from 51 carry ParentOrderId 50 and LinkedOrderNumber set to
            // 51's CustomOrderNumber. Rows from 50, if it has no parent, carry null for both.
            var where = "WHERE soi.IsDeleted = 0 AND (so.Id = @ServiceOrderId OR so.ParentOrderId = @ServiceOrderId)";
            var query = string.Format(OrderSummaryQuery, where);

            return await _uow.QueryAsync<OrderSummaryView>(query, new { ServiceOrderId = serviceOrderId });
        }

        /// <summary>
        /// An empty array returns an empty list. Deleted items are excluded.
        /// </summary>
        public async Task<List<OrderSummaryView>> GetOrderSummaryViewsByItemsAsync(int[] serviceOrderItemIds)
        {
            // When the id array is empty, this returns before the template is formatted.
            if (serviceOrderItemIds.Empty())
            {
                return new List<OrderSummaryView>();
            }

            // Unlike the order overload, this clause does not look at ParentOrderId. It takes
            // exactly the listed items, on whatever order they sit, minus deleted ones.
            var where = "WHERE soi.Id IN (" + serviceOrderItemIds.AsSqlArray() + ") AND soi.IsDeleted = 0";
            var query = string.Format(OrderSummaryQuery, where);

            // No parameter object is passed. The template has no @ placeholders, and the ids are
            // already in the text.
            return await _uow.QueryAsync<OrderSummaryView>(query);
        }

        /// <summary>
        /// The area comes from the tool's asset. A tool in several areas yields one row per area.
        /// </summary>
        public async Task<List<ReferenceStandardReport>> GetReferenceStandardsByItemsAsync(int[] serviceOrderItemIds)
        {
            // The Tool join is on mTool.ToolId, so a measurement tool with no ToolId, or one whose
            // Tool has no areas, still yields one row with a null Area. Every tool attached to the
            // listed items is returned, whether or not a measurement refers to it.
            // GetReferenceStandardToolIdsByItemsAsync applies that measurement test to
            // non-auxiliary tools.
            var sql = @"SELECT DISTINCT
            mTool.IsAuxiliary as IsAuxiliary,
            mTool.ToolTypeName as ToolTypeName,
            mTool.ToolDescription as ToolDescription,
            mTool.ToolId as ToolId,
            mTool.NextServiceDate as NextServiceDate,
            mTool.Manufacturer as Manufacturer,
            mTool.ManufacturerPartNumber as ManufacturerPartNumber,
            mTool.SerialNumber as SerialNumber,
            mTool.ToolName as ToolName,
            mTool.LastServiceDate as LastServiceDate,
            mTool.CalibratedBy as CalibratedBy,
            mTool.CertificateNumber as CertificateNumber,
            mTool.AssetUser as AssetUser,
            mTool.AssetTag as AssetTag,
            mTool.ToolSite as ToolSite,
            mTool.ToolRoom as ToolRoom,
            mTool.ToolStation as ToolStation,
            mTool.ToolLocation as ToolLocation,
            mTool.ServiceOrderItemId as ServiceOrderItemId,
            mTool.EquipmentId as EquipmentId,
            area.AreaName as Area
            FROM MeasurementTool as mTool
            LEFT JOIN Tool as tool on mTool.ToolId = tool.Id
            LEFT JOIN AssetArea AS assetArea ON assetArea.AssetId = tool.AssetId
            LEFT JOIN Area AS area ON area.Id = assetArea.AreaId
            WHERE mTool.ServiceOrderItemId IN (" + serviceOrderItemIds.AsSqlArray() + ")";

            return await _uow.QueryAsync<ReferenceStandardReport>(sql);
        }

        /// <summary>
        /// The reference tools cover the order and its child orders. DISTINCT folds rows that the
        /// area joins would otherwise repeat.
        /// </summary>
        public async Task<List<ReferenceStandardReport>> GetReferenceStandardsByOrderAsync(int serviceOrderId)
        {
            // This uses the same columns as the item overload. The inner joins to item and order
            // limit tools to items on this order or on its direct child orders. A grandchild
            // order, whose ParentOrderId points at a child, is not reached. IsDeleted is not
            // tested, so tools on deleted items are included.
            var sql = @"SELECT DISTINCT
            mTool.IsAuxiliary as IsAuxiliary,
            mTool.ToolTypeName as ToolTypeName,
            mTool.ToolDescription as ToolDescription,
            mTool.ToolId as ToolId,
            mTool.NextServiceDate as NextServiceDate,
            mTool.Manufacturer as Manufacturer,
            mTool.ManufacturerPartNumber as ManufacturerPartNumber,
            mTool.SerialNumber as SerialNumber,
            mTool.ToolName as ToolName,
            mTool.LastServiceDate as LastServiceDate,
            mTool.CalibratedBy as CalibratedBy,
            mTool.CertificateNumber as CertificateNumber,
            mTool.AssetUser as AssetUser,
            mTool.AssetTag as AssetTag,
            mTool.ToolSite as ToolSite,
            mTool.ToolRoom as ToolRoom,
            mTool.ToolStation as ToolStation,
            mTool.ToolLocation as ToolLocation,
            mTool.ServiceOrderItemId as ServiceOrderItemId,
            mTool.EquipmentId as EquipmentId,
            area.AreaName as Area
            FROM MeasurementTool as mTool
            LEFT JOIN Tool as tool on mTool.ToolId = tool.Id
            LEFT JOIN AssetArea AS assetArea ON assetArea.AssetId = tool.AssetId
            LEFT JOIN Area AS area ON area.Id = assetArea.AreaId
            JOIN ServiceOrderItem as soi on mTool.ServiceOrderItemId = soi.Id
            JOIN ServiceOrder as so on soi.ServiceOrderId = so.Id
            WHERE so.Id = @ServiceOrderId OR so.ParentOrderId = @ServiceOrderId";

            return await _uow.QueryAsync<ReferenceStandardReport>(sql, new { ServiceOrderId = serviceOrderId });
        }

        /// <summary>
        /// Collects the distinct tool ids used for an item's measurements. Non-auxiliary tools
        /// count only when a measurement refers to them as the primary or additional tool.
        /// Auxiliary tools count just by being attached to the item. UNION ALL keeps duplicates,
        /// and the outer DISTINCT removes them.
        /// </summary>
        public async Task<int[]> GetReferenceStandardToolIdsByItemsAsync(int[] serviceOrderItemIds)
        {
            // The item id list is spliced three times, once per branch. The first branch takes
            // non-auxiliary tools referenced through MeasurementToolId, the second takes those
            // referenced through MeasurementAdditionalToolId, and the third takes every auxiliary
            // tool on the items. For example, a non-auxiliary tool attached to an item but never
            // referenced by a measurement is left out, while an auxiliary tool in the same
            // situation is included. Every branch drops null ToolId values, so the result holds
            // only real tool ids.
            var sql = @"SELECT DISTINCT
            mTool.ToolId
            FROM (
            	SELECT
            	mTool.ToolId
            	FROM Measurement as measurement
            	JOIN MeasurementTool as mTool on measurement.MeasurementToolId = mTool.Id
            	WHERE mTool.ServiceOrderItemId IN (" + serviceOrderItemIds.AsSqlArray() + ") AND mTool.ToolId IS NOT NULL AND mTool.IsAuxiliary = 0 UNION ALL SELECT mTool.ToolId FROM Measurement as measurement JOIN MeasurementTool as mTool on measurement.MeasurementAdditionalToolId = mTool.Id WHERE mTool.ServiceOrderItemId IN (" + serviceOrderItemIds.AsSqlArray() + ") AND mTool.ToolId IS NOT NULL AND mTool.IsAuxiliary = 0 UNION ALL SELECT mTool.ToolId FROM MeasurementTool as mTool WHERE mTool.ServiceOrderItemId IN (" + serviceOrderItemIds.AsSqlArray() + ") AND mTool.ToolId IS NOT NULL AND mTool.IsAuxiliary = 1 ) mTool";

            // QueryIdsAsync reads the single ToolId column into the int array.
            var toolIds = await _uow.QueryIdsAsync(sql);

            return toolIds;
        }

        /// <summary>
        /// Unlike the summary and reference-tool queries, this one matches only the order itself,
        /// so child orders are not included.
        /// </summary>
        public async Task<List<MeasurementView>> GetMeasurementViewsByOrderAsync(int serviceOrderId)
        {
            // Only so.Id is filtered. soi.IsDeleted is not tested, so measurements on deleted
            // items of the order are included.
            var where = "WHERE so.Id = @ServiceOrderId";
            // The template's ORDER BY follows {0}, so the formatted WHERE clause lands just before
            // the sort.
            var query = string.Format(MeasurementViewQuery, where);

            return await _uow.QueryAsync<MeasurementView>(query, new { ServiceOrderId = serviceOrderId });
        }

        /// <summary>
        /// An empty array returns an empty list.
        /// </summary>
        public async Task<List<MeasurementView>> GetMeasurementViewsByItemsAsync(int[] serviceOrderItemIds)
        {
            // An empty array returns here, before the IN list is written.
            if (serviceOrderItemIds.Empty())
            {
                return new List<MeasurementView>();
            }

            // This clause tests only the item id, so a listed item is included whatever its
            // IsDeleted value, and items keep the certificate sort order from the template.
            var where = "WHERE soi.Id IN (" + serviceOrderItemIds.AsSqlArray() + ")";
            var query = string.Format(MeasurementViewQuery, where);

            // No parameter object is needed, because the template uses no @ placeholders and the
            // ids are in the text.
            return await _uow.QueryAsync<MeasurementView>(query);
        }

        /// <summary>
        /// Returns environmental condition factors for the order's measurements. DISTINCT removes
        /// repeats when many measurements share one condition.
        /// </summary>
        public async Task<List<MeasurementConditionFactorView>> GetMeasurementFactorViewsByOrderAsync(int serviceOrderId)
        {
            // A factor reaches a measurement through the shared MeasurementConditionId, so every
            // factor of a condition is joined once for each measurement that used it. Rows keep
            // ServiceOrderItemId and BatchType, so one condition used in both the as-found and the
            // as-left batch of an item gives separate rows. Only items placed directly on this
            // order are covered, and deleted items are not filtered out.
            var sql = @"SELECT DISTINCT
            mBatch.ServiceOrderItemId as ServiceOrderItemId,
            mBatch.BatchType as BatchType,
            mFactor.MeasurementConditionId as MeasurementConditionId,
            mFactor.FactorId as FactorId,
            mFactor.FactorUom as UnitOfMeasure,
            mFactor.FactorValue as [Value]

            FROM Measurement as m
            JOIN MeasurementBatch as mBatch on m.MeasurementBatchId = mBatch.Id
            JOIN MeasurementConditionFactor as mFactor on m.MeasurementConditionId = mFactor.MeasurementConditionId
            JOIN ServiceOrderItem as soi on mBatch.ServiceOrderItemId = soi.Id

            WHERE soi.ServiceOrderId = @ServiceOrderId";

            return await _uow.QueryAsync<MeasurementConditionFactorView>(sql, new { ServiceOrderId = serviceOrderId });
        }

        /// <summary>
        /// An empty array returns an empty list without querying.
        /// </summary>
        public async Task<List<MeasurementConditionFactorView>> GetMeasurementFactorViewsByItemsAsync(int[] serviceOrderItemIds)
        {
            // With no ids, the method returns before building the IN list.
            if (serviceOrderItemIds.Empty())
            {
                return new List<MeasurementConditionFactorView>();
            }

            // This filters on mBatch.ServiceOrderItemId, so ServiceOrderItem does not need to be
            // joined, unlike the order overload.
            var sql = @"SELECT DISTINCT
            mBatch.ServiceOrderItemId as ServiceOrderItemId,
            mBatch.BatchType as BatchType,
            mFactor.MeasurementConditionId as MeasurementConditionId,
            mFactor.FactorId as FactorId,
            mFactor.FactorUom as UnitOfMeasure,
            mFactor.FactorValue as [Value]

            FROM Measurement as m
            JOIN MeasurementBatch as mBatch on m.MeasurementBatchId = mBatch.Id
            JOIN MeasurementConditionFactor as mFactor on m.MeasurementConditionId = mFactor.MeasurementConditionId

            WHERE mBatch.ServiceOrderItemId IN (" + serviceOrderItemIds.AsSqlArray() + ")";

            return await _uow.QueryAsync<MeasurementConditionFactorView>(sql);
        }

        /// <summary>
        /// Returns the checklist tasks that are available and not hidden, sorted by DisplayOrder.
        /// </summary>
        public async Task<List<ServiceOrderItemTaskReport>> GetServiceOrderItemTaskReportsAsync(int[] serviceOrderItemIds)
        {
            // All three Where conditions must hold: availability other than NotAvailable, item in
            // the list, and not hidden. The Contains call becomes part of the database query and
            // is not run in memory, so an empty array matches nothing and gives an empty list.
            // DisplayOrder sorts across all items together, so tasks of different items are
            // interleaved. Group by ServiceOrderItemId to get per-item checklists.
            var query = await _uow.ServiceOrderItemTaskRepository.Source
                .Where(item => item.Availability != ServiceTaskAvailability.NotAvailable)
                .Where(item => serviceOrderItemIds.Contains(item.ServiceOrderItemId))
                .Where(item => !item.HideFromChecklist)
                .OrderBy(item => item.DisplayOrder)
                .Select(item => new ServiceOrderItemTaskReport
                {
                    ServiceOrderItemId = item.ServiceOrderItemId,
                    TaskName = item.TaskName,
                    AsLeftDetails = item.AsLeftDetails,
                    AsFoundDetails = item.AsFoundDetails
                })
                .ToListAsync();

            return query;
        }

        /// <summary>
        /// Returns only Optional and Mandatory tasks, including hidden ones, since
        /// HideFromChecklist is not filtered here.
        /// </summary>
        public async Task<List<ServiceOrderItemOptionReport>> GetServiceOrderItemOptionReportsAsync(int[] serviceOrderItemIds)
        {
            // Only the Optional and Mandatory values pass, and the hidden flag is ignored. A
            // hidden Mandatory task therefore appears here but not in
            // GetServiceOrderItemTaskReportsAsync. A visible task of any availability other than
            // NotAvailable, Optional or Mandatory appears there but not here.
            var query = await _uow.ServiceOrderItemTaskRepository.Source
                .Where(item => item.Availability == ServiceTaskAvailability.Optional || item.Availability == ServiceTaskAvailability.Mandatory)
                .Where(item => serviceOrderItemIds.Contains(item.ServiceOrderItemId))
                .OrderBy(item => item.DisplayOrder)
                .Select(item => new ServiceOrderItemOptionReport
                {
                    IsHourly = item.IsHourly,
                    Price = item.Price,
                    ServiceCharge = item.ServiceCharge,
                    ServiceOrderItemId = item.ServiceOrderItemId,
                    TimeSpent = item.TimeSpent,
                    TaskName = item.TaskName
                })
                .ToListAsync();

            return query;
        }

        /// <summary>
        /// Returns documents for the order that are bound to this report definition. Because of the
        /// left join on Employee, the creator name may be null.
        /// </summary>
        public async Task<List<DocumentView>> GetDocumentReportsAsync(int serviceOrderId, int reportDefinitionId)
        {
            // Only ServiceOrderId is tested, so documents of child orders are not included. There
            // is no revision filter, so every stored revision for this order and definition is
            // returned, each with its RevisionNumber and its ServiceOrderItemId. A caller can use
            // these to place documents under items or pick the latest revision.
            var sql = @"SELECT
            controlledDocument.ServiceOrderId as ServiceOrderId,
            controlledDocument.ServiceOrderItemId as ServiceOrderItemId,
            controlledDocument.RevisionNumber as RevisionNumber,
            controlledDocument.DocumentName as DocumentName,
            employee.CustomerFirstName as CreatedByFirstName,
            employee.CustomerLastName as CreatedByLastName,
            controlledDocument.UpdatedOn as UpdatedOn
            FROM ControlledDocument as controlledDocument
            left join Employee as employee on controlledDocument.CreatedById = employee.Id

            WHERE controlledDocument.ServiceOrderId = @ServiceOrderId
            AND controlledDocument.ReportDefinitionId = @ReportDefinitionId";

            return await _uow.QueryAsync<DocumentView>(sql, new { ServiceOrderId = serviceOrderId, ReportDefinitionId = reportDefinitionId });
        }

        /// <summary>
        /// Because of the left join, an assignment whose employee is missing still gives a row,
        /// with null fields.
        /// </summary>
        public async Task<List<ServiceOrderAssigneeView>> GetServiceOrderAssigneeViewsAsync(int serviceOrderId)
        {
            // DISTINCT compares the five name and contact columns. Two assignments of the same
            // employee therefore give one row, and different employees with identical name, alias,
            // email and title would also merge. All assignments whose EmployeeId matches no
            // Employee collapse into a single all-null row.
            var sql = @"
            SELECT distinct
            employee.CustomerFirstName as FirstName,
            employee.CustomerLastName as LastName,
            employee.Alias as Alias,
            employee.CustomerEmail as Email,
            employee.Title as Title

            FROM ServiceOrderAssignment as serviceOrderAssignment
            left join Employee as employee on serviceOrderAssignment.EmployeeId = employee.Id

            WHERE serviceOrderAssignment.ServiceOrderId = @ServiceOrderId";

            return await _uow.QueryAsync<ServiceOrderAssigneeView>(sql, new { ServiceOrderId = serviceOrderId });
        }

        /// <summary>
        /// Returns only measurement sets that name an Excel form. DISTINCT keeps one row for each
        /// set and item.
        /// </summary>
        public async Task<List<ExcelFormView>> GetExcelFormViewsAsync(int[] serviceOrderItemIds)
        {
            // The join through Measurement and MeasurementPoint ties each set to recorded
            // measurements. A set that names an Excel form but holds no measurement rows is not
            // returned. Only a null ExcelFormName is filtered out; an empty name still passes.
            var sql = @"SELECT distinct
            mSet.Id as MeasurementSetId,
            mSet.ExcelFormName,
            soi.Id as ServiceOrderItemId

            FROM Measurement as m
            JOIN MeasurementBatch as mBatch on m.MeasurementBatchId = mBatch.Id
            JOIN MeasurementPoint as mPoint on m.MeasurementPointId = mPoint.Id
            JOIN MeasurementSet as mSet on mPoint.MeasurementSetId = mSet.Id
            JOIN ServiceOrderItem as soi on mBatch.ServiceOrderItemId = soi.Id

            WHERE mBatch.ServiceOrderItemId IN (" + serviceOrderItemIds.AsSqlArray() + @")
            and mSet.ExcelFormName is not null";

            return await _uow.QueryAsync<ExcelFormView>(sql);
        }

        /// <summary>
        /// Uses the same filter as GetServiceOrderItemTaskReportsAsync and adds pricing and
        /// description fields. The task ids feed GetServiceOrderItemFieldViewsByTasksAsync.
        /// </summary>
        public async Task<List<ServiceOrderItemTaskReportView>> GetServiceOrderItemTaskReportsByOrderItemsAsync(int[] serviceOrderItemIds)
        {
            // Id is the task's own id. Collecting it from these rows gives the argument for
            // GetServiceOrderItemFieldViewsByTasksAsync, which then returns fields only for
            // visible, available tasks. ServiceTaskDescription and ServiceLevelDescription are
            // exposed as TaskDescription and LevelDescription. Rows are sorted by DisplayOrder
            // across all items together.
            var query = await _uow.ServiceOrderItemTaskRepository.Source
                .Where(item => item.Availability != ServiceTaskAvailability.NotAvailable)
                .Where(item => serviceOrderItemIds.Contains(item.ServiceOrderItemId))
                .Where(item => !item.HideFromChecklist)
                .OrderBy(item => item.DisplayOrder)
                .Select(item => new ServiceOrderItemTaskReportView
                {
                    Id = item.Id,
                    IsHourly = item.IsHourly,
                    Price = item.Price,
                    ServiceCharge = item.ServiceCharge,
                    ServiceOrderItemId = item.ServiceOrderItemId,
                    TaskName = item.TaskName,
                    TaskDescription = item.ServiceTaskDescription,
                    LevelDescription = item.ServiceLevelDescription,
                    AsLeftDetails = item.AsLeftDetails,
                    AsFoundDetails = item.AsFoundDetails,
                    TimeSpent = item.TimeSpent,
                })
                .ToListAsync();

            return query;
        }

        /// <summary>
        /// Fields with a null or empty Name are skipped, because Name is used as the FieldId.
        /// </summary>
        public async Task<List<ServiceOrderItemFieldView>> GetServiceOrderItemFieldViewsByTasksAsync(int[] serviceOrderItemTaskIds)
        {
            // Unlike GetServiceOrderItemFieldsByOrderItemsAsync, there is no join to
            // ServiceOrderItemTask. Rows carry the task id but not the item id, so a caller maps
            // them back to items through the task list it passed in. DISTINCT over Value, Name and
            // task id folds exact repeats within one task.
            var sql = @"SELECT DISTINCT
            itemField.Value as Value,
            itemField.Name as FieldId,
            itemField.ServiceOrderItemTaskId as ServiceOrderItemTaskId

            FROM ServiceOrderItemField as itemField

            WHERE itemField.serviceOrderItemTaskId IN (" + serviceOrderItemTaskIds.AsSqlArray() + @")
            AND itemField.Name IS NOT NULL
            AND itemField.Name <> ''";

            // The result type is the ServiceOrderItemFieldView chosen by the using alias at the
            // top, from Sydabex.Report.Views.
            return await _uow.QueryAsync<ServiceOrderItemFieldView>(sql);
        }
        #endregion

        #region Private Members

        /// <summary>
        /// This is the only instance field. It is set once in the constructor, and every query
        /// method runs through it.
        /// </summary>
        private readonly IReportingUnitOfWork _uow;

        /// <summary>
        /// GROUP BY with max() reduces all of an item's measurement points to a single row. The row
        /// carries the largest channel count and a 1 if any point uses Individual Across or
        /// Individual Down channel logic. The left joins keep items that have no measurements; for
        /// those, both values come back null.
        /// </summary>
        private const string ServiceOrderItemChannelViewsQuery =
            @"SELECT
                result.ServiceOrderItemId as ServiceOrderItemId,
                result.ClientVendorId as ClientVendorId,
                max(result.ChannelCount) as ChannelsCount,
                max(result.UseChannelConditionLogic) as UseChannelConditionLogic

                FROM (
	                SELECT DISTINCT

	                soi.Id as ServiceOrderItemId,
	                mPoint.ChannelCount as ChannelCount,
	                cv.Id as ClientVendorId,
	                CASE WHEN (mPoint.ChannelsType = @IndividualAcrossLogic OR mPoint.ChannelsType = @IndividualDownLogic) THEN 1 ELSE 0  END as UseChannelConditionLogic

	                FROM ServiceOrderItem as soi
                    JOIN ServiceOrder as so on soi.ServiceOrderId = so.Id
                    JOIN ClientVendor as cv on so.VendorId = cv.Id
	                LEFT JOIN MeasurementBatch as mBatch on soi.Id = mBatch.ServiceOrderItemId
	                LEFT JOIN MeasurementSet as mSet on mBatch.Id = mSet.MeasurementBatchId
	                LEFT JOIN MeasurementPoint as mPoint on mSet.Id = mPoint.MeasurementSetId

	                {0}
                ) as result

                GROUP BY result.ServiceOrderItemId, result.ClientVendorId";

        /// <summary>
        /// The template gets its WHERE clause through string.Format at {0}. Any literal brace added
        /// to this SQL must be doubled, or Format will throw FormatException.
        /// </summary>
        private const string OrderSummaryQuery =
            @"SELECT

            so.ParentOrderId as ParentOrderId,
            so.ServiceOrderNumber as ServiceOrderNumber,
            so.CustomOrderNumber as CustomOrderNumber,
            CASE WHEN so.ParentOrderId IS NULL THEN NULL ELSE so.CustomOrderNumber END as LinkedOrderNumber,

            soi.ServiceOrderId as OrderId,
            soi.Id as OrderItemId,
            soi.DocumentNumber as DocumentNumber,
            soi.DocumentSection as DocumentSection,
            soi.ServiceLevel as ServiceLevel,
            soi.ServiceLevelCode as ServiceLevelCode,
            soi.ServiceType as ServiceType,
            soi.ResultStatus as ResultStatus,
            soi.AsFoundCheck as AsFoundStatus,
            soi.AsLeftCheck as AsLeftStatus,
            soi.ServiceComments as ServiceComments,
            soi.WorkStatus as WorkStatus,
            soi.CustomWorkStatus as CustomWorkStatus,
            soi.ClientNotes as ClientNotes,
            soi.ServiceTotal as ServiceCharge,
            soi.UpdatedBy as UpdatedBy,
            soi.UpdatedOnUtc as UpdatedOn,
            soi.OrderItemNumber as OrderItemNumber,
            soi.CompletedByName as CompletedByName,
            soi.CompletedOn as CompletedOn,
            soi.ReceivedOn as ReceivedOn,
            soi.IsLimited as IsLimited,
            soi.AsFoundResult as AsFoundResult,
            soi.AsLeftResult as AsLeftResult,
            soi.OverrideRepairsTotal as OverrideRepairsTotal,
            soi.OverridePartsTotal as OverridePartsTotal,
            soi.ServiceTotal as ServiceTotal,
            soi.RepairsTotal as RepairsTotal,
            soi.PartsTotal as PartsTotal,
            soi.PartsTotalBeforeDiscount as PartsTotalBeforeDiscount,
            soi.AsFoundStandardGroupId as AsFoundSpecificationGroupId,
            soi.AsLeftStandardGroupId as AsLeftSpecificationGroupId,
            soi.DocumentNumberValues as DocumentNumberValues,

            soip.Price as PartRepairPrice,
            case when soip.IsTaxable is null then 0 else soip.IsTaxable end as IsTaxable,
            soip.Discount as Discount,
            soip.Quantity as Quantity,
            soip.Description as PartDescription,
            soip.Name as PartName,
            soip.DeliveryCharge as DeliveryCharge,
            CASE WHEN soip.IsHourlyPricing is null then 0 else soip.IsHourlyPricing end as IsHourlyPricing,
            soip.TimeSpentInMinutes as TimeSpentInMinutes,
            soip.Id as OrderItemPartId,

            sc.RepairsDiscount as ContractRepairsDiscount,
            sc.PartsDiscount as ContractPartsDiscount,

            asr.CertificateNumber as CertificateNumber,
            asr.ScheduleName as ScheduleName,
            asr.SegmentName as SegmentName,
            asr.NextServiceLevel as NextSegmentName,
            asr.DueDate as OriginalDueDate,
            asr.NextServiceDate as NextServiceDate,
            soi.CompletedOn as ServiceDate,
            cv.VendorCompanyId as VendorId,
            asset.Location as Location,
            asset.Id as AssetId,
            asset.Class as AssetClass,
            asset.Condition as AssetCondition,
            asset.Criticality as AssetCriticality,
            asset.AssetName as AssetName,
            department.Name as Department,
            asset.AssetDescription as AssetDescription,
            asset.DocumentNumber as AssetDocumentNumber,
            asset.DocumentSection as AssetDocumentSection,
            asset.EquipmentId as EquipmentId,
            asset.LegacyIdentifier as LegacyIdentifier,
            asset.ActivationDate as ActivationDate,
            asset.PurchaseDate as PurchaseDate,
            asset.Notes as AssetServiceNotes,
            asset.PurchaseDate as PurchaseDate,

            station.StationName as Station,

            assetPool.Name as AssetPool,

            serviceScheduleSegment.IntervalLength as IntervalLength,
            serviceScheduleSegment.IntervalCycle as IntervalCycle,

            site.SiteName as Site,
            AssetShippingAddress.Address1 as AssetShippingAddress1,
            AssetShippingAddress.Address2 as AssetShippingAddress2,
            AssetShippingAddress.FirstName as AssetShippingFirstName,
            AssetShippingAddress.LastName as AssetShippingLastName,
            AssetShippingAddress.Email as AssetShippingEmail,
            AssetShippingAddress.Company as AssetShippingCompany,
            AssetShippingAddress.City as AssetShippingCity,
            AssetShippingAddress.ZipPostalCode as AssetShippingZip,
            AssetShippingAddress.PhoneNumber as AssetShippingPhoneNumber,
            AssetShippingAddress.FaxNumber as AssetShippingFaxNumber,
            AssetShippingAddressCountry.Name as AssetShippingCountry,
            AssetShippingAddressState.Name as AssetShippingState,

            parentAsset.AssetUser as ParentAssetUser,
            parentAsset.AssetTag as ParentAssetTag,
            parentAsset.SerialNumber as ParentSerialNumber,
            parentAsset.Location as ParentLocation,
            parentSimpleProduct.ManufacturerPartNumber as ParentManufacturerPartNumber,
            parentMan.Name as ParentManufacturer,

            env.RoomNumber as Room,

            COALESCE(asset.AssetMaker, man.Name) as AssetMaker,

            groupedProduct.Name as ProductName,
            simpleProduct.Name as ProductDescription,

            simpleProduct.ManufacturerPartNumber as PartNumber,
            leafCategory.Name as CategoryName,

            CASE WHEN (asr.SerialNumberChange IS NULL OR asr.SerialNumberChange = '') THEN asr.SerialNumber ELSE asr.SerialNumberChange END as SerialNumber,
            CASE WHEN (asr.AssetTagChange IS NULL OR asr.AssetTagChange = '') THEN asr.AssetTag ELSE asr.AssetTagChange END as AssetTag,
            CASE WHEN (asr.AssetUserChange IS NULL OR asr.AssetUserChange = '') THEN asr.AssetUser ELSE asr.AssetUserChange END as AssetUser,

            (select
            _sop.Revision as Revision
            from Sop as _sop
            WHERE _sop.Code IS NOT NULL AND _sop.Code <> '' AND soi.DocumentNumber = _sop.Code LIMIT 1) as Revision,

            (select
            _sop.EffectiveDate as EffectiveDate
            from Sop as _sop
            WHERE _sop.Code IS NOT NULL AND _sop.Code <> '' AND soi.DocumentNumber = _sop.Code LIMIT 1) as EffectiveDate,

            (select
            _av.VendorTag
            from AssetVendor as _av
            WHERE _av.AssetId = asset.Id AND _av.ClientVendorId = so.VendorId LIMIT 1) as VendorTag,

            (select
            _av.VendorNotes
            from AssetVendor as _av
            WHERE _av.AssetId = asset.Id AND _av.ClientVendorId = so.VendorId LIMIT 1) as VendorServiceNotes,

            (select
            _pp.DisplayPartNumber
            from ProductPart as _pp
            where _pp.ProductId = simpleProduct.Id and _pp.CompanyId = cv.VendorCompanyId LIMIT 1) as DisplayPartNumber,

            (select
            _pp.DisplayName
            from ProductPart as _pp
            where _pp.ProductId = simpleProduct.Id and _pp.CompanyId = cv.VendorCompanyId LIMIT 1) as DisplayName,

            (select
            _pp.DisplayPartNumber
            from ProductPart as _pp
            where _pp.ProductId = parentSimpleProduct.Id and _pp.CompanyId = cv.VendorCompanyId LIMIT 1) as ParentDisplayPartNumber,

            (select
            _pp.DisplayName
            from ProductPart as _pp
            where _pp.ProductId = parentSimpleProduct.Id and _pp.CompanyId = cv.VendorCompanyId LIMIT 1) as ParentDisplayName,

            (select _soit.ServiceCharge
            from ServiceOrderItemTask as _soit
            where _soit.ServiceOrderItemId = soi.Id and _soit.Availability = 0 LIMIT 1) as ServiceChargeBase,

            (select vendorShippingAddress.Address1
            from AssetVendor as _av
                 LEFT JOIN Site as vendorSite on _av.VendorSiteId = vendorSite.Id
                 LEFT JOIN Address as vendorShippingAddress on vendorSite.ShippingAddressId = vendorShippingAddress.Id
            	WHERE _av.AssetId = asset.Id AND _av.ClientVendorId = so.VendorId) as ShippingAddress1,

            (select vendorShippingAddress.Address2
            from AssetVendor as _av
                 LEFT JOIN Site as vendorSite on _av.VendorSiteId = vendorSite.Id
                 LEFT JOIN Address as vendorShippingAddress on vendorSite.ShippingAddressId = vendorShippingAddress.Id
            	WHERE _av.AssetId = asset.Id AND _av.ClientVendorId = so.VendorId) as ShippingAddress2,

            (select vendorShippingAddress.FirstName
            from AssetVendor as _av
                 LEFT JOIN Site as vendorSite on _av.VendorSiteId = vendorSite.Id
                 LEFT JOIN Address as vendorShippingAddress on vendorSite.ShippingAddressId = vendorShippingAddress.Id
            	WHERE _av.AssetId = asset.Id AND _av.ClientVendorId = so.VendorId) as ShippingFirstName,

            (select vendorShippingAddress.LastName
            from AssetVendor as _av
                 LEFT JOIN Site as vendorSite on _av.VendorSiteId = vendorSite.Id
                 LEFT JOIN Address as vendorShippingAddress on vendorSite.ShippingAddressId = vendorShippingAddress.Id
            	WHERE _av.AssetId = asset.Id AND _av.ClientVendorId = so.VendorId) as ShippingLastName,

            (select vendorShippingAddress.Email
            from AssetVendor as _av
                 LEFT JOIN Site as vendorSite on _av.VendorSiteId = vendorSite.Id
                 LEFT JOIN Address as vendorShippingAddress on vendorSite.ShippingAddressId = vendorShippingAddress.Id
            	WHERE _av.AssetId = asset.Id AND _av.ClientVendorId = so.VendorId) as ShippingEmail,

            (select vendorShippingAddress.Company
            from AssetVendor as _av
                 LEFT JOIN Site as vendorSite on _av.VendorSiteId = vendorSite.Id
                 LEFT JOIN Address as vendorShippingAddress on vendorSite.ShippingAddressId = vendorShippingAddress.Id
            	WHERE _av.AssetId = asset.Id AND _av.ClientVendorId = so.VendorId) as ShippingCompany,

            (select vendorShippingAddress.City
            from AssetVendor as _av
                 LEFT JOIN Site as vendorSite on _av.VendorSiteId = vendorSite.Id
                 LEFT JOIN Address as vendorShippingAddress on vendorSite.ShippingAddressId = vendorShippingAddress.Id
            	WHERE _av.AssetId = asset.Id AND _av.ClientVendorId = so.VendorId) as ShippingCity,

            (select vendorShippingAddress.ZipPostalCode
            from AssetVendor as _av
                 LEFT JOIN Site as vendorSite on _av.VendorSiteId = vendorSite.Id
                 LEFT JOIN Address as vendorShippingAddress on vendorSite.ShippingAddressId = vendorShippingAddress.Id
            	WHERE _av.AssetId = asset.Id AND _av.ClientVendorId = so.VendorId) as ShippingZip,

            (select vendorShippingAddress.PhoneNumber
            from AssetVendor as _av
                 LEFT JOIN Site as vendorSite on _av.VendorSiteId = vendorSite.Id
                 LEFT JOIN Address as vendorShippingAddress on vendorSite.ShippingAddressId = vendorShippingAddress.Id
            	WHERE _av.AssetId = asset.Id AND _av.ClientVendorId = so.VendorId) as ShippingPhoneNumber,

            (select vendorShippingAddress.FaxNumber
            from AssetVendor as _av
                 LEFT JOIN Site as vendorSite on _av.VendorSiteId = vendorSite.Id
                 LEFT JOIN Address as vendorShippingAddress on vendorSite.ShippingAddressId = vendorShippingAddress.Id
            	WHERE _av.AssetId = asset.Id AND _av.ClientVendorId = so.VendorId) as ShippingFaxNumber,

            (select country.Name
            from AssetVendor as _av
                 LEFT JOIN Site as vendorSite on _av.VendorSiteId = vendorSite.Id
                 LEFT JOIN Address as vendorShippingAddress on vendorSite.ShippingAddressId = vendorShippingAddress.Id
                 LEFT JOIN State as st on vendorShippingAddress.StateProvinceId = st.Id
                 LEFT JOIN Country as country on vendorShippingAddress.CountryId = country.Id
                WHERE _av.AssetId = asset.Id AND _av.ClientVendorId = so.VendorId) as ShippingCountry,

            (select st.Name
            from AssetVendor as _av
                 LEFT JOIN Site as vendorSite on _av.VendorSiteId = vendorSite.Id
                 LEFT JOIN Address as vendorShippingAddress on vendorSite.ShippingAddressId = vendorShippingAddress.Id
                 LEFT JOIN State as st on vendorShippingAddress.StateProvinceId = st.Id
                 LEFT JOIN Country as country on vendorShippingAddress.CountryId = country.Id
                WHERE _av.AssetId = asset.Id AND _av.ClientVendorId = so.VendorId) as ShippingState,

            asLeftStandardGroup.GroupName as AsLeftSpecificationGroupName,
            asLeftStandardGroupCompany.CompanyName as AsLeftSpecificationCompanyName,
            asFoundStandardGroup.GroupName as AsFoundSpecificationGroupName,
            asFoundStandardGroupCompany.CompanyName as asFoundSpecificationCompanyName,
            employee.CustomerFirstName as CustodianFirstName,
            employee.CustomerLastName as CustodianLastName,

            --COALESCE((select SegmentOptions(soi.Id)), '') as SegmentOptions
            IfNull((select group_concat(item, '') from (select (cast(_serviceOption.Id as varchar) || '|' ||
                                  _serviceOption.Name || '|' ||
                                  IfNull(cast(_soit.Price as varchar), '') || '|' ||
                                  CASE _soit.IsHourly WHEN 1 THEN '/hour' ELSE '' END || '\r\n') item
        			from ServiceOrderItemTask as _soit
        			join ServiceTask as _serviceTask on _serviceTask.Id = _soit.ServiceTaskId
        			join ServiceOption as _serviceOption on _serviceTask.ServiceOptionId = _serviceOption.Id
        			where _soit.ServiceOrderItemId = soi.Id
        			and _serviceOption.SystemMode = 0 -- not repair
        			and (_serviceTask.Availability = 2 OR _serviceTask.Availability = 5) -- Optional, Mandatory
        			) optionsTable), '') as SegmentOptions,

            IfNull((select * from (select (_serviceTask.DocumentNumber || '\r\n') item
        			from ServiceOrderItemTask as _soit
        			join ServiceTask as _serviceTask on _serviceTask.Id = _soit.ServiceTaskId
        			join ServiceOption as _serviceOption on _serviceTask.ServiceOptionId = _serviceOption.Id
        			where _soit.ServiceOrderItemId = soi.Id
        			and _serviceOption.SystemMode = 0 -- not repair
        			and (_serviceTask.Availability = 2 OR _serviceTask.Availability = 5) -- Optional, Mandatory
        			) optionsTable), '') as SegmentOptionsDocumentNumbers
            FROM ServiceOrderItem as soi
            JOIN ServiceOrder as so on soi.ServiceOrderId = so.Id
            JOIN ClientVendor as cv on so.VendorId = cv.Id
            JOIN AssetServiceRecord as asr on soi.AssetServiceRecordId = asr.Id
            JOIN Asset as asset on asr.AssetId = asset.Id
            LEFT JOIN ServiceScheduleSegment as serviceScheduleSegment on asr.ServiceScheduleSegmentId = serviceScheduleSegment.Id
            LEFT JOIN Department as department on asset.DepartmentId = department.Id
            JOIN Site as site on asset.SiteId = site.Id
            LEFT JOIN Address as AssetShippingAddress on site.ShippingAddressId = AssetShippingAddress.Id
            LEFT JOIN State as AssetShippingAddressState on AssetShippingAddress.StateProvinceId = AssetShippingAddressState.Id
            LEFT JOIN Country as AssetShippingAddressCountry on AssetShippingAddress.CountryId = AssetShippingAddressCountry.Id

            JOIN Product as simpleProduct on asset.ProductId = simpleProduct.Id
            LEFT JOIN Product as groupedProduct on simpleProduct.ParentGroupedProductId = groupedProduct.Id
            JOIN Manufacturer as man on simpleProduct.ManufacturerId = man.Id
            JOIN Category as leafCategory on simpleProduct.CategoryId = leafCategory.Id

            LEFT JOIN ServiceOrderItemPart as soip on soi.Id = soip.ServiceOrderItemId
            LEFT JOIN Environment as env on asset.EnvironmentId = env.Id

            LEFT JOIN Employee AS employee on employee.Id = asset.CustodianId

            LEFT JOIN StandardGroup as asLeftStandardGroup on soi.AsLeftStandardGroupId = asLeftStandardGroup.Id
            LEFT JOIN Company as asLeftStandardGroupCompany on asLeftStandardGroup.CompanyId = asLeftStandardGroupCompany.Id
            LEFT JOIN StandardGroup as asFoundStandardGroup on soi.AsFoundStandardGroupId = asFoundStandardGroup.Id
            LEFT JOIN Company as asFoundStandardGroupCompany on asFoundStandardGroup.CompanyId = asFoundStandardGroupCompany.Id

            LEFT JOIN AssetSystemComponent as component on asset.Id = component.AssetComponentId
            LEFT JOIN Asset AS parentAsset on component.AssetSystemId = parentAsset.Id
            LEFT JOIN Product as parentSimpleProduct on parentAsset.ProductId = parentSimpleProduct.Id
            LEFT JOIN Manufacturer as parentMan on parentSimpleProduct.ManufacturerId = parentMan.Id
            LEFT JOIN AssetPool as assetPool on asset.AssetPoolId = assetPool.Id
            LEFT JOIN Station as station ON asset.StationId = station.Id
            LEFT JOIN ServiceContract sc ON so.ServiceContractId = sc.Id
            {0}";

        /// <summary>
        /// Rows are sorted by item, then set display order, then point display order, then channel.
        /// That gives a stable layout for certificates. Points flagged HideFromCertificate are
        /// excluded in the join. Measurements on channels above the point's ChannelCount are
        /// dropped, so a point with ChannelCount 2 never shows channel 3.
        /// </summary>
        private const string MeasurementViewQuery =
            @"SELECT DISTINCT
            mBatch.Id as MeasurementBatchId,
            mBatch.StandardId as StandardId,
            mBatch.ServiceOrderItemId as ServiceOrderItemId,
            mBatch.StandardTitle as SpecificationTitle,
            mBatch.StandardSubtitle as SpecificationSubtitle,
            mBatch.StandardGroup as SpecificationGroup,
            mBatch.BatchType as BatchType,
            mBatch.BatchResult as BatchResult,
            mBatch.CommencedOn as CommencedOn,
            employee.CustomerFirstName as CommencedFirstName,
            employee.CustomerLastName as CommencedLastName,

            m.UpdatedOnUtc as MeasurementLocalTime,
            m.Id as MeasurementId,
            m.[Values] as [Values],
            m.MinValue as MinimumMeasuredValue,
            m.MaxValue as MaximumMeasuredValue,
            m.SD as Sd,
            m.Range as Range,
            m.Delta as Delta,
            m.CV as Cv,
            m.TUR as Tur,
            m.TAR as Tar,
            m.Mu as Mu,
            m.Cmc as Cmc,
            m.LabMU as LabMu,
            m.CalculatedUncertanty as CalculatedUncertainty,
            m.Mean as Mean,
            m.MeanRaw as MeanRaw,
            m.Result as Result,
            m.Error as Error,
            m.Channel as Channel,
            m.UpdatedBy as UpdatedBy,
            m.UpdatedOn as UpdatedOn,
            m.AccuracyClass as AccuracyClass,
            m.AccuracyClassMin as AccuracyClassMin,
            m.AccuracyClassMax as AccuracyClassMax,
            COALESCE(m.MeasurementConditionId, 0) as MeasurementConditionId,
            m.GuardBandString as GuardBand,
            uncertaintyBudget.BudgetName as UncertaintyBudget,

            soi.Id,
            soi.WorkStatus as WorkStatus,
            soi.ServiceLevel as ServiceLevel,
            soi.ServiceType as ServiceType,
            soi.ServiceComments as ServiceComments,
            soi.OrderItemNumber as OrderItemNumber,
            soi.PartsTotal as PartsTotal,
            soi.RepairsTotal as RepairsTotal,
            soi.ServiceTotal as ServiceTotal,
            soi.IsLimited as IsLimited,
            soi.CompletedByName as CompletedByName,
            soi.CompletedOn as CompletedOn,

            so.ServiceOrderNumber as ServiceOrderNumber,
            so.CustomOrderNumber as CustomOrderNumber,
            so.PONumber as PoNumber,
            so.SecondaryPO as SecondaryPo,
            so.ShipmentStatus as ShipmentStatus,
            so.ShippedOn as ShippedOn,
            so.DeliveredOn as DeliveredOn,
            so.TrackingNumber as TrackingNumber,
            so.ShippingMethod as ShippingMethod,
            so.SiteAccessNotes as SiteAccessNotes,
            so.Id as ServiceOrderId,

            sc.GracePeriod as ContractGracePeriod,
            vendorCompany.GracePeriod as VendorGracePeriod,
            cv.VendorCompanyId as VendorCompanyId,

            asr.ScheduleName as ScheduleName,
            asr.SegmentName as SegmentName,
            asr.NextServiceLevel as NextSegmentName,
            asr.NextServiceDate as NextServiceDate,
            soi.CompletedOn as ServiceDate,
            asr.SerialNumberChange as SerialNumberChange,
            asr.AssetUserChange as AssetUserChange,
            asr.AssetTagChange as AssetTagChange,

            asset.AssetTag as AssetTag,
            asset.AssetUser as AssetUser,
            asset.SerialNumber as SerialNumber,
            asset.[Location] as [Location],
            asset.Barcode as Barcode,
            asset.EquipmentId as EquipmentId,
            asset.LegacyIdentifier as LegacyIdentifier,
            asset.AssetName as AssetName,
            asset.AssetDescription as AssetDescription,
            asset.AssetMaker as AssetMaker,

            [site].SiteName as SiteName,
            station.StationName as Station,

            env.RoomNumber as Room,

            mPoint.Id as MeasurementPointId,
            mPoint.ParameterId as ParameterId,
            mPoint.ParameterName as ParameterName,
            mPoint.DisplayOrder as DisplayOrder,
            mPoint.UnitOfMeasure as UnitOfMeasure,
            mPoint.DisplayFormat as DisplayFormat,
            mPoint.[Precision] as [Precision],
            mPoint.Nominal as Nominal,
            mPoint.ExpectedValue as ExpectedValue,
            mPoint.ExpectedValueRaw as ExpectedValueRaw,
            mPoint.TestValue as TestValue,
            mPoint.BaseValue as BaseValue,
            mPoint.ToleranceMinimum as ToleranceMin,
            mPoint.ToleranceMaximum as ToleranceMax,
            mPoint.Resolution as Resolution,
            mPoint.ResolutionCount as ResolutionCount,
            mPoint.ToleranceType as ToleranceType,
            mPoint.PrecisionType as PrecisionType,
            mPoint.MeasurementNotTakenResult as MeasurementNotTakenResult,
            mPoint.HideFromCertificate as HideFromCertificate,
            mPoint.MeasurementNotTakenReason as MeasurementNotTakenReason,
            mPoint.Readings as Readings,
            mPoint.ChannelCount as ChannelCount,
            mPoint.ChannelsType as ChannelsType,

            mSet.Id as MeasurementSetId,
            mSet.DisplayOrder as MeasurementSetDisplayOrder,
            mSet.UseExpectedValue as UseExpectedValue,
            mSet.ReadingEntryLogic as ReadingEntryLogic,
            mSet.ReadingEntryMath as ReadingEntryMath,
            mSet.IsAccredited as IsAccredited,
            mSet.EnvironmentMask as EnvironmentMask,
            COALESCE(mSet.DecimalPlaces, mPoint.DecimalPlaces) as DecimalPlaces,
            mSet.SignificantFigures as SignificantFigures,
            mSet.MeasurementName as MeasurementSetName,
            COALESCE(mSet.GuardBandLogic, 0) as GuardBandLogic,
            mSet.RequireAdjustment as RequireAdjustment,
            mSet.AdjustmentThreshold as AdjustmentThreshold,
            COALESCE(mPoint.SpecificationName, mSet.MeasurementName) as SpecificationName,

            mTool.LastServiceDate as PrimaryToolLastServiceDate,
            mTool.NextServiceDate as PrimaryToolNextServiceDate,
            mTool.CalibratedBy as PrimaryToolCalibratedBy,
            mTool.ToolName as PrimaryToolToolName,
            mTool.ToolDescription as PrimaryToolToolDescription,
            mTool.ToolTypeName as PrimaryToolToolTypeName,
            mTool.Manufacturer as PrimaryToolManufacturer,
            mTool.ManufacturerPartNumber as PrimaryToolManufacturerPartNumber,
            mTool.SerialNumber as PrimaryToolSerialNumber,
            mTool.Id as MeasurementToolId,
            mTool.ToolId as ToolId,

            mToolSecondary.LastServiceDate as SecondaryToolLastServiceDate,
            mToolSecondary.NextServiceDate as SecondaryToolNextServiceDate,
            mToolSecondary.CalibratedBy as SecondaryToolCalibratedBy,
            mToolSecondary.ToolName as SecondaryToolToolName,
            mToolSecondary.ToolDescription as SecondaryToolToolDescription,
            mToolSecondary.ToolTypeName as SecondaryToolToolTypeName,
            mToolSecondary.Manufacturer as SecondaryToolManufacturer,
            mToolSecondary.ManufacturerPartNumber as SecondaryToolManufacturerPartNumber,
            mToolSecondary.SerialNumber as SecondaryToolSerialNumber,

            simpleProduct.ManufacturerPartNumber as PartNumber,
            simpleProduct.[Name] as ProductDescription,

            groupedProduct.[Name] as ProductName,

            parameter.Abbreviation as AbbreviatedUOM,

            (SELECT _av.VendorTag
            	from AssetVendor as _av
            	WHERE _av.AssetId = asset.Id AND _av.ClientVendorId = so.VendorId LIMIT 1) as VendorTag,

            (SELECT _av.VendorNotes
            	from AssetVendor as _av
            	WHERE _av.AssetId = asset.Id AND _av.ClientVendorId = so.VendorId LIMIT 1) as VendorServiceNotes,

            (select
            	_pp.DisplayPartNumber
            	from ProductPart as _pp
            	where _pp.ProductId = simpleProduct.Id and _pp.CompanyId = cv.VendorCompanyId LIMIT 1) as DisplayPartNumber,
            (select
            	_pp.DisplayName
            	from ProductPart as _pp
            	where _pp.ProductId = simpleProduct.Id and _pp.CompanyId = cv.VendorCompanyId LIMIT 1) as DisplayName

            FROM MeasurementBatch as mBatch
            JOIN MeasurementSet as mSet on mSet.MeasurementBatchId = mBatch.Id
            JOIN MeasurementPoint as mPoint on mPoint.MeasurementSetId = mSet.Id AND mPoint.HideFromCertificate = 0
            LEFT JOIN Measurement as m on m.MeasurementPointId = mPoint.Id AND m.Channel <= mPoint.ChannelCount
            LEFT JOIN MeasurementTool as mTool on m.MeasurementToolId = mTool.Id
            LEFT JOIN MeasurementTool as mToolSecondary on m.MeasurementAdditionalToolId = mToolSecondary.Id
            JOIN ServiceOrderItem as soi on mBatch.ServiceOrderItemId = soi.Id
            JOIN ServiceOrder as so on soi.ServiceOrderId = so.Id
            JOIN AssetServiceRecord as asr on soi.AssetServiceRecordId = asr.Id
            JOIN Asset as asset on asr.AssetId = asset.Id
            JOIN Product as simpleProduct on asset.ProductId = simpleProduct.Id
            LEFT JOIN Product as groupedProduct on simpleProduct.ParentGroupedProductId = groupedProduct.Id
            JOIN [Site] as [site] on asset.SiteId = [site].Id
            LEFT JOIN Environment as env on asset.EnvironmentId = env.Id
            LEFT JOIN ServiceContract as sc on so.ServiceContractId = sc.Id
            JOIN ClientVendor as cv on so.VendorId = cv.Id
            JOIN Company as vendorCompany on cv.VendorCompanyId = vendorCompany.Id
            JOIN Parameter as parameter on mPoint.ParameterId = parameter.Id
            LEFT JOIN Station as station ON asset.StationId = station.Id
            LEFT JOIN UncertaintyBudget as uncertaintyBudget on m.UncertaintyBudgetId = uncertaintyBudget.Id
            LEFT JOIN Employee AS employee ON mBatch.CommencedById = employee.Id

            {0}
            ORDER BY ServiceOrderItemId, mSet.DisplayOrder, mPoint.DisplayOrder, m.Channel";

        #endregion
    }
}
