/*
 * Gives Setting entities a repository over the DatabaseContext. Everything it offers comes from
 * the generic Repository base, with no extra queries.
 */
using Microsoft.EntityFrameworkCore;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Repositories.Interfaces.Companies;
using Sydabex.Entities.Companies;

namespace Sydabex.Data.Repositories.Companies
{
	internal sealed class SettingRepository : Repository<Setting>, ISettingRepository
	{
		public SettingRepository(DatabaseContext context) : base(context)
		{
		}
	}
}
