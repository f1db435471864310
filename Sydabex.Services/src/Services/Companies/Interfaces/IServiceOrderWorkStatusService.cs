/*
 * Returns the work status views; the call takes no filter arguments.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Data.Views.Companies;

namespace Sydabex.Services.Services.Companies.Interfaces
{
    public interface IServiceOrderWorkStatusService
    {
        Task<List<WorkStatusView>> GetWorkStatusViewsAsync();
    }
}
