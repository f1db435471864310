/*
 * Tracks a technician's work on a service order item. Appending comments or changing the limited
 * flag records the signed-in employee as the checker. Every checker update then tries to move the
 * item from NotStarted to Started, which can also add a status history entry. All changes go
 * through the one unit of work and are saved at each step. UpdateServiceOrderItemAsync is the step
 * that also publishes OrderItemUpdatedEvent after saving.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MeasurementCommon.Domain.Models.Orders;
using MeasurementCommon.Service.Communications.Events.ServiceOrders;
using MeasurementCommon.Service.Context;
using MeasurementCommon.Service.Services.Orders.Interfaces;
using MeasurementCommon.Storage.Persistence.Uow;
using MeasurementCommon.Storage.Repositories.Measurements.Views;
using MediatR;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;

namespace MeasurementCommon.Service.Services.Orders;

/// <summary>
/// Service responsible to manage service order items
/// </summary>
public sealed class ServiceOrderItemService(
    IMeasurementUnitOfWork uow,
    IMeasurementContext measurementContextContext,
    IMediator mediator) : IServiceOrderItemService
{
    /// <inheritdoc />
    public async Task AppendServiceCommentsAsync(int serviceOrderItemId, string serviceComments)
    {
        // Blank or whitespace-only text returns before anything is loaded, so no checker update or
        // work start happens either.
        if (string.IsNullOrWhiteSpace(serviceComments))
        {
            return;
        }

        var serviceOrderItem = await uow.ServiceOrderItemRepository.FindAsync(serviceOrderItemId);
        var assetServiceRecord = await uow.AssetServiceRecordRepository.FindAsync(serviceOrderItem.AssetServiceRecordId);

        // Appends on a new line: stored "Calibrated" plus "Replaced probe" gives "Calibrated", a
        // newline, then "Replaced probe". When the stored text is null or empty, the result starts
        // with the newline.
        serviceOrderItem.ServiceComments += Environment.NewLine + serviceComments;
        // The asset service record gets the same text but has no save of its own. Its change
        // relies on the unit of work committing it in the save inside UpdateServiceOrderItemAsync.
        assetServiceRecord.ServiceNotes += Environment.NewLine + serviceComments;

        await UpdateServiceOrderItemAsync(serviceOrderItem);

        await UpdateCheckedTechnicianAsync(
            serviceOrderItemId: serviceOrderItemId,
            checkedByName: measurementContextContext.Employee.FullName,
            checkedOn: measurementContextContext.ClientLocalTime,
            checkedById: measurementContextContext.Employee.Id);
    }

    /// <inheritdoc />
    public async Task UpdateCheckedTechnicianAsync(int serviceOrderItemId, string checkedByName, DateTime checkedOn, int checkedById)
    {
        var serviceOrderItem = await uow.ServiceOrderItemRepository.FindAsync(serviceOrderItemId);

        serviceOrderItem.CheckedById = checkedById;
        serviceOrderItem.CheckedByName = checkedByName;
        serviceOrderItem.CheckedOn = checkedOn;

        // This save publishes no event; StartWorkAsync publishes one only when it changes the
        // status.
        await uow.CompleteAsync();

        await StartWorkAsync(serviceOrderItemId);
    }

    /// <inheritdoc />
    public async Task StartWorkAsync(int serviceOrderItemId)
    {
        var serviceOrderItem = await uow.ServiceOrderItemRepository.FindAsync(serviceOrderItemId);

        // Only items still NotStarted move on, so repeated checks on a started item add no further
        // history.
        if (serviceOrderItem.WorkStatus != WorkStatus.NotStarted)
        {
            return;
        }

        var serviceOrderStatus = await uow.ServiceOrderRepository.GetServiceOrderStatusAsync(serviceOrderItem.ServiceOrderId);

        // The order must be in one of these four statuses; for any other status the item stays
        // NotStarted.
        switch (serviceOrderStatus)
        {
            case ServiceOrderStatus.Unassigned:
            case ServiceOrderStatus.RepairQuote:
            case ServiceOrderStatus.ClientReview:
            case ServiceOrderStatus.DataEntry:
                break;
            default:
                return;
        }

        // Stays empty when the company defines no custom item statuses; otherwise it takes the
        // company's title for Started.
        var customWorkStatus = string.Empty;

        if (await uow.ServiceOrderItemStatusRepository.AnyOrderItemStatusExistAsync(measurementContextContext.Company.Id))
        {
            customWorkStatus = await uow.ServiceOrderItemStatusRepository.GetServiceOrderItemStatusTitleAsync(measurementContextContext.Company.Id, WorkStatus.Started);
        }

        serviceOrderItem.WorkStatus = WorkStatus.Started;
        serviceOrderItem.CustomWorkStatus = customWorkStatus;

        await UpdateServiceOrderItemAsync(serviceOrderItem);

        // Passes an empty status name and explanation. The entry is written only if the lookup for
        // this company and Started returns a name.
        await AddServiceOrderItemStatusToHistoryAsync(serviceOrderItemId, WorkStatus.Started, statusName: string.Empty, explanation: string.Empty);
    }

    /// <inheritdoc />
    public async Task UpdateIsLimitedAsync(int serviceOrderItemId, bool isLimited)
    {
        // Same flow as appending comments: save and publish the flag change, then record the
        // checker and try to start work.
        var serviceOrderItem = await uow.ServiceOrderItemRepository.FindAsync(serviceOrderItemId);

        serviceOrderItem.IsLimited = isLimited;

        await UpdateServiceOrderItemAsync(serviceOrderItem);

        await UpdateCheckedTechnicianAsync(
            serviceOrderItemId,
            measurementContextContext.Employee.FullName,
            measurementContextContext.ClientLocalTime,
            measurementContextContext.Employee.Id);
    }

    /// <inheritdoc />
    public Task<List<MeasurementBatchView>> GetMeasurementBatchViewsAsync(int serviceOrderItemId)
    {
        return uow.MeasurementBatchRepository.GetMeasurementBatchViewsAsync(serviceOrderItemId);
    }

    #region Private methods

    /// <summary>
    /// Checks if the chosen option in the dropdown "Update Status" is actually an existing work status in the company
    /// and if so it will create a history register for that change
    /// </summary>
    private async Task AddServiceOrderItemStatusToHistoryAsync(int serviceOrderItemId, WorkStatus statusType, string statusName, string explanation, bool isPasswordReentered = false)
    {
        // A null or whitespace result means the company has no matching status, and no history
        // entry is written.
        var serviceOrderItemStatusName = await uow.ServiceOrderItemStatusRepository.GetServiceOrderItemStatusNameAsync(measurementContextContext.Company.Id, statusType, statusName);
        var isNullOrWhiteSpace = StringExtension.IsNullOrWhiteSpace(serviceOrderItemStatusName);
        if (isNullOrWhiteSpace)
        {
            return;
        }

        // Read before the new entry is added, so it is the previous status name, passed to Create
        // beside the new one.
        var lastServiceOrderItemStatusName = await uow.ServiceOrderItemStatusHistoryRepository.GetLastAddedServiceOrderItemStatusNameAsync(serviceOrderItemId);

        var serviceOrderItemStatusHistory = ServiceOrderItemStatusHistory.Create(
            measurementContextContext.ClientLocalTime,
            serviceOrderItemStatusName,
            serviceOrderItemId,
            measurementContextContext.Employee.Id,
            explanation,
            isPasswordReentered,
            lastServiceOrderItemStatusName);

        uow.ServiceOrderItemStatusHistoryRepository.Add(serviceOrderItemStatusHistory);
        // Commits the history entry in its own save, after the status change was already saved and
        // published.
        await uow.CompleteAsync();
    }

    private async Task UpdateServiceOrderItemAsync(ServiceOrderItem serviceOrderItem)
    {
        // Commit comes before Publish, so handlers of OrderItemUpdatedEvent, which carries only
        // the item id, read the saved state.
        await uow.CompleteAsync();
        await mediator.Publish(new OrderItemUpdatedEvent(serviceOrderItem.Id));
    }

    #endregion Private methods
}
