/*
 * Reads service order items, and the records linked to them, in two ways. EF Core LINQ over the
 * inherited Source set joins through navigation properties in one query. Raw SQL run through the
 * unit of work builds the configuration views. Results are projected into view objects rather than
 * entities, so EF does not track them and changing them does not write anything back. Every read
 * except the vendor-site lookup leaves out soft-deleted items by checking IsDeleted. The unit of
 * work also supplies the task repository used to filter items by service level, so this class
 * needs both the context and the unit of work.
 */
using Measurement.Storage.Persistence.Context;
using Measurement.Storage.Repositories.Base;
using MeasurementCommon.Domain.Models.Orders;
using MeasurementCommon.Storage.Extensions;
using MeasurementCommon.Storage.Persistence.Uow;
using MeasurementCommon.Storage.Repositories.Measurements.Filters;
using MeasurementCommon.Storage.Repositories.Orders.Interfaces;
using MeasurementCommon.Storage.Repositories.Orders.Views;
using MeasurementCommon.Storage.Views;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Models;
using Sydabex.Core.Lib.Models.Measurements.Init;
using System.Linq;
using System.Threading.Tasks;

namespace Measurement.Storage.Repositories.Orders
{
    /// <summary>
    /// Repository for ServiceOrderItem; the base class, built from the context, provides Source,
    /// the root that every LINQ method here starts from.
    /// </summary>
    public class ServiceOrderItemRepository : BaseMeasurementRepository<ServiceOrderItem>, IServiceOrderItemRepository
    {
        /// <summary>
        /// Used for the SQL query methods and to reach ServiceOrderItemTaskRepository; this class
        /// only reads through it and never disposes it.
        /// </summary>
        private readonly IMeasurementUnitOfWork _uow;

        /// <summary>
        /// The context goes to the base so Source is built over it, and the unit of work is stored
        /// unchecked. A null unit of work therefore fails only when a method that uses it is
        /// called, not here.
        /// </summary>
        public ServiceOrderItemRepository(IMeasurementUnitOfWork uow, MeasurementDbContext context) : base(context)
        {
            _uow = uow;
        }

        # region Join in single query
        /// <summary>
        /// Deleted items yield null rather than a view.
        /// </summary>
        public async Task<OrderItemAssetView> GetOrderItemAssetViewAsync(int serviceOrderItemId)
        {
            // The Id and IsDeleted filters come before the Select, so they run in SQL. EF turns
            // each navigation chain in the projection, such as
            // item.AssetServiceRecord.Asset.Site.CompanyId, into a join in the same statement. One
            // round trip thus gives asset, standard, product, site company, client-vendor and
            // order ids together.
            var query = Source.Where(item => !item.IsDeleted && item.Id == serviceOrderItemId)
                .Select(item => new OrderItemAssetView
                {
                    AssetId = item.AssetServiceRecord.AssetId,
                    StandardId = item.AssetServiceRecord.Asset.StandardId,
                    ProductId = item.AssetServiceRecord.Asset.ProductId,
                    AssetCompanyId = item.AssetServiceRecord.Asset.Site.CompanyId,
                    ClientCompanyId = item.ServiceOrder.ClientVendor.ClientCompanyId,
                    ClientVendorId = item.ServiceOrder.ClientVendor.Id,
                    ServiceOrderId = item.ServiceOrderId,
                    ServiceGroupId = item.ServiceGroupId
                });
            // An id that does not exist gives null just as a deleted item does, so callers cannot
            // tell the two cases apart from the result.
            return await query.FirstOrDefaultAsync();
        }
        #endregion

        public async Task<OrderItemConfigurationView> GetOrderItemConfigurationViewAsync(int serviceOrderItemId)
        {
            // Appends the id and deleted-item filter to the shared SELECT; null when no live item
            // matches.
            return await _uow.QueryFirstOrDefaultAsync<OrderItemConfigurationView>(GetOrderItemConfigurationViewsQuery() + " WHERE soi.Id = @ServiceOrderItemId and soi.IsDeleted = 0", new { ServiceOrderItemId = serviceOrderItemId });
        }

        /// <summary>
        /// Rows come back in whatever order the database returns, not in the order of the input
        /// ids. Ids that are missing or deleted are simply absent. Because IN matches each row
        /// once, an input of [4, 4, 9] still gives at most two views, and an empty or null array
        /// gives an empty list.
        /// </summary>
        public async Task<System.Collections.Generic.List<OrderItemConfigurationView>> GetOrderItemConfigurationViewsAsync(int[] serviceOrderItemIds)
        {
            // Dapper expands the IN list from the array; a null array becomes an empty one so the
            // parameter is always bound.
            return await _uow.QueryAsync<OrderItemConfigurationView>(GetOrderItemConfigurationViewsQuery() + " WHERE soi.Id IN @ServiceOrderItemIds and soi.IsDeleted = 0", new { ServiceOrderItemIds = serviceOrderItemIds ?? new int[0] });
        }

