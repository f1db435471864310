/*
 * Declares a single call that requests order numbers, taking an OfflineNumbersRequest body and a
 * descriptor object and returning the numbers as an int array.
 */
using Sydabex.Mobile.Synchronization.Services.Descriptors;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Models.Orders.OrderNumbers;
using System.Threading;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Interfaces
{
    public interface IOfflineOrderNumberService
    {
        Task<int[]> RequestOrderNumbers(OfflineNumbersRequest body, RequestOfflineNumbersDescriptor descriptor, CancellationToken cancellationToken = default);
    }
}
