/*
 * Lists client company views and finds the client vendor id for one client; that id is nullable.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Data.Views.Companies;

namespace Sydabex.Services.Services.Companies.Interfaces
{
    public interface IClientVendorService
    {
        Task<List<ClientCompanyView>> GetClientCompanyViewsAsync();

        Task<int?> GetClientVendorAsync(int clientCompanyId);
    }
}
