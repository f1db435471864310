/*
 * Declares order item queries on top of the base repository for ServiceOrderItem. They return
 * asset, configuration, standard and record views, plus a product id and a service site id.
 * GetOrderItemConfigurationViewAsync returns a nullable view while GetOrderItemAssetViewAsync does
 * not. The id-returning methods give a plain int, so they have no null case to signal absence.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MeasurementCommon.Storage.Repositories.Orders.Views;
using Sydabex.Core.Lib.Models;
using Sydabex.Core.Lib.Models.Measurements.Init;
using MeasurementCommon.Domain.Models.Orders;
using MeasurementCommon.Storage.Repositories.Base.Interfaces;
using MeasurementCommon.Storage.Repositories.Measurements.Filters;
using MeasurementCommon.Storage.Views;

namespace MeasurementCommon.Storage.Repositories.Orders.Interfaces;

public interface IServiceOrderItemRepository : IBaseMeasurementRepository<ServiceOrderItem>
{
    Task<OrderItemAssetView> GetOrderItemAssetViewAsync(int serviceOrderItemId);
    Task<OrderItemConfigurationView?> GetOrderItemConfigurationViewAsync(int serviceOrderItemId);
    Task<List<OrderItemConfigurationView>> GetOrderItemConfigurationViewsAsync(int[] serviceOrderItemIds);
    Task<MeasurementStandardView?> GetMeasurementStandardViewByItemAsync(int serviceOrderItemId);
    Task<int> GetProductIdAsync(int serviceOrderItemId);
    Task<int> GetServiceSiteIdByOrderItemAsync(int serviceOrderItemId);
    /// <summary>
    /// Takes a set of order item ids plus a service level id and returns a List&lt;int&gt;, which
    /// leaves the caller with a subset of plain ids.
    /// </summary>
    Task<List<int>> GetFilteredByLevelIdsAsync(int[] serviceOrderItemIds, int serviceLevelId);
    Task<List<MeasurementRecordView>> GetMeasurementRecordViewsAsync(MeasurementRecordFilter filter);
}
