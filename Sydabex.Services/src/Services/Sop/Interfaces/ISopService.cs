/*
 * Declares one awaitable fetch of a Sop entity by document number, with an optional company id
 * that defaults to null.
 */
using System.Threading.Tasks;

namespace Sydabex.Services.Services.Sop.Interfaces
{
	public interface ISopService
    {
		Task<Sydabex.Entities.Assets.Sop> GetAuthorizedSopAsync(string documentNumber, int? companyId = null);
	}
}
