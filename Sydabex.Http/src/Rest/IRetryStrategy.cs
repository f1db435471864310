/*
 * Runs a request delegate, possibly several times, and returns its typed result.
 */
using System;
using System.Threading.Tasks;

namespace Sydabex.Http.Rest
{
    public interface IRetryStrategy
    {
        Task<RestResponse<TResult>> ExecuteRestRequestAsync<TResult>(Func<Task<IRestResponse>> request);
    }
}
