using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Repositories.Interfaces.Assets;
using Sydabex.Entities.Assets;

namespace Sydabex.Data.Repositories.Assets
{
    /// <summary>
    /// class <c>ToolErrorCorrectionRepository</c> models the respository for the Tool Error Correction entity.
    /// </summary>
    internal sealed class ToolErrorCorrectionRepository : Repository<ToolErrorCorrection>, IToolErrorCorrectionRepository
    {
        /// <summary>
        /// Adds no queries of its own. Tool error corrections are handled only by the base
        /// repository over the context.
        /// </summary>
        public ToolErrorCorrectionRepository(DatabaseContext context) : base(context){}
    }
}
