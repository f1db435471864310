using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Repositories.Interfaces.Assets;
using Sydabex.Entities.Assets;

namespace Sydabex.Data.Repositories.Assets
{
    /// <summary>
    /// class <c>ToolRangeRepository</c> models the respository for the Tool Range entity.
    /// </summary>
    internal sealed class ToolRangeRepository : Repository<ToolRange>, IToolRangeRepository
    {
        /// <summary>
        /// Adds no queries of its own, so tool ranges rely only on the base repository over the
        /// context.
        /// </summary>
        public ToolRangeRepository(DatabaseContext context) : base(context){ }
    }
}
