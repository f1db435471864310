/*
 * Lets a user sign in using only locally stored users. The domain lookup finds all local users
 * with the given username and keeps the employee ids whose stored password passes the encryption
 * service's check. It then maps the company domains for those employees into CompanyDomainModel
 * items. Authorization performs no check and returns a default AuthorizeModel, so offline
 * credential checking happens only during the domain lookup.
 */
using Sydabex.Core;
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Helpers;
using Sydabex.Core.Interfaces;
using Sydabex.Data.Views.Companies;
using Sydabex.Localization.Properties;
using Sydabex.Services.Services.Application.Interfaces;
using Sydabex.Services.Services.Companies;
using Sydabex.Services.Services.Companies.Interfaces;
using Sydabex.Mobile.Extensions;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Mvvm.Models.Logins
{
    public class OfflineLoginModel : ILoginModel
    {
        public async Task<DomainListModel> GetDomainsAsync(string username, string password)
        {
            var domainListModel = new DomainListModel();

            var userSercive = DependencyResolver.Resolve<IUserService>();
            var encryptionService = DependencyResolver.Resolve<IEncryptionService>();
            var companyService = DependencyResolver.Resolve<ICompanyService>();

            var users = await userSercive.GetUsersAsync(username);

            // An unknown username fails here with the "employee does not exist" message.
            if (!users.Any())
            {
                domainListModel.IsError = true;
                domainListModel.ErrorString = Resources.Sydabex_Employee_Not_Exist;
                return domainListModel;
            }

            // This is a deferred LINQ query: the password checks run whenever the company service
            // enumerates it. Example: three local users share the username and one stored password
            // matches, so a single employee id is passed on.
            var applicableEmployeeIds = users.Where(user => encryptionService.IsPasswordValid(user.Password, password)).Select(item => item.EmployeeId);
            var companyDomains = await companyService.GetCompanyDomainViewsAsync(applicableEmployeeIds);

            // A wrong password matches no employee and so produces the same message as an unknown
            // username.
            if (!companyDomains.Any())
            {
                domainListModel.IsError = true;
                domainListModel.ErrorString = Resources.Sydabex_Employee_Not_Exist;
                return domainListModel;
            }

            // DomainModels is assigned only on success; on either error path it stays null.
            domainListModel.DomainModels = companyDomains.Select(SydabexMapper.Map<CompanyDomainModel>).ToObservableCollection();
            return domainListModel;
        }

        /// <summary>
        /// Task.Yield only makes the method complete asynchronously. The returned model has IsError
        /// false and null tokens, and the domain argument is not read.
        /// </summary>
        public async Task<AuthorizeModel> AuthorizeAsync(string username, string password, string domain = null)
        {
            await Task.Yield();
            return new AuthorizeModel();
        }
    }
}
