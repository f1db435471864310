/*
 * Keeps the part lines of service orders, both lines tied to an order item and lines tied only to
 * the order. Each change loads or builds a ServiceOrderItemPart, saves it through the unit of work
 * and only after that publishes a PartRepairChangedEvent, so handlers see the stored state and a
 * failed save sends no event. Item-level changes put both the item id and the order id in the
 * event, and order-level additions put in only the order id. Reading part views goes straight to
 * the repository.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Core.Events;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Views.Orders.ItemParts;
using Sydabex.Entities.Orders;
using Sydabex.Services.Descriptors.OrderItemPart;
using Sydabex.Services.Descriptors.Orders.OrderParts;
using Sydabex.Services.Events.OrderItemParts;
using Sydabex.Services.Services.OrderItemPart.Interfaces;

namespace Sydabex.Services.Services.OrderItemPart
{
    /// <summary>
    /// Adds, edits and removes part lines; every change reprices the item, or the order for
    /// order-level parts.
    /// </summary>
    internal sealed class ServiceOrderItemPartService : IServiceOrderItemPartService
    {
        private readonly IUnitOfWork _uow;
        private readonly IEventPublisher _eventPublisher;

        public ServiceOrderItemPartService(IEventPublisher eventPublisher, IUnitOfWork uow)
        {
            _eventPublisher = eventPublisher;
            _uow = uow;
        }

        public async Task UpdateServiceOrderItemPartAsync(UpdateOrderItemPartDescriptor descriptor)
        {
            var part = await _uow.ServiceOrderItemPartRepository.FindAsync(descriptor.ServiceOrderItemPartId);

            // An edit overwrites these fields wholesale, so the descriptor must carry the current
            // values of fields the caller is not changing; FreeQuantity, UnitName and the order
            // and item ids are left as stored.
            part.Price = descriptor.Price;
            part.Description = descriptor.Description;
            part.Name = descriptor.Name;
            part.Quantity = descriptor.Quantity;
            part.Discount = descriptor.Discount;
            part.DeliveryCharge = descriptor.DeliveryCharge;
            part.IsTaxable = descriptor.IsTaxable;
            part.TimeSpentInMinutes = descriptor.TimeSpentInMinutes;
            part.IsHourlyPricing = descriptor.IsHourlyPricing;
            part.ChargeDate = descriptor.ChargeDate;
            part.UpdatedById = descriptor.UpdatedById;
            part.UpdatedBy = descriptor.UpdatedBy;

            // Saving comes before publishing so handlers read the new values; if saving throws,
            // the event is never sent.
            await _uow.CompleteAsync();

            await _eventPublisher.PublishAsync(new PartRepairChangedEvent(part.ServiceOrderItemId, part.ServiceOrderId));
        }

        public async Task DeleteServiceOrderItemPartAsync(int serviceOrderItemPartId)
        {
            var part = await _uow.ServiceOrderItemPartRepository.GetEntityOrDefaultAsync(serviceOrderItemPartId);

            // An id with no row ends the call quietly: nothing is saved and no event is sent, so
            // deleting the same part twice raises no error.
            if (part == null)
            {
                return;
            }

            _uow.ServiceOrderItemPartRepository.Remove(part);

            await _uow.CompleteAsync();

            // The ids are read from the removed entity, which is still in memory after the save,
            // so the event names the item and order the part belonged to.
            await _eventPublisher.PublishAsync(new PartRepairChangedEvent(part.ServiceOrderItemId, part.ServiceOrderId));
        }

        public async Task AddServiceOrderItemPartAsync(AddOrderItemPartDescriptor descriptor)
        {
            // Item parts set no FreeQuantity, UnitName or updater fields, so those keep the
            // entity's defaults.
            var part = new ServiceOrderItemPart
            {
                ServiceOrderId = descriptor.ServiceOrderId,
                ServiceOrderItemId = descriptor.ServiceOrderItemId,
                Name = descriptor.Name,
                Description = descriptor.Description,
                IsTaxable = descriptor.IsTaxable,
                IsHourlyPricing = descriptor.IsHourlyPricing,
                Quantity = descriptor.Quantity,
                Price = descriptor.Price,
                Discount = descriptor.Discount,
                DeliveryCharge = descriptor.DeliveryCharge,
                TimeSpentInMinutes = descriptor.TimeSpentInMinutes,
                ChargeDate = descriptor.ChargeDate,
                CreatedById = descriptor.CreatedById,
                CreatedBy = descriptor.CreatedBy
            };

            _uow.ServiceOrderItemPartRepository.Add(part);

            await _uow.CompleteAsync();

            await _eventPublisher.PublishAsync(new PartRepairChangedEvent(part.ServiceOrderItemId, part.ServiceOrderId));
        }

        public Task<List<ServiceOrderItemPartView>> GetOrderItemPartViewsAsync(int serviceOrderItemId)
        {
            return _uow.ServiceOrderItemPartRepository.GetOrderItemPartViewsAsync(serviceOrderItemId);
        }

        public async Task AddServiceOrderPartAsync(AddOrderPartDescriptor descriptor)
        {
            // ServiceOrderItemId is left unset, so the part belongs to the order alone; unlike
            // item parts, this path also sets FreeQuantity, UnitName and the updater fields.
            var part = new ServiceOrderItemPart
            {
                ServiceOrderId = descriptor.ServiceOrderId,
                Name = descriptor.Name,
                Description = descriptor.Description,
                IsTaxable = descriptor.IsTaxable,
                IsHourlyPricing = descriptor.IsHourlyPricing,
                Quantity = descriptor.Quantity,
                FreeQuantity = descriptor.FreeQuantity,
                Price = descriptor.Price,
                Discount = descriptor.Discount,
                DeliveryCharge = descriptor.DeliveryCharge,
                TimeSpentInMinutes = descriptor.TimeSpentInMinutes,
                UnitName = descriptor.UnitName,
                CreatedById = descriptor.CreatedById,
                CreatedBy = descriptor.CreatedBy,
                UpdatedById = descriptor.UpdatedById,
                UpdatedBy = descriptor.UpdatedBy,
                ChargeDate = descriptor.ChargeDate
            };

            _uow.ServiceOrderItemPartRepository.Add(part);

            await _uow.CompleteAsync();

            // The overload with only an order id matches a part that has no item, so the whole
            // order is the unit affected.
            await _eventPublisher.PublishAsync(new PartRepairChangedEvent(descriptor.ServiceOrderId));
        }
    }
}