        /// <summary>
        /// Inner joins require asset, product, category, order and client-vendor rows, so items
        /// missing any of them are left out; the standard groups are optional and their names may
        /// be null.
        /// </summary>
        private string GetOrderItemConfigurationViewsQuery()
        {
            // Callers append their own WHERE clause, so the text must end with the last join and
            // contain no WHERE of its own; the appended clauses rely on the soi alias. The column
            // aliases are matched to OrderItemConfigurationView properties by name, so renaming
            // one silently leaves that property at its default. AnyTasks is computed per row by
            // the EXISTS subquery, so an item with one task or fifty both read as true. The
            // client-vendor row is reached through so.VendorId, which is matched against
            // ClientVendor.Id. An item with no as-left group still appears, with
            // AsLeftStandardGroupId and AsLeftStandardGroupName both null.
            var _queryTemplate =
@"SELECT
 EXISTS (select Id from ServiceOrderItemTask soit where soit.ServiceOrderItemId = soi.Id) as AnyTasks,
 soi.Id as ServiceOrderItemId,
 asset.Id as AssetId,
 soi.ChannelCount as ChannelCount,
 soi.AsLeftStandardGroupId as AsLeftStandardGroupId,
 soi.AsFoundStandardGroupId as AsFoundStandardGroupId,
 lsg.GroupName as AsLeftStandardGroupName,
 fsg.GroupName as AsFoundStandardGroupName,
 cv.VendorCompanyId as VendorCompanyId,
 cv.ClientCompanyId as ClientCompanyId,
 category.Id as CategoryId

FROM ServiceOrderItem as soi
JOIN AssetServiceRecord as asr on soi.AssetServiceRecordId = asr.Id
JOIN Asset as asset on asr.AssetId = asset.Id
JOIN Product as product on asset.ProductId = product.Id
JOIN Category as category on product.CategoryId = category.Id
JOIN ServiceOrder as so on soi.ServiceOrderId = so.Id
JOIN ClientVendor as cv on so.VendorId = cv.Id
LEFT JOIN StandardGroup as lsg on lsg.Id=soi.AsLeftStandardGroupId
LEFT JOIN StandardGroup as fsg on fsg.Id=soi.AsFoundStandardGroupId";
            return _queryTemplate;
        }

        /// <summary>
        /// Filtering on StandardId before switching the query root to the asset's Standard keeps
        /// the projection from running over a missing standard. The SelectMeasurementStandardView
        /// extension decides the shape of the returned view, so this method only chooses which
        /// standard is read.
        /// </summary>
        public async Task<MeasurementStandardView> GetMeasurementStandardViewByItemAsync(int serviceorderItemId)
        {
            // Items whose asset has no standard, or that are deleted, produce null.
            var view = await Source.Where(item => !item.IsDeleted).Where(item => item.Id == serviceorderItemId).Where(item => item.AssetServiceRecord.Asset.StandardId != null).Select(item => item.AssetServiceRecord.Asset.Standard).SelectMeasurementStandardView().FirstOrDefaultAsync();
            return view;
        }

        /// <summary>
        /// Only the product id column is selected, so no entity graph is loaded to answer this.
        /// </summary>
        public async Task<int> GetProductIdAsync(int serviceOrderItemId)
        {
            // Returns 0 when the item is missing or deleted, since the default of int is returned.
            return await Source.Where(item => !item.IsDeleted)
                .Where(item => item.Id == serviceOrderItemId)
                .Select(item => item.AssetServiceRecord.Asset.ProductId).FirstOrDefaultAsync();
        }

