using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Repositories.Interfaces.Assets;
using Sydabex.Entities.Assets;

namespace Sydabex.Data.Repositories.Assets
{
    /// <summary>
    /// class <c>ToolPreferenceRepository</c> models the respository for the Tool Preferences entity.
    /// </summary>
    internal class ToolPreferenceRepository : Repository<ToolPreference>, IToolPreferenceRepository
    {
        /// <summary>
        /// Adds no queries of its own, so tool preferences are reached only through the base
        /// repository.
        /// </summary>
        public ToolPreferenceRepository(DatabaseContext context) : base(context)
        {
        }
    }
}
