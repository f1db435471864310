/*
 * Applies a service contract's data to a service order, or clears that data from it.
 */
using Sydabex.Entities.Orders;

namespace Sydabex.Services.Extensions
{
    public static class ServiceOrderExtension
    {
        public static void UpdateContractInfo(this ServiceOrder serviceOrder, ServiceContract serviceContract,
            string poNumber = null)
        {
            // A contract is applied only when its ClientId equals the order's VendorId; otherwise
            // the contract data is cleared.
            if (serviceContract == null || serviceContract.ClientId != serviceOrder.VendorId)
            {
                serviceOrder.ClearContractInfo(poNumber);
                return;
            }

            // A blank CarrierAccount leaves the existing ReturnAccount untouched.
            if (!string.IsNullOrWhiteSpace(serviceContract.CarrierAccount))
            {
                serviceOrder.ReturnAccount = serviceContract.CarrierAccount;
            }

            serviceOrder.ServiceContractId = serviceContract.Id;
            // An explicit poNumber takes precedence over the contract's; IsTaxExempt is not
            // changed here, whereas ClearContractInfo resets it to false.
            serviceOrder.PONumber = poNumber ?? serviceContract.PONumber;
        }

        public static void ClearContractInfo(this ServiceOrder serviceOrder, string poNumber = null)
        {
            serviceOrder.ServiceContractId = null;
            serviceOrder.IsTaxExempt = false;
            serviceOrder.PONumber = poNumber;
        }
    }
}
