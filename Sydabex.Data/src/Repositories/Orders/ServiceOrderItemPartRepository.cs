/*
 * Reads the parts billed on service orders, split into parts attached directly to an order
 * (ServiceOrderItemId is null) and parts attached to one of its items. The raw SQL queries run
 * through the unit of work's QueryAsync and pad the flat view rows with literal 0 or null columns
 * wherever a value does not apply to that kind of part. The LINQ queries run over the base
 * repository's Source and project into the ItemParts and OrderParts view types, taking contract
 * discounts and currency from the owning order. No method depends on another or on call order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Microsoft.EntityFrameworkCore;
using Microsoft.Data.Sqlite;

using Sydabex.Core.Extensions;
using Sydabex.Core.Lib.Models.Parts;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Repositories.Interfaces.Orders;
using ItemParts = Sydabex.Data.Views.Orders.ItemParts;
using OrderParts = Sydabex.Data.Views.Orders.OrderParts;
using Sydabex.Entities.Orders;


namespace Sydabex.Data.Repositories.Orders
{
    internal sealed class ServiceOrderItemPartRepository :
        Repository<ServiceOrderItemPart>,
        IServiceOrderItemPartRepository
    {
        /// <summary>
        /// Used only for the raw SQL queries; the LINQ queries go through Source, built from the
        /// context handed to the base class.
        /// </summary>
        private readonly IUnitOfWork _uow;
        public ServiceOrderItemPartRepository(IUnitOfWork uow, DatabaseContext context) :
            base(context)
        {
            _uow = uow;
        }

        public async Task<List<ServiceOrderItemPartDeliveryView>>
            GetOrderPartDeliveryViewsAsync(int serviceOrderId)
        {
            // Returns only parts attached to the order itself, not to any item. The real data is
            // Id, DeliveryCharge, IsTaxable and ProductId; the other columns are fixed, so the
            // rows share one view type with the item-part query below. For example, an order with
            // two loose parts and one part under an item yields two rows.
            var sql = @"SELECT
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
soip.ServiceOrderItemId IS NULL";

            // The order id is bound as a parameter rather than written into the SQL text.
            var dbParams = new[]
            {
                new SqliteParameter("@ServiceOrderId", serviceOrderId)
            };

            return await _uow.QueryAsync<ServiceOrderItemPartDeliveryView>(sql, dbParams);
        }

        public async Task<List<ServiceOrderItemPartDeliveryView>>
            GetItemPartDeliveryViewsAsync(int serviceOrderId)
        {
            // The inner joins keep only parts that hang under an item, and the OR takes in items
            // on the order itself and on any order whose ParentOrderId is this id. That reaches
            // one level of child orders only: with order 5 and child 9, parts under items of both
            // are returned, but not those of an order whose parent is 9. Each row carries its
            // item's IsDeleted, WorkStatus and OverridePartsTotal so the caller can weigh the
            // charge.
            var sql = $@"SELECT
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
(ServiceOrderItem.ServiceOrderId = @ServiceOrderId OR ServiceOrder.ParentOrderId = @ServiceOrderId)";

            var dbParams = new[]
            {
                new SqliteParameter("@ServiceOrderId", serviceOrderId)
            };

            return await _uow.QueryAsync<ServiceOrderItemPartDeliveryView>(sql, dbParams);
        }

        public async Task<List<ServiceOrderItemPartView>>
            GetServiceOrderItemPartViewsByItemsAsync(int[] serviceOrderItemIds)
        {
            // The ids are turned into the IN list by ToStringIds and written into the SQL text, so
            // no parameters are passed when this runs. Because of the inner join, a row is
            // returned only if its item row exists. Parts under deleted items are still included
            // and carry the item's IsDeleted flag.
            var sql = $@" SELECT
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
WHERE soip.ServiceOrderItemId IN ({serviceOrderItemIds.ToStringIds()})";

            return await _uow.QueryAsync<ServiceOrderItemPartView>(sql);
        }

        public async Task<List<ItemParts.ServiceOrderItemPartView>>
            GetOrderItemPartViewsAsync(int serviceOrderItemId)
        {
            // Matches on the item id alone. Reading ServiceOrder.ServiceContract and
            // ServiceOrder.Currency inside Select is translated by EF Core into joins in this
            // single query.
            return await Source
                .Where(item => item.ServiceOrderItemId == serviceOrderItemId)
                .Select(item => new ItemParts.ServiceOrderItemPartView
                {
                    ServiceOrderItemPartId = item.Id,
                    DeliveryCharge = item.DeliveryCharge,
                    Description = item.Description,
                    Discount = item.Discount,
                    IsHourlyPricing = item.IsHourlyPricing,
                    IsTaxable = item.IsTaxable,
                    Name = item.Name,
                    Price = item.Price,
                    Quantity = item.Quantity,
                    TimeSpentInMinutes = item.TimeSpentInMinutes,
                    CreatedById = item.CreatedById,
                    CreatedBy = item.CreatedBy,
                    UpdatedBy = item.UpdatedBy,
                    ChargeDate = item.ChargeDate,
                    ContractPartsDiscount = item.ServiceOrder
                        .ServiceContract.PartsDiscount,
                    ContractRepairsDiscount = item.ServiceOrder
                        .ServiceContract.RepairsDiscount,
                    CurrencyId = item.ServiceOrder.Currency.Id,
                })
                .ToListAsync();
        }


        //*** Read Summary Views ***
        public async Task<List<ServiceOrderPartView>>
            GetServiceOrderPartViewsByOrderAsync(int serviceOrderId)
        {
            // Uses the same filter as the order-level delivery query but returns the display
            // columns. WorkStatus and IsDeleted are fixed at 0 because these parts have no item to
            // take them from.
            var sql = $@"SELECT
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
soip.ServiceOrderItemId IS NULL";

            var dbParams = new[]
            {
                new SqliteParameter("@ServiceOrderId", serviceOrderId)
            };

            return await _uow.QueryAsync<ServiceOrderPartView>(sql, dbParams);
        }

        public async Task<List<OrderParts.ServiceOrderPartView>>
            GetServiceOrderPartViewsAsync(int serviceOrderId)
        {
            // The LINQ form of the order-level query above, adding FreeQuantity, creator and
            // charge date. The cast to int? lets CurrencyId come back null when the order has no
            // currency row.
            return await Source
                .Where(item => item.ServiceOrderId == serviceOrderId &&
                               item.ServiceOrderItemId == null)
                .Select(item => new OrderParts.ServiceOrderPartView
                {
                    ServiceOrderItemPartId = item.Id,
                    DeliveryCharge = item.DeliveryCharge,
                    Description = item.Description,
                    Discount = item.Discount,
                    FreeQuantity = item.FreeQuantity,
                    IsHourlyPricing = item.IsHourlyPricing,
                    IsTaxable = item.IsTaxable,
                    Name = item.Name,
                    Price = item.Price,
                    Quantity = item.Quantity,
                    ServiceOrderId = item.ServiceOrderId,
                    TimeSpentInMinutes = item.TimeSpentInMinutes,
                    UnitName = item.UnitName,
                    ContractPartsDiscount = item.ServiceOrder
                        .ServiceContract.PartsDiscount,
                    ContractRepairsDiscount = item.ServiceOrder
                        .ServiceContract.RepairsDiscount,
                    CreatedBy = item.CreatedBy,
                    CreatedById = item.CreatedById,
                    ChargeDate = item.ChargeDate,
                    CurrencyId = (int?)item.ServiceOrder.Currency.Id,
                })
                .ToListAsync();
        }

        public Task<List<ServiceOrderItemPart>> GetByOrderIdAsync(
            int serviceOrderId, 
            int? serviceOrderItemId = null)
        {
            // The second Where also applies when no item id is given. With the default null, EF
            // Core translates the comparison to IS NULL, so GetByOrderIdAsync(7) returns only the
            // loose parts of order 7. GetByOrderIdAsync(7, 3) returns the parts of item 3 that
            // also carry order id 7.
            return Source
                .Where(item => item.ServiceOrderId == serviceOrderId)
                .Where(item => item.ServiceOrderItemId == serviceOrderItemId)
                .ToListAsync();
        }
    }
}
