/*
 * Loads a company's employee list once and shows a filtered copy of it. InitializeAsync takes the
 * company id from the navigation model, fetches the employees through IEmployeeService into the
 * private full list, and then seeds the bound collection with every entry. After that, each run of
 * the search command rebuilds the bound collection from that full list using the current search
 * text. The close command pops the popup. Because searching reads the full list, the search
 * command must not run before initialization has finished.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Entities.Companies;
using Sydabex.Localization.Properties;
using Sydabex.Mobile.Extensions;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.NavigationServices;
using Sydabex.Services.Services.Companies.Interfaces;
using Sydabex.Services.Services.Orders.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using DependencyResolver = Sydabex.Core.DependencyInjection.DependencyResolver;

namespace Sydabex.Mobile.Mvvm.ViewModels.OrderItems
{
    /// <summary>
    /// Popup view model that lists a company's employee contacts and filters them by search text.
    /// </summary>
    public class EmployeeContactsPopupViewModel : BaseViewModel
    {
        #region Private members

        /// <summary>
        /// Full list loaded once; filtering always starts from it and never reloads.
        /// </summary>
        private List<Employee> _employees;
        /// <summary>
        /// This collection is replaced as a whole on each search instead of being edited in place,
        /// and the setter raises the change notification so the bound list refreshes.
        /// </summary>
        private ObservableCollection<Employee> _filteredEmployees;
        private SydabexCommand _closePopupCommand;
        /// <summary>
        /// The view binding sets this value. It is read only when SearchContactTextCommand runs, so
        /// typing alone does not filter the list.
        /// </summary>
        private string _searchContactText;
        private SydabexCommand _searchContactTextCommand;

        #endregion

        #region Properties

        public string SearchContactText
        {
            get => _searchContactText;
            set
            {
                _searchContactText = value;
                OnPropertyChanged(nameof(SearchContactText));
            }
        }

        public ObservableCollection<Employee> FilteredEmployees
        {
            get => _filteredEmployees;
            set
            {
                _filteredEmployees = value;
                OnPropertyChanged(nameof(FilteredEmployees));
            }
        }
        #endregion

        #region Commands

        public SydabexCommand ClosePopupCommand => _closePopupCommand ?? (_closePopupCommand = new SydabexCommand(async () =>
                                                      {
                                                          await NavigationService.PopPopupAsync(animate: true);
                                                      }));

        public SydabexCommand SearchContactTextCommand => _searchContactTextCommand ?? (_searchContactTextCommand = new SydabexCommand(() =>
                                                      {
                                                          FilteredEmployees = FilterOrderItems(SearchContactText);
                                                      }));

        #endregion

        #region OverriddenMethods

        public override async Task InitializeAsync(INavigationData navigationData)
        {
            var data = navigationData.GetDataOfType<EmployeeContactsPopupNavigationModel>();

            await ExecuteAsync(async () =>
            {
                // Loading finishes before the full list is copied below, so the copy sees the
                // loaded employees.
                await LoadEmployeesAsync(data.CompanyId);
            });
            // The visible list starts as the full list, so it is shown unfiltered before any
            // search.
            FilteredEmployees = _employees.ToObservableCollection();
            await base.InitializeAsync(navigationData);
        }

        #endregion

        #region Private Methods

        private async Task LoadEmployeesAsync(int companyId)
        {
            _employees = await DependencyResolver.Resolve<IEmployeeService>().GetEmployeeListAsync(companyId);
        }

        /// <summary>
        /// Matches an employee if first name, last name or subscription email contains the text.
        /// Contains is case-sensitive, so "ann" does not match "Ann". Blank fields are skipped.
        /// </summary>
        public ObservableCollection<Employee> FilterOrderItems(string searchText)
        {
            // A null search text becomes empty. Every string contains the empty string, so an
            // empty search returns each employee with at least one non-blank first name, last name
            // or email. An employee whose three fields are all blank is left out even then.
            searchText = searchText ?? string.Empty;
            var filterdObjects = _employees.Where(item => (item.CustomerFirstName.IsNotNullOrWhiteSpace() && item.CustomerFirstName.Contains(searchText))
                                                                       || (item.CustomerLastName.IsNotNullOrWhiteSpace() && item.CustomerLastName.Contains(searchText))
                                                                       || (item.SubscriptionEmail.IsNotNullOrWhiteSpace() && item.SubscriptionEmail.Contains(searchText)));
            // A new collection is built on each call, and the full list is left unchanged.
            return filterdObjects.ToObservableCollection();
        }


        #endregion
    }
}
