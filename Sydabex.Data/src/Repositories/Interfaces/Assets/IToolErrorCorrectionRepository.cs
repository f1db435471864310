/*
 * Declares tool error correction data access, with only the members inherited from
 * IRepository<ToolErrorCorrection>.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Entities.Assets;

namespace Sydabex.Data.Repositories.Interfaces.Assets
{
    public interface IToolErrorCorrectionRepository : IRepository<ToolErrorCorrection>
    {
    }
}
