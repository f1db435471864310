/*
 * Contract for adding a typed note entry to a service order; shortMessage and attachments default
 * to null.
 */
using Sydabex.Core.Lib.Enums;

namespace ServiceOrderCommon.Service.Services.ServiceOrders.Interfaces;

public interface IServiceOrderNoteService
{
    Task CreateNoteEntryAsync(int serviceOrderId, ServiceOrderNoteType serviceOrderNoteType, string message, string shortMessage = null, string attachments = null);
}
