using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Core.Lib.Models.Parts;
using ServiceOrder.Storage.Persistence.Contexts;
using ServiceOrder.Storage.Repositories.Base;
using ServiceOrderCommon.Domain.Models.Orders;
using ServiceOrderCommon.Storage.Persistence.Uow;
using ServiceOrderCommon.Storage.Repositories.Orders.Interfaces;

namespace ServiceOrder.Storage.Repositories.Orders
{
    /// <summary>
    /// Part rows of orders and order items, read as flat views through raw SQL on the unit of work.
    /// </summary>
    public sealed class ServiceOrderItemPartRepository : BaseOrderRepository<ServiceOrderItemPart>, IServiceOrderItemPartRepository
    {
        private readonly IOrderUnitOfWork _uow;

        public ServiceOrderItemPartRepository(OrderDbContext context, IOrderUnitOfWork uow) : base(context)
        {
            _uow = uow;
        }

        /// <summary>
        /// Parts of the given items with each item's work status and deleted flag; the contract
        /// discounts and unit name are not read here and stay null.
        /// </summary>
        public async Task<List<ServiceOrderItemPartView>> GetServiceOrderItemPartViewsByItemAsync(int[] serviceOrderItemIds) =>
            await _uow.QueryAsync<ServiceOrderItemPartView>(@"SELECT
soip.Name as Name,
soip.ServiceOrderItemId as ServiceOrderItemId,
soip.Discount as Discount,
soip.IsTaxable as IsTaxable,
soip.Quantity as Quantity,
soip.Price as Price,
soip.IsHourlyPricing as IsHourlyPricing,
soip.TimeSpentInMinutes as TimeSpentInMinutes,
soip.DeliveryCharge as DeliveryCharge,
soip.ProductId as ProductId,
soi.WorkStatus as WorkStatus,
soi.IsDeleted as IsDeleted,
null as ContractPartsDiscount,
null AS UnitName,
null as ContractRepairsDiscount,
soip.Description as Description
FROM ServiceOrderItemPart as soip
JOIN ServiceOrderItem as soi on soip.ServiceOrderItemId = soi.Id
WHERE soip.ServiceOrderItemId IN @ServiceOrderItemIds", new { ServiceOrderItemIds = serviceOrderItemIds });

        /// <summary>
        /// Order-level parts (no item) with their pricing columns; WorkStatus and IsDeleted are 0
        /// because such parts have no item to take them from.
        /// </summary>
        public async Task<List<ServiceOrderPartView>> GetServiceOrderPartViewsByOrderAsync(int serviceOrderId) =>
            await _uow.QueryAsync<ServiceOrderPartView>(@"SELECT
soip.Id AS Id,
soip.ServiceOrderId AS ServiceOrderId,
soip.Price AS Price,
soip.Description AS Description,
soip.Name AS Name,
soip.UnitName AS UnitName,
soip.Quantity AS Quantity,
soip.Discount AS Discount,
soip.DeliveryCharge AS DeliveryCharge,
soip.TimeSpentInMinutes AS TimeSpentInMinutes,
soip.IsHourlyPricing AS IsHourlyPricing,
soip.IsTaxable AS IsTaxable,
soip.ProductId AS ProductId,
null as ContractPartsDiscount,
null as ContractRepairsDiscount,
0 as WorkStatus,
0 as IsDeleted
FROM ServiceOrderItemPart AS soip
WHERE
soip.ServiceOrderId = @ServiceOrderId AND
soip.ServiceOrderItemId IS NULL", new { ServiceOrderId = serviceOrderId });

        /// <summary>
        /// Delivery rows of item parts on the order and on its child orders; deleted items are
        /// kept, with IsDeleted and WorkStatus returned for the caller to decide.
        /// </summary>
        public async Task<List<ServiceOrderItemPartDeliveryView>> GetItemPartDeliveryViewsAsync(int serviceOrderId) =>
            await _uow.QueryAsync<ServiceOrderItemPartDeliveryView>(@"SELECT
ServiceOrderItemPart.Id AS Id,
ServiceOrderItemPart.DeliveryCharge as DeliveryCharge,
ServiceOrderItemPart.IsTaxable as IsTaxable,
ServiceOrderItem.IsDeleted as IsDeleted,
ServiceOrderItem.OverridePartsTotal as OverridePartsTotal,
ServiceOrderItem.WorkStatus as WorkStatus,
ServiceOrderItemPart.ProductId as ProductId,
0 AS Price,
null AS UnitName,
null AS Quantity,
null AS Discount,
null AS TimeSpentInMinutes,
0 AS IsHourlyPricing,
null as ContractPartsDiscount,
null as ContractRepairsDiscount
FROM ServiceOrderItemPart
JOIN ServiceOrderItem ON ServiceOrderItemPart.ServiceOrderItemId = ServiceOrderItem.Id
JOIN ServiceOrder ON ServiceOrderItem.ServiceOrderId = ServiceOrder.Id
WHERE
(ServiceOrderItem.ServiceOrderId = @ServiceOrderId OR ServiceOrder.ParentOrderId = @ServiceOrderId)", new { ServiceOrderId = serviceOrderId });

        /// <summary>
        /// Delivery rows of the order-level parts; only Id, DeliveryCharge, IsTaxable and ProductId
        /// carry values.
        /// </summary>
        public async Task<List<ServiceOrderItemPartDeliveryView>> GetOrderPartDeliveryViewsAsync(int serviceOrderId) =>
            await _uow.QueryAsync<ServiceOrderItemPartDeliveryView>(@"SELECT
soip.Id AS Id,
soip.DeliveryCharge as DeliveryCharge,
soip.IsTaxable as IsTaxable,
null AS Name,
0 as WorkStatus,
0 as IsDeleted,
0 AS ServiceOrderId,
0 AS Price,
null AS UnitName,
null AS Quantity,
null AS Discount,
null AS TimeSpentInMinutes,
0 AS IsHourlyPricing,
null as ContractPartsDiscount,
null as ContractRepairsDiscount,
0 as OverridePartsTotal,
soip.ProductId as ProductId
FROM ServiceOrderItemPart as soip
WHERE
soip.ServiceOrderId = @ServiceOrderId AND
soip.ServiceOrderItemId IS NULL", new { ServiceOrderId = serviceOrderId });
    }
}
