using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Repositories.Interfaces.Assets;
using Sydabex.Entities.Assets;

namespace Sydabex.Data.Repositories.Assets
{
    /// <summary>
    /// class <c>AssetVendorRepository</c> models the respository for the Asset Vendors entity.
    /// </summary>
    internal sealed class AssetVendorRepository : Repository<AssetVendor>, IAssetVendorRepository
    {
        /// <summary>
        /// Adds no queries of its own and needs no unit of work, so only the context reaches the
        /// base repository.
        /// </summary>
        public AssetVendorRepository(DatabaseContext context) : base(context)
        {
        }
    }
}
