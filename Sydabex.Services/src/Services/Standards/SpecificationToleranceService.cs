/*
 * Loads the tolerance views of one specification by wrapping its id in a one-element array, since
 * the repository takes a set of specification ids.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Views.Standards;
using Sydabex.Services.Services.Standards.Interfaces;

namespace Sydabex.Services.Services.Standards
{
    internal sealed class SpecificationToleranceService : ISpecificationToleranceService
    {
        private readonly IUnitOfWork _uow;

        public SpecificationToleranceService(IUnitOfWork uow)
        {
            _uow = uow;
        }

        public async Task<List<SpecificationToleranceView>> GetSpecificationToleranceViewOrDefaultAsync(int? specificationId)
        {
            // With no id the result is null, not an empty list, so callers must check for null
            // before use.
            if (!specificationId.HasValue)
            {
                return default;
            }

            return await _uow.SpecificationToleranceRepository.GetSpecificationToleranceViewAsync(new[] { specificationId.Value });
        }
    }
}