        /// <summary>
        /// filter must not be null, because its From is read at the first range check. AssetId is
        /// always applied. From and To are each optional and inclusive, compared against the full
        /// ServiceDate value including any time part. Example: with To set to midnight on a given
        /// day, a record dated 10:00 that day is left out, while one at exactly midnight is kept.
        /// </summary>
        public async Task<System.Collections.Generic.List<MeasurementRecordView>> GetMeasurementRecordViewsAsync(MeasurementRecordFilter filter)
        {
            // The live items of the asset whose service record falls in the optional date range;
            // the service record holds the values as recorded for the certificate.
            var query = Source
                .Where(item => !item.IsDeleted)
                .Where(item => item.AssetServiceRecord.AssetId == filter.AssetId);
            // Bounds are added only when set, so an unset bound leaves that side open instead of
            // comparing ServiceDate with null. With neither bound set, every live item of the
            // asset is returned.
            if (filter.From.HasValue)
            {
                query = query.Where(item => item.AssetServiceRecord.ServiceDate >= filter.From);
            }
            // Both bounds can be set together; if From is later than To, no item satisfies both
            // conditions and the list is empty.
            if (filter.To.HasValue)
            {
                query = query.Where(item => item.AssetServiceRecord.ServiceDate <= filter.To);
            }

            // Records come oldest first by ServiceDate, and the whole nested tree is built in this
            // one projection. Sets and fields are ordered by DisplayOrder, points by DisplayOrder
            // and measurements by Channel. Batches have no OrderBy, so their order is left to the
            // database. The inner ToList calls make EF materialize each nested collection as a
            // list on the view. Primary and secondary tools are set only when the matching
            // navigation is present, and otherwise stay null. Precision, tolerance limits and
            // resolution count are read from the point's Tolerance.
            return await query
                .OrderBy(item => item.AssetServiceRecord.ServiceDate)
                .Select(item => new MeasurementRecordView
                {
                    ServiceOrderId = item.ServiceOrderId,
                    ServiceOrderNumber = item.AssetServiceRecord.ServiceOrderNumber,
                    CustomOrderNumber = item.AssetServiceRecord.CustomOrderNumber,
                    OrderItemNumber = item.AssetServiceRecord.OrderItemNumber,
                    CertificateNumber = item.AssetServiceRecord.CertificateNumber,
                    ResultStatus = item.AssetServiceRecord.ResultStatus,
                    AsFoundResult = item.AssetServiceRecord.AsFoundResult,
                    AsLeftResult = item.AssetServiceRecord.AsLeftResult,
                    ServiceDate = item.AssetServiceRecord.ServiceDate,
                    SerialNumber = item.AssetServiceRecord.SerialNumber,
                    AssetTag = item.AssetServiceRecord.AssetTag,
                    AssetUser = item.AssetServiceRecord.AssetUser,
                    AssetTagChange = item.AssetServiceRecord.AssetTagChange,
                    AssetUserChange = item.AssetServiceRecord.AssetUserChange,
                    ServiceNotes = item.AssetServiceRecord.ServiceNotes,
                    SerialNumberChange = item.AssetServiceRecord.SerialNumberChange,
                    DueDate = item.AssetServiceRecord.DueDate,
                    NextServiceDate = item.AssetServiceRecord.NextServiceDate,
                    ServiceLevel = item.AssetServiceRecord.ServiceLevel,
                    ServiceLevelCode = item.AssetServiceRecord.ServiceLevelCode,
                    NextServiceLevel = item.AssetServiceRecord.NextServiceLevel,
                    NextServiceLevelCode = item.AssetServiceRecord.NextServiceLevelCode,
                    AssetName = item.AssetServiceRecord.AssetName,
                    AssetDescription = item.AssetServiceRecord.AssetDescription,
                    PartsCharge = item.AssetServiceRecord.PartsCharge,
                    PartsChargeBeforeDiscount = item.AssetServiceRecord.PartsChargeBeforeDiscount,
                    ServiceCharge = item.AssetServiceRecord.ServiceCharge,
                    RepairsCharge = item.AssetServiceRecord.RepairsCharge,
                    SegmentName = item.AssetServiceRecord.SegmentName,
                    ScheduleName = item.AssetServiceRecord.ScheduleName,
                    ServiceScheduleSegmentId = item.AssetServiceRecord.ServiceScheduleSegmentId,
                    ForwardNextService = item.AssetServiceRecord.ForwardNextService,
                    ForwardSegmentId = item.AssetServiceRecord.ForwardSegmentId,
                    MeasurementBatches = item.MeasurementBatches.Select(mBatch => new MeasurementRecordView.MeasurementBatchView
                    {
                        BatchType = mBatch.BatchType,
                        BatchResult = mBatch.BatchResult,
                        Specification = new MeasurementRecordView.SpecificationView
                        {
                            Title = mBatch.StandardTitle,
                            Subtitle = mBatch.StandardSubtitle,
                            Group = mBatch.StandardGroup
                        },
                        MeasurementSets = mBatch.MeasurementSets.OrderBy(mSet => mSet.DisplayOrder).Select(mSet => new MeasurementRecordView.MeasurementBatchView.MeasurementSetView
                        {
                            MeasurementName = mSet.MeasurementName,
                            IsAccredited = mSet.IsAccredited,
                            DecimalPlaces = mSet.DecimalPlaces,
                            SignificantFigures = mSet.SignificantFigures,
                            DisplayOptions = new MeasurementRecordView.MeasurementBatchView.DisplayOptions
                            {
                                Err = mSet.DisplayMeasurementError,
                                Mean = mSet.DisplayMean,
                                Max = mSet.DisplayMax,
                                Min = mSet.DisplayMin,
                                Sd = mSet.DisplaySd,
                                Cv = mSet.DisplayCv,
                                Tar = mSet.DisplayTar,
                                Tur = mSet.DisplayTur,
                                Mu = mSet.DisplayMu,
                                Cmc = mSet.DisplayCmc,
                                Tol = mSet.DisplayTol,
                                Delta = mSet.DisplayDelta,
                                Range = mSet.DisplayRange
                            },
                            CustomFields = new MeasurementRecordView.MeasurementBatchView.CustomFields
                            {
                                Description = mSet.CustomFieldsDescription,
                                Result = mSet.CustomFieldResult,
                                Items = mSet.MeasurementFields.OrderBy(field => field.DisplayOrder).Select(field => new MeasurementRecordView.MeasurementBatchView.CustomFields.CreateMeasurementFieldView
                                {
                                    Name = field.Name,
                                    Type = field.Type,
                                    Value = field.Value,
                                    FieldId = field.FieldId,
                                    ValidValues = field.ValidValues
                                }).ToList()
                            },
                            MeasurementPoints = mSet.MeasurementPoints.OrderBy(mPoint => mPoint.DisplayOrder).Select(mPoint => new MeasurementRecordView.MeasurementBatchView.MeasurementSetView.MeasurementPointView
                            {
                                SpecificationName = mPoint.SpecificationName,
                                UnitOfMeasure = mPoint.UnitOfMeasure,
                                RangeMin = mPoint.RangeMin,
                                RangeMax = mPoint.RangeMax,
                                ToleranceType = mPoint.ToleranceType,
                                SpecificationMode = mPoint.SpecificationMode,
                                ToleranceMode = mPoint.ToleranceMode,
                                ToleranceUnit = mPoint.ToleranceUnit,
                                PrecisionType = mPoint.PrecisionType,
                                Readings = mPoint.Readings,
                                ChannelsType = mPoint.ChannelsType,
                                ChannelCount = mPoint.ChannelCount,
                                Precision = mPoint.Tolerance.Precision,
                                ToleranceMinimum = mPoint.Tolerance.Minimum,
                                ToleranceMaximum = mPoint.Tolerance.Maximum,
                                Resolution = mPoint.Resolution,
                                ResolutionCount = mPoint.Tolerance.ResolutionCount,
                                Nominal = mPoint.Nominal,
                                ExpectedValue = mPoint.ExpectedValue,
                                BaseValue = mPoint.BaseValue,
                                TestValue = mPoint.TestValue,
                                IsAccredited = mPoint.IsAccredited,
                                Measurements = mPoint.Measurements.OrderBy(measurement => measurement.Channel).Select(measurement => new MeasurementRecordView.MeasurementBatchView.MeasurementSetView.MeasurementPointView.MeasurementView
                                {
                                    Values = measurement.Values,
                                    Mean = measurement.Mean,
                                    SD = measurement.SD,
                                    Range = measurement.Range,
                                    Delta = measurement.Delta,
                                    CV = measurement.CV,
                                    CMC = measurement.CMC,
                                    MU = measurement.MU,
                                    TUR = measurement.TUR,
                                    TAR = measurement.TAR,
                                    MaxValue = measurement.MaxValue,
                                    MinValue = measurement.MinValue,
                                    Error = measurement.Error,
                                    Result = measurement.Result,
                                    UpdatedOn = measurement.UpdatedOn,
                                    UpdatedBy = measurement.UpdatedBy
                                }).ToList(),
                                // The factors of the conditions the point's measurements were taken under.
                                ConditionFactors = mPoint.Measurements.Where(measurement => measurement.MeasurementConditionId != null)
                                    .SelectMany(measurement => measurement.MeasurementCondition.MeasurementConditionFactors)
                                    .Select(factor => new MeasurementRecordView.MeasurementBatchView.MeasurementSetView.MeasurementPointView.MeasurementConditionFactorView
                                    {
                                        FactorId = factor.FactorId,
                                        FactorName = factor.FactorName,
                                        FactorValue = factor.FactorValue,
                                        FactorUom = factor.FactorUom,
                                        LastModifiedOnUtc = factor.LastModifiedOnUtc
                                    }).ToList(),
                                PrimaryMeasurementTool = mPoint.MeasurementTool == null ? null : new MeasurementRecordView.MeasurementBatchView.MeasurementSetView.MeasurementPointView.MeasurementToolView
                                {
                                    LastServiceDate = mPoint.MeasurementTool.LastServiceDate,
                                    NextServiceDate = mPoint.MeasurementTool.NextServiceDate,
                                    CalibratedBy = mPoint.MeasurementTool.CalibratedBy,
                                    CertificateNumber = mPoint.MeasurementTool.CertificateNumber,
                                    ToolName = mPoint.MeasurementTool.ToolName,
                                    ToolDescription = mPoint.MeasurementTool.ToolDescription,
                                    Manufacturer = mPoint.MeasurementTool.Manufacturer,
                                    ManufacturerPartNumber = mPoint.MeasurementTool.ManufacturerPartNumber,
                                    SerialNumber = mPoint.MeasurementTool.SerialNumber,
                                    AssetTag = mPoint.MeasurementTool.AssetTag,
                                    AssetUser = mPoint.MeasurementTool.AssetUser,
                                    EquipmentId = mPoint.MeasurementTool.EquipmentId
                                },
                                SecondaryMeasurementTool = mPoint.MeasurementAdditionalTool == null ? null : new MeasurementRecordView.MeasurementBatchView.MeasurementSetView.MeasurementPointView.MeasurementToolView
                                {
                                    LastServiceDate = mPoint.MeasurementAdditionalTool.LastServiceDate,
                                    NextServiceDate = mPoint.MeasurementAdditionalTool.NextServiceDate,
                                    CalibratedBy = mPoint.MeasurementAdditionalTool.CalibratedBy,
                                    CertificateNumber = mPoint.MeasurementAdditionalTool.CertificateNumber,
                                    ToolName = mPoint.MeasurementAdditionalTool.ToolName,
                                    ToolDescription = mPoint.MeasurementAdditionalTool.ToolDescription,
                                    Manufacturer = mPoint.MeasurementAdditionalTool.Manufacturer,
                                    ManufacturerPartNumber = mPoint.MeasurementAdditionalTool.ManufacturerPartNumber,
                                    SerialNumber = mPoint.MeasurementAdditionalTool.SerialNumber,
                                    AssetTag = mPoint.MeasurementAdditionalTool.AssetTag,
                                    AssetUser = mPoint.MeasurementAdditionalTool.AssetUser,
                                    EquipmentId = mPoint.MeasurementAdditionalTool.EquipmentId
                                }
                            }).ToList()
                        }).ToList()
                    }).ToList()
                })
                .ToListAsync();
        }

