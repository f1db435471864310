/*
 * Contract for fetching client information views for a domain and token, optionally only clients
 * with assigned orders.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Mobile.Synchronization.Storage.Views;

namespace Sydabex.Mobile.Synchronization.Services.Managers
{
    public interface IClientManager
    {
        Task<List<ClientInfoView>> RequestClientsDataAsync(string domain, string token, bool isOnlyWithAssignedOrders);
    }
}
