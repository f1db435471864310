/*
 * Writes a note against a service order, stamped with the signed-in employee's id and name and the
 * client's local time, and commits it immediately.
 */
using System.Threading.Tasks;
using MeasurementCommon.Domain.Models.Orders;
using MeasurementCommon.Service.Context;
using MeasurementCommon.Service.Services.Orders.Interfaces;
using MeasurementCommon.Storage.Persistence.Uow;
using Sydabex.Core.Lib.Enums;

namespace MeasurementCommon.Service.Services.Orders;

/// <summary>
/// Service responsible to manage service order notes
/// </summary>
public sealed class ServiceOrderNoteService(
    IMeasurementUnitOfWork uow,
    IMeasurementContext measurementContext) : IServiceOrderNoteService
{
    private readonly IMeasurementUnitOfWork _uow = uow;
    private readonly IMeasurementContext _measurementContext = measurementContext;

    /// <inheritdoc />
    public async Task CreateNoteEntryAsync(int serviceOrderId, ServiceOrderNoteType serviceOrderNoteType, string message, string shortMessage = default, string attachments = default)
    {
        // ShortMessage and Attachments stay null when the caller omits them, since default for
        // string is null.
        var serviceOrderNote = new ServiceOrderNote()
        {
            ServiceOrderId = serviceOrderId,
            Date = _measurementContext.ClientLocalTime,
            OwnerId = _measurementContext.Employee.Id,
            Owner = _measurementContext.Employee.FullName,
            ShortMessage = shortMessage,
            Message = message,
            ServiceOrderNoteType = serviceOrderNoteType,
            Attachments = attachments
        };

        _uow.ServiceOrderNoteRepository.Add(serviceOrderNote);

        // Each call commits on its own, so the note stays saved even when the caller's later steps
        // fail.
        await _uow.CompleteAsync();
    }
}
