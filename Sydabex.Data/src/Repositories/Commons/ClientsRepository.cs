/*
 * Looks up client links between a client company and a vendor company. Every query is scoped to
 * one vendor and reads through the unit of work's clients repository rather than this instance's
 * own Source.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Repositories.Interfaces.Commons;
using Sydabex.Entities.Commons;

namespace Sydabex.Data.Repositories.Commons
{
	internal class ClientsRepository : Repository<Client>, IClientsRepository
    {
        #region Member Variables

        private readonly IUnitOfWork _uow;

        #endregion

        public ClientsRepository(IUnitOfWork uow, DatabaseContext context) : base(context) => _uow = uow;

        /// <summary>
        /// Returns null when the vendor has no link for that client company.
        /// </summary>
        public async Task<Client> GetClientAsync(int clientCompanyId, int vendorCompanyId)
        {
            return await _uow.ClientsRepository.Source.Where(item => item.ClientCompanyId == clientCompanyId).Where(item => item.VendorCompanyId == vendorCompanyId).FirstOrDefaultAsync();
        }

        /// <summary>
        /// Matches the id list with Contains, so an empty list yields no rows and repeated ids do
        /// not repeat rows. For example, ids {3,5,9} for vendor 7, where only 3 and 9 are linked,
        /// returns those two clients in no fixed order.
        /// </summary>
        public async Task<List<Client>> GetExistingClientsAsync(IEnumerable<int> clientCompanyIds, int vendorCompanyId)
        {
            var result = await _uow.ClientsRepository.Source.Where(item => item.VendorCompanyId == vendorCompanyId).Where(item => clientCompanyIds.Contains(item.ClientCompanyId)).ToListAsync();

            return result;
        }

        /// <summary>
        /// Uses the same filter as GetExistingClientsAsync but returns only the matching client
        /// company ids.
        /// </summary>
        public async Task<int[]> GetExistingClientIdsAsync(IEnumerable<int> clientCompanyIds, int vendorCompanyId)
        {
            return await _uow.ClientsRepository.Source.Where(item => item.VendorCompanyId == vendorCompanyId).Where(item => clientCompanyIds.Contains(item.ClientCompanyId)).Select(item => item.ClientCompanyId).ToArrayAsync();
        }
    }
}
