/*
 * Declares one awaitable call that accepts a nullable specification id and returns a list of
 * SpecificationToleranceView items.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Data.Views.Standards;

namespace Sydabex.Services.Services.Standards.Interfaces
{
	public interface ISpecificationToleranceService
    {
		Task<List<SpecificationToleranceView>> GetSpecificationToleranceViewOrDefaultAsync(int? specificationId);
	}
}
