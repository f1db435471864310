using Microsoft.EntityFrameworkCore;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Repositories.Interfaces.Assets;
using Sydabex.Entities.Assets;

namespace Sydabex.Data.Repositories.Assets
{
    /// <summary>
    /// class <c>ToolAttributeRepository</c> models the respository for the Tool Attribute entity.
    /// </summary>
    internal sealed class ToolAttributeRepository : Repository<ToolAttribute>, IToolAttributeRepository
    {
        /// <summary>
        /// Adds no queries of its own, so reading and writing tool attributes relies entirely on
        /// the base repository.
        /// </summary>
        public ToolAttributeRepository(DatabaseContext context) : base(context)
        {
        }
    }
}
