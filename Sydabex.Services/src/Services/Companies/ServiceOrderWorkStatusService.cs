/*
 * Provides the work status views for service orders by forwarding to the injected work status
 * repository. The service adds no logic of its own: GetWorkStatusViewsAsync takes no filter,
 * awaits the repository call and returns its list as is.
 */
using Sydabex.Data.Repositories.Interfaces.Companies;
using Sydabex.Data.Views.Companies;
using Sydabex.Services.Services.Companies.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sydabex.Services.Services.Companies
{
    internal sealed class ServiceOrderWorkStatusService : IServiceOrderWorkStatusService
    {
        private readonly IServiceOrderWorkStatusRepository _serviceOrderWorkStatusRepository;

        public ServiceOrderWorkStatusService(IServiceOrderWorkStatusRepository serviceOrderWorkStatusRepository)
        {
            _serviceOrderWorkStatusRepository = serviceOrderWorkStatusRepository;
        }

        public async Task<List<WorkStatusView>> GetWorkStatusViewsAsync()
        {
            return await _serviceOrderWorkStatusRepository.GetWorkStatusViewsAsync();
        }
    }
}