        /// <summary>
        /// The query starts from item tasks rather than items, so an order item with no tasks can
        /// never be returned. The deleted flag checked is the service task's, not the order item's.
        /// Distinct is needed because an item with several matching tasks would otherwise appear
        /// once per task. Example: item 7 has two level-3 tasks and item 8 has one level-5 task;
        /// ids [7, 8] with level 3 give [7]. The order of the returned ids is not fixed.
        /// </summary>
        public async Task<System.Collections.Generic.List<int>> GetFilteredByLevelIdsAsync(int[] serviceOrderItemIds, int serviceLevelId)
        {
            // An item belongs to the level when one of its tasks comes from a live service task of
            // that level.
            return await _uow.ServiceOrderItemTaskRepository.Source
                .Where(item => serviceOrderItemIds.Contains(item.ServiceOrderItemId))
                .Where(item => !item.ServiceTask.IsDeleted && item.ServiceTask.ServiceLevelId == serviceLevelId)
                .Select(item => item.ServiceOrderItemId)
                .Distinct()
                .ToListAsync();
        }

        /// <summary>
        /// Returns the EF task without awaiting it, so the query runs when the caller awaits the
        /// result. The ?? 0 is applied inside the projection, so a null VendorSiteId is mapped
        /// before the value reaches the int result.
        /// </summary>
        public Task<int> GetServiceSiteIdByOrderItemAsync(int serviceOrderItemId)
        {
            // Does not exclude deleted items; a missing item or a missing vendor site both return
            // 0.
            return Source.Where(item => item.Id == serviceOrderItemId).Select(item => item.ServiceOrder.VendorSiteId ?? 0).FirstOrDefaultAsync();
        }
    }
}
