/*
 * Declares the REST calls used to sign in: asking which authorization type a user name has,
 * listing the company domains for password or single sign-on users, logging in against a host for
 * a token, and reading the server's current UTC time. Each call takes an optional cancellation
 * token.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Sydabex.Authorization.Models;
using Sydabex.Authorization.Views;
using Sydabex.Http.Rest;

namespace Sydabex.Authorization.Interfaces
{
    public interface IAuthorizationService
    {
        Task<RestResponse<AuthorizationResponse>> AuthorizeAsync(string host, string login,
            string password, CancellationToken cancellationToken = default);


        Task<RestResponse<AuthorizationTypeModel>> GetAuthTypeAsync(string username,
            CancellationToken cancellationToken = default);

        Task<RestResponse<List<CompanyDomainView>>> GetDomainsAsync(string login, string password,
            CancellationToken cancellationToken = default);


        Task<DateTime> GetServerUtcNowAsync(string host, CancellationToken cancellationToken = default);

        Task<RestResponse<List<CompanyDomainView>>> GetSingleSignOnDomainsAsync(string token, string login,
            CancellationToken cancellationToken = default);
    }
}
