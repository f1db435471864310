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
    public class ServiceOrderItemRepository : BaseMeasurementRepository<ServiceOrderItem>, IServiceOrderItemRepository
    {
        private readonly IMeasurementUnitOfWork _uow;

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
            var query = Source.Where(item => !item.IsDeleted && item.Id == serviceOrderItemId)
                .Select(item => new OrderItemAssetView
                {
                    ServiceOrderItemId = item.Id,
                    AssetServiceRecordId = item.AssetServiceRecord.Id,
                    AssetId = item.AssetServiceRecord.AssetId,
                    StandardId = item.AssetServiceRecord.Asset.StandardId,
                    Quantity = item.Quantity,
                    ValortariffId = item.Valortariff,
                    OrderAssetCode = item.AssetServiceRecord.AssetCode,
                    ServiceCategory = item.ServiceCategory
                });
            return await query.FirstOrDefaultAsync();
        }

        /// <summary>
        /// Takes the first environment from a capability scope of the given company whose
        /// client-vendor pairs a company with itself; returns null when the item or such a scope is
        /// missing.
        /// </summary>
        public async Task<CoreListItem<string, int>> GetFirstEnvironmentAsync(int companyId, int serviceOrderItemId)
        {
            // The inner lambdas reuse the name item, so each filter refers to the nearest
            // enclosing element, not the order item.
            var query = Source.Where(item => item.Id == serviceOrderItemId).Select(item =>
                    item.ClientVendor.Vendor.Company.CompanyCapabilityScopes.Where(item => item.CompanyId == companyId)
                        .SelectMany(item => item.CapabilityScope.CapabilityScopeEnvironments)
                        .Where(item => item.CapabilityScope.ClientVendor.ClientCompanyId == item.CapabilityScope.ClientVendor.VendorCompanyId)
                        .Select(item => new CoreListItem<string, int>(item.Environment.Name, item.Id)).FirstOrDefault())
                .FirstOrDefaultAsync();

            return await query;
        }
        #endregion

        public async Task<OrderItemConfigurationView> GetOrderItemConfigurationViewAsync(int serviceOrderItemId)
        {
            // Appends the id and deleted-item filter to the shared SELECT; null when no live item
            // matches.
            return await _uow.QueryFirstOrDefaultAsync<OrderItemConfigurationView>(GetOrderItemConfigurationViewsQuery() + " WHERE soi.Id = @ServiceOrderItemId and soi.IsDeleted = 0", new { ServiceOrderItemId = serviceOrderItemId });
        }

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

        public async Task<MeasurementStandardView> GetMeasurementStandardViewByItemAsync(int serviceorderItemId)
        {
            // Items whose asset has no standard, or that are deleted, produce null.
            var view = await Source.Where(item => !item.IsDeleted).Where(item => item.Id == serviceorderItemId).Where(item => item.AssetServiceRecord.Asset.StandardId != null).Select(item => item.AssetServiceRecord.Asset.Standard).SelectMeasurementStandardView().FirstOrDefaultAsync();
            return view;
        }

        public async Task<int> GetProductIdAsync(int serviceOrderItemId)
        {
            // Returns 0 when the item is missing or deleted, since the default of int is returned.
            return await Source.Where(item => !item.IsDeleted)
                .Where(item => item.Id == serviceOrderItemId)
                .Select(item => item.AssetServiceRecord.Asset.ProductId).FirstOrDefaultAsync();
        }

        public Task<int> GetServiceSiteIdByOrderItemAsync(int serviceOrderItemId)
        {
            // Does not exclude deleted items; a missing item or a missing vendor site both return
            // 0.
            return Source.Where(item => item.Id == serviceOrderItemId).Select(item => item.ServiceOrder.VendorSiteId ?? 0).FirstOrDefaultAsync();
        }
    }
}
