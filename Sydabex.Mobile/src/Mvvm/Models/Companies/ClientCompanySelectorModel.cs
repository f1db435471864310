/*
 * Keeps the full client company list loaded from IClientVendorService and publishes a filtered
 * copy for display. LoadCustomerListAsync must run before SearchClient can find anything, because
 * the master list starts empty. SearchClient reads the search string the view has bound and
 * replaces ClientCompanyList with a new collection of matches. The orders service is reached only
 * to create a work order for a chosen client. Dispose clears both lists, so no method may be
 * called after it.
 */
using Sydabex.Core.DependencyInjection;
using Sydabex.Data.Views.Companies;
using Sydabex.Mobile.Extensions;
using Sydabex.Services.Services.Companies.Interfaces;
using Sydabex.Services.Services.Orders.Interfaces;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Mvvm.Models.Companies
{
    public class ClientCompanySelectorModel : BaseModel
    {
        /// <summary>
        /// Master list that SearchClient always filters from, so narrowing and widening a search
        /// never loses entries.
        /// </summary>
        List<ClientCompanyView> _clientCompanyViews = new List<ClientCompanyView>();

        ObservableCollection<ClientCompanyView> _clientCompanyList;
        public ObservableCollection<ClientCompanyView> ClientCompanyList
        {
            get => _clientCompanyList;
            set
            {
                // Reference comparison: a new collection with the same items still replaces the
                // list and raises the event.
                if (value == _clientCompanyList)
                    return;

                _clientCompanyList = value;
                OnPropertyChanged(nameof(ClientCompanyList));
            }
        }

        string _clientCompanySearchString;

        public string ClientCompanySearchString
        {
            get { return _clientCompanySearchString; }
            set
            {
                if (value == _clientCompanySearchString)
                    return;

                _clientCompanySearchString = value;
                OnPropertyChanged(nameof(ClientCompanySearchString));
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            ClientCompanyList = null;
            _clientCompanyViews = null;
        }

        public void SearchClient()
        {
            IEnumerable<ClientCompanyView> filteredClients;
            // An empty or whitespace-only search shows the whole master list.
            if (string.IsNullOrWhiteSpace(_clientCompanySearchString))
            {
                filteredClients = _clientCompanyViews;
            }
            else
            {
                // Matching is a case-insensitive, culture-aware substring test on company name,
                // first name, last name or phone. A null field gives a null index, and null
                // compared with >= 0 is false, so that field just fails to match. For example,
                // "ann" matches the company "Hannah Ltd".
                filteredClients = _clientCompanyViews.Where(item =>
                item.CompanyName?.IndexOf(_clientCompanySearchString, System.StringComparison.CurrentCultureIgnoreCase) >= 0 ||
                item.FirstName?.IndexOf(_clientCompanySearchString, System.StringComparison.CurrentCultureIgnoreCase) >= 0 ||
                item.LastName?.IndexOf(_clientCompanySearchString, System.StringComparison.CurrentCultureIgnoreCase) >= 0 ||
                item.Phone?.IndexOf(_clientCompanySearchString, System.StringComparison.CurrentCultureIgnoreCase) >= 0);
            }
            // A fresh collection per search makes the view receive one property change rather than
            // item-by-item updates.
            ClientCompanyList = filteredClients.ToObservableCollection();
        }

        public async Task LoadCustomerListAsync()
        {
            var clientVendorService = DependencyResolver.Resolve<IClientVendorService>();
            // The search string is not applied here, so after reloading the full list is shown
            // even if a search text is still bound.
            _clientCompanyViews = await clientVendorService.GetClientCompanyViewsAsync();
            ClientCompanyList = _clientCompanyViews.ToObservableCollection();
        }

        public async Task<int> CreateNewWorkOrderAsync(int clientCompanyId)
        {
            var ordersService = DependencyResolver.Resolve<IOrdersService>();
            // Passes the chosen client company id to the orders service and returns the integer it
            // yields.
            return await ordersService.CreateNewWorkOrderAsync(clientCompanyId);
        }
    }
}
