/*
 * Declares the contract for Sop entities.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Entities.Assets;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Interfaces.Sop
{
    /// <summary>
    /// Entities.Assets.Sop is written in full because, inside this namespace, a bare Sop would
    /// resolve to the namespace.
    /// </summary>
    public interface ISopRepository : IRepository<Entities.Assets.Sop>
    {
        Task<Entities.Assets.Sop> GetAuthorizedSopAsync(string documentNumber, int companyId);
    }
}
