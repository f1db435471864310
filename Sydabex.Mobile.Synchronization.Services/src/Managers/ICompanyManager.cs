/*
 * Contract for fetching the information view of one company by id, using domain and token.
 */
using System.Threading.Tasks;
using Sydabex.Mobile.Synchronization.Storage.Views;

namespace Sydabex.Mobile.Synchronization.Services.Managers
{
    public interface ICompanyManager
    {
        Task<ClientInfoView> RequestCurrentCompanyDataAsync(string domain, string token, int companyId);
    }
}
