/*
 * Builds a summary view of the current company from two company-service requests: the first and
 * last order dates, then the order and asset counts. Both requests go to the sync API host when
 * single sign-on is available, and to the given domain otherwise. The two calls run one after the
 * other. Only the first element of each response is read. The company name always comes from a
 * localized resource string.
 */
using System.Linq;
using System.Threading.Tasks;
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Helpers;
using Sydabex.Core.Logging;
using Sydabex.Core.Shared.Extensions;
using Sydabex.Localization.Properties;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Interfaces;
using Sydabex.Mobile.Synchronization.Storage.Views;
using Sydabex.Sync.Models.Responses.Companies;

namespace Sydabex.Mobile.Synchronization.Services.Managers
{
    public class CompanyManager : ICompanyManager
    {
        public async Task<ClientInfoView> RequestCurrentCompanyDataAsync(string domain, string token, int companyId)
        {
            var companyService = DependencyResolver.Resolve<ICompanyService>();

            // The company service is resolved on each call, so every request uses whatever
            // implementation the resolver returns at that moment.
            var firstLastOrderDates = await companyService.GetCompanyFirstAndLastOrderDatesAsync(Settings.IsSingleSignOnAvailable ? Settings.SyncApiHost : domain, token);
            var ordersAssetsCount = await companyService.GetCompanyOrdersAndAssetsCountAsync(Settings.IsSingleSignOnAvailable ? Settings.SyncApiHost : domain, token);

            var result = new ClientInfoView
            {
                ClientCompanyId = companyId,
                CompanyName = Resources.ClientManager_InternalServiceOrders
            };

            // A null or empty response leaves the three count properties at their default values
            // rather than failing.
            if (ordersAssetsCount != null && ordersAssetsCount.IsAny())
            {
                result.OrdersCount = ordersAssetsCount.FirstOrDefault().OrdersCount;
                result.AssetsCount = ordersAssetsCount.FirstOrDefault().AssetsCount;
                result.ProcessingOrdersAssignedToEmployeeCount = ordersAssetsCount.FirstOrDefault().OrdersCount;
            }

            // As with the counts, a null or empty date response leaves both date properties unset
            // on the returned view.
            if (firstLastOrderDates != null && firstLastOrderDates.IsAny())
            {
                result.FirstServiceOrderCreatedOnUtc = firstLastOrderDates.FirstOrDefault().FirstServiceOrderCreatedOnUtc;
                result.LastServiceOrderCreatedOnUtc = firstLastOrderDates.FirstOrDefault().LastServiceOrderCreatedOnUtc;
            }

            return result;
        }
    }
}
