/*
 * Reads a company's service charges and their prices with raw SQL run by the unit of work, while
 * the base repository works on the same database context. The price view gives each charge of the
 * company at most one price row: the client pricing's price when there is one, otherwise the
 * company pricing's. The edit view reads the editable columns of a single charge.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Repositories.Interfaces.ServiceCharges;
using Sydabex.Data.Views.ServiceCharges;
using Sydabex.Entities.Orders;

namespace Sydabex.Data.Repositories.ServiceCharges
{
    /// <summary>
    /// Repository for service charges; the pricing view uses raw SQL through the unit of work.
    /// </summary>
    internal sealed class ServiceChargeRepository : Repository<ServiceCharge>, IServiceChargeRepository
    {
        /// <summary>
        /// Runs the raw SQL queries; the base class keeps the EF Core context.
        /// </summary>
        private readonly IUnitOfWork _uow;

        public ServiceChargeRepository(IUnitOfWork uow, DatabaseContext context) : base(context)
        {
            _uow = uow;
        }

        /// <summary>
        /// Returns one row per charge of companyId, including charges that have no price in either
        /// pricing.
        /// </summary>
        public async Task<List<ServiceChargePriceView>> GetServiceChargePriceViewsAsync(int? clientServicePricingId, int? companyServicePricingId, int companyId)
        {
            // COALESCE takes the client pricing's price id first and falls back to the company
            // pricing's. For example, with client pricing 5 lacking a row for charge 7 and company
            // pricing 3 having one, charge 7 gets pricing 3's values. With neither, the LEFT JOIN
            // keeps the charge and its price columns are null. A null pricing id is sent as 0, so
            // that branch only finds prices whose ServicePricingId is 0. Each subquery is scalar,
            // so if several prices match, SQLite uses the first row it returns.
            return await _uow.QueryAsync<ServiceChargePriceView>(@"
SELECT 
    sc.Id AS ServiceChargeId,
    scp.Id AS ServiceChargePriceId,
    sc.Name AS Name,
    sc.Description AS Description,
    sc.UnitName AS UnitName,
    sc.EstimatedUnits AS EstimatedUnits,
    scp.FixedCharge AS FixedCharge,
    scp.PerUnitCharge AS PerUnitCharge,
    scp.FreeUnits AS FreeUnits
FROM ServiceCharge AS sc
LEFT JOIN ServiceChargePrice AS scp ON scp.Id = COALESCE(
    (SELECT _scp.Id FROM ServiceChargePrice AS _scp WHERE _scp.ServiceChargeId = sc.Id AND _scp.ServicePricingId = @ClientServicePricingId),
    (SELECT _scp.Id FROM ServiceChargePrice AS _scp WHERE _scp.ServiceChargeId = sc.Id AND _scp.ServicePricingId = @CompanyServicePricingId))
WHERE 
    sc.CompanyId= @CompanyId",
                        new SqliteParameter("@ClientServicePricingId", clientServicePricingId ?? 0),
                        new SqliteParameter("@CompanyServicePricingId", companyServicePricingId ?? 0),
                        new SqliteParameter("@CompanyId", companyId));
        }

        /// <summary>
        /// Reads the editable fields of one charge by id; the absence behaviour follows
        /// QueryFirstAsync.
        /// </summary>
        public async Task<ServiceChargeEditView> GetServiceChargeEditViewAsync(int serviceChargeId)
        {
            return await _uow.QueryFirstAsync<ServiceChargeEditView>(@"SELECT
sc.Id AS ServiceChargeId,
sc.Description AS Description,
sc.EstimatedUnits AS EstimatedUnits,
sc.Name AS Name,
sc.UnitName AS UnitName

FROM ServiceCharge AS sc

WHERE
sc.Id = @ServiceChargeId",
                        new SqliteParameter("@ServiceChargeId", serviceChargeId));
        }
    }
}
