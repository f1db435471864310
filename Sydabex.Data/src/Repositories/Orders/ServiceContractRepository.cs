/*
 * Answers two service contract questions: which contract currently applies to a client, and how
 * many grace days apply to a contract's payments. Both are LINQ queries on Entity Framework sets,
 * and other tables are reached through the unit of work's repositories.
 */
#region Usings

using Microsoft.EntityFrameworkCore;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Repositories.Interfaces.Orders;
using Sydabex.Entities.Orders;
using System;
using System.Linq;
using System.Threading.Tasks;

#endregion

namespace Sydabex.Data.Repositories.Orders
{
    internal sealed class ServiceContractRepository : Persistence.BaseRepository.Repository<ServiceContract>, IServiceContractRepository
    {
        private readonly IUnitOfWork _uow;

        #region Constructors

        public ServiceContractRepository(IUnitOfWork uow, DatabaseContext context) : base(context)
        {
            _uow = uow;
        }

        #endregion Constructors

        #region Methods

        public async Task<ServiceContract> GetFirstActiveServiceContractAsync(int clientVendorId)
        {
            // A contract counts as active if it has no EndDate or ends today or later. Among
            // active contracts the latest BeginDate wins, and the result is null when none match.
            var contract = await _uow.ServiceContractRepository.Source
                .Where(item => item.ClientId == clientVendorId)
                .Where(item => item.EndDate == null || item.EndDate >= DateTime.Today)
                .OrderByDescending(item => item.BeginDate)
                .FirstOrDefaultAsync();

            return contract;
        }

        public async Task<int> GetPaymentDueGracePeriodAsync(int serviceContractId)
        {
            // Left-joins the contract to its client vendor. A contract GracePeriod of -1 falls
            // back to the vendor company's value, so -1 on the contract with 10 on the company
            // yields 10. FirstAsync throws if no contract has this id.
            var gracePeriod = await Source.Where(item => item.Id == serviceContractId)
                .GroupJoin(_uow.ClientVendorRepository.Source,
                    serviceContract => serviceContract.ClientId,
                    clientVendor => clientVendor.Id,
                    (serviceContract, clientVendorJoin) => new { serviceContract, clientVendorJoin })
                .SelectMany(h => h.clientVendorJoin.DefaultIfEmpty(), (h, clientVendor) =>
                    h.serviceContract.GracePeriod != -1
                        ? h.serviceContract.GracePeriod
                        : clientVendor.VendorCompany.GracePeriod).FirstAsync();

            return gracePeriod;
        }

        #endregion Methods
    }
}
