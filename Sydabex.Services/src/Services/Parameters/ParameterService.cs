/*
 * Serves the parameter views held by the data layer to callers of IParameterService by handing the
 * request to the injected parameter repository and returning its result without filtering or
 * changing it.
 */
using Sydabex.Core.Interfaces;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Models;
using Sydabex.Core.Shared;
using Sydabex.Data.Repositories.Interfaces.Parameters;
using Sydabex.Data.Views.Tools;
using Sydabex.Services.Services.Parameters.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

#nullable enable

namespace Sydabex.Services.Services.Parameters
{
    internal sealed class ParameterService : IParameterService
    {
        private readonly ISydabexContext _sydabexContext;
        private readonly IParameterRepository _parameterRepository;
        public ParameterService(ISydabexContext sydabexContext,
                                IParameterRepository parameterRepository)
        {
            _sydabexContext = sydabexContext;            
            _parameterRepository = parameterRepository;
        }

        /// <summary>
        /// Awaits the repository's query and returns its list unchanged, so the repository alone
        /// decides the order and contents.
        /// </summary>
        public async Task<List<ParameterView>> GetParameterViewsAsync()
        {
            return await _parameterRepository.GetParameterViewsAsync();
        }
    }
}
