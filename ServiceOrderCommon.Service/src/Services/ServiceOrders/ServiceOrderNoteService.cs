/*
 * Appends a note to a service order and saves it at once. The date and author come from the
 * current order context, not from the caller.
 */
using System.Threading.Tasks;
using Sydabex.Core.Lib.Enums;
using ServiceOrderCommon.Domain.Models.Orders;
using ServiceOrderCommon.Service.Context.Interfaces;
using ServiceOrderCommon.Service.Services.ServiceOrders.Interfaces;
using ServiceOrderCommon.Storage.Persistence.Uow;

namespace ServiceOrderCommon.Service.Services.ServiceOrders
{
    public sealed class ServiceOrderNoteService : IServiceOrderNoteService
    {
        private readonly IOrderUnitOfWork _uow;
        private readonly IOrderContext _measurementContext;

        public ServiceOrderNoteService(IOrderUnitOfWork uow, IOrderContext measurementContext)
        {
            _uow = uow;
            _measurementContext = measurementContext;
        }

        /// <summary>
        /// The timestamp is the context's ClientLocalTime, and both the id and the full name of the
        /// context's employee are stored on the note. The optional shortMessage and attachments
        /// stay null unless given.
        /// </summary>
        public async Task CreateNoteEntryAsync(int serviceOrderId, ServiceOrderNoteType serviceOrderNoteType,
            string message, string shortMessage = null, string attachments = null)
        {
            var now = _measurementContext.ClientLocalTime;

            var employeeId = _measurementContext.Employee.Id;
            var employeeName = _measurementContext.Employee.FullName;

            _uow.ServiceOrderNoteRepository.Add(new ServiceOrderNote
            {
                Attachments = attachments,
                Date = now,
                Message = message,
                OwnerId = employeeId,
                Owner = employeeName,
                ServiceOrderId = serviceOrderId,
                ServiceOrderNoteType = serviceOrderNoteType,
                ShortMessage = shortMessage
            });

            await _uow.CompleteAsync(false);
        }
    }
}
