/*
 * Declares one asynchronous operation that adds a note entry to a service order. The short message
 * and attachments are optional and default to null.
 */
using Sydabex.Core.Lib.Enums;
using System.Threading.Tasks;

namespace MeasurementCommon.Service.Services.Orders.Interfaces
{
    public interface IServiceOrderNoteService
    {
        Task CreateNoteEntryAsync(int serviceOrderId,
            ServiceOrderNoteType serviceOrderNoteType,
            string message,
            string shortMessage = null,
            string attachments = null);
    }
}
