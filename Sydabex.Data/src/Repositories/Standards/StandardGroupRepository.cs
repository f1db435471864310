/*
 * Reads the names of one company's standard groups, sorted by name, with raw SQL run through the
 * unit of work.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Repositories.Interfaces.Standards;
using Sydabex.Data.Views.Standards;
using Sydabex.Entities.Standards;
using Microsoft.Data.Sqlite;

namespace Sydabex.Data.Repositories.Standards;

internal sealed class StandardGroupRepository : Repository<StandardGroup>, IStandardGroupRepository
{
    private readonly IUnitOfWork _uow;
    public StandardGroupRepository(IUnitOfWork uow, DatabaseContext context) : base(context)
    {
        _uow = uow;
    }

    public async Task<List<StandardGroupNameView>> GetStandardGroupNameViewAsync(int companyId)
    {
        // The alias StandardGroupName matches the view's property, and ORDER BY reuses that alias.
        var sql = @"SELECT 
    GroupName as StandardGroupName
FROM StandardGroup
WHERE 
CompanyId = @CompanyId
ORDER BY StandardGroupName";

        // The company id is bound as a parameter rather than placed in the SQL text.
        var companyIdParameter = new SqliteParameter("@CompanyId", companyId);

        return await _uow.QueryAsync<StandardGroupNameView>(sql, companyIdParameter);
    }
}
