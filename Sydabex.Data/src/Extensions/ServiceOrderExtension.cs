using Microsoft.EntityFrameworkCore;
using Sydabex.Entities.Orders;
using System.Linq;
using System.Threading.Tasks;

namespace Sydabex.Data.Extensions
{
    public static class ServiceOrderExtension
    {
        /// <summary>
        /// True when the given company is the order's client and the order's vendor hides pricing
        /// from its clients.
        /// </summary>
        public static Task<bool> IsPricingHiddenToClientAsync(this IQueryable<ServiceOrder> query, int companyId)
        {
            return query.AnyAsync(item => item.ClientVendor.ClientCompanyId == companyId
                                          && item.ClientVendor.VendorCompany.HidePricingToClients);
        }
    }
}
