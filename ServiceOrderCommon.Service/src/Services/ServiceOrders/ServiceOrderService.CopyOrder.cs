/*
 * Copies a service order into a new one for the current employee and company. It reuses the
 * source's vendor, sites and instructions, and the new order starts Opened with CopiedFromOrderId
 * pointing back to the source. After the header is saved through UpdateServiceOrderAsync, the
 * items, tasks, parts and assignment are copied by the new order's Id, and the source's tax
 * settings are applied last.
 */
using System;
using System.Threading.Tasks;
using MediatR;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Exceptions.Database;
using Sydabex.Core.Lib.Extensions;
using ServiceOrderCommon.Domain.Models.Clients;
using ServiceOrderCommon.Domain.Models.Companies;
using ServiceOrderCommon.Domain.Models.Schedules;
using ServiceOrderCommon.Domain.Models.Services;
using ServiceOrderCommon.Resources;
using ServiceOrderCommon.Service.Context.Interfaces;
using ServiceOrderCommon.Service.Models;
using ServiceOrderCommon.Service.Services.Clients.Interfaces;
using ServiceOrderCommon.Service.Services.Services.Interfaces;
using ServiceOrderCommon.Storage.Persistence.Uow;
using ServiceOrderCommon.Domain.Models.Orders;
using ServiceOrderCommon.Service.Services.ServiceOrders.Descriptors;
using ServiceOrderCommon.Service.Services.ServiceOrders.Interfaces;
using ServiceOrderCommon.Storage.Repositories.Schedules.Views;

namespace ServiceOrderCommon.Service.Services.ServiceOrders
{
    public sealed partial class ServiceOrderService : IServiceOrderService
    {
        public async Task<ServiceOrder> CopyServiceOrderAsync(int serviceOrderId)
        {
            var sourceServiceOrder = await _uow.ServiceOrderRepository.FindAsync(serviceOrderId);
            // A missing order and an order with no VendorId are both reported as not found.
            if (sourceServiceOrder?.VendorId is null)
                throw new SydabexNotFoundException(Message.NotFoundException_ServiceOrder_Not_Found);

            var vendor = await _uow.ClientVendorRepository.FindAsync(sourceServiceOrder.VendorId.Value);

            // The new order takes its company and employee from the order context, not from the
            // source order, while the client and vendor sites are copied from the source.
            var destinationServiceOrder = await CreateNewServiceOrderAsync(
                _orderContext.Employee.Id,
                vendor.Id,
                _orderContext.Company.Id,
                sourceServiceOrder.ClientSiteId,
                sourceServiceOrder.VendorSiteId
            );

            destinationServiceOrder.Instructions = sourceServiceOrder.Instructions;
            // The status is set to Opened whatever the source order's status was.
            destinationServiceOrder.OrderStatus = ServiceOrderStatus.Opened;
            destinationServiceOrder.CopiedFromOrderId = serviceOrderId;

            await UpdateServiceOrderAsync(destinationServiceOrder);

            await CopyServiceOrderItemsToDestinationOrderAsync(destinationServiceOrder.Id, serviceOrderId);
            await CopyServiceOrderTasksAsync(destinationServiceOrder.Id, serviceOrderId);
            await CopyServiceOrderPartsAsync(destinationServiceOrder.Id, serviceOrderId);
            await CopyServiceOrderAssignmentAsync(destinationServiceOrder.Id, serviceOrderId);

            // Tax exemption, effective rate and the pre-discount flag are copied from the source
            // only after the items and parts exist on the new order.
            var updateTaxDescriptor = new UpdateTaxDescriptor(destinationServiceOrder.Id, sourceServiceOrder.IsTaxExempt, sourceServiceOrder.EffectiveTaxRate, sourceServiceOrder.TaxOnPreDiscountPrice);
            await UpdateTaxInfoAsync(updateTaxDescriptor);

            return destinationServiceOrder;
        }
    }
}
