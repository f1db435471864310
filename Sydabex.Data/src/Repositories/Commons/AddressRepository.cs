/*
 * Gives Address entities a repository bound to the DatabaseContext. All of its querying and
 * persistence comes from the generic Repository base, and this class adds nothing.
 */
using Microsoft.EntityFrameworkCore;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Repositories.Interfaces.Commons;
using Sydabex.Entities.Commons;

namespace Sydabex.Data.Repositories.Commons
{
	internal sealed class AddressRepository : Repository<Address>, IAddressRepository
	{
		public AddressRepository(DatabaseContext context) : base(context)
		{
		}
	}
}
