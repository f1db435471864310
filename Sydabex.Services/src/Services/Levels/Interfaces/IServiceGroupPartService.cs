/*
 * Lists part price views for one service group within a given company.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Data.Views.ServiceGroupPart;

namespace Sydabex.Services.Services.Levels.Interfaces
{
    public interface IServiceGroupPartService
    {
        Task<List<ServiceGroupPartPriceView>> GetServiceGroupPartPriceViewsAsync(int serviceGroupId, int companyId);
    }
}
