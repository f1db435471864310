/*
 * Finds a SOP by its document code, limited to SOP types owned by the given company.
 */
using Microsoft.EntityFrameworkCore;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Repositories.Interfaces.Sop;
using Sydabex.Entities.Assets;

namespace Sydabex.Data.Repositories.Sop;
internal sealed class SopRepository : Repository<Entities.Assets.Sop>, ISopRepository
{
    public SopRepository(DatabaseContext context) : base(context)
    {
    }

    public async Task<Entities.Assets.Sop?> GetAuthorizedSopAsync(string documentNumber, int companyId)
    {
        // Returns null when nothing matches; if several rows match, which one comes back is not
        // set, because the query has no ordering.
        return await Source.Where(item => item.Code == documentNumber)
                           .Where(item => item.SopType.CompanyId == companyId)
                           .FirstOrDefaultAsync();
    }
}
