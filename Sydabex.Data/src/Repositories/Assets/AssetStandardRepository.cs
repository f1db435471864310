/*
 * Gives AssetStandard entities the base repository's data access over the database context, adding
 * no queries of its own beyond what Repository provides.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Repositories.Interfaces.Assets;
using Sydabex.Entities.Assets;

namespace Sydabex.Data.Repositories.Assets
{
    internal sealed class AssetStandardRepository : Repository<AssetStandard>, IAssetStandardRepository
    {
        public AssetStandardRepository(IUnitOfWork uow, DatabaseContext context) : base(context)
        {
        }
    }
}
