/*
 * Loads one service charge price joined with its service charge as a flat ServiceChargePriceView.
 * It uses raw SQL run through the unit of work rather than the Entity Framework Source. The
 * repository keeps the unit of work to reach its query helpers, and the DatabaseContext only feeds
 * the base repository.
 */
#region Usings

using Microsoft.Data.Sqlite;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Repositories.Interfaces.Orders;
using Sydabex.Data.Views.ServiceCharges;
using Sydabex.Entities.Orders;
using System.Threading.Tasks;

#endregion

namespace Sydabex.Data.Repositories.Orders
{
    internal sealed class ServiceChargePriceRepository : Persistence.BaseRepository.Repository<ServiceChargePrice>, IServiceChargePriceRepository
    {
        /// <summary>
        /// Supplies QueryFirstAsync for the raw SQL query below.
        /// </summary>
        private readonly IUnitOfWork _uow;

        #region Constructors

        public ServiceChargePriceRepository(IUnitOfWork uow, DatabaseContext context) : base(context)
        {
            _uow = uow;
        }

        #endregion Constructors

        #region Methods

        public async Task<ServiceChargePriceView> GetServiceChargePriceViewAsync(
            int serviceChargePriceId)
        {
            // The inner JOIN means a price whose ServiceChargeId matches no ServiceCharge row
            // returns nothing. Each column is aliased to the matching ServiceChargePriceView
            // property name so rows can be mapped.
            var sql = "SELECT" + Constants.Constants.NewLine +
                @"scp.ServiceChargeId AS ServiceChargeId," + Constants.Constants.NewLine +
                @"scp.Id AS ServiceChargePriceId," + Constants.Constants.NewLine +
                @"sc.Description AS Description," + Constants.Constants.NewLine +
                @"sc.EstimatedUnits AS EstimatedUnits," + Constants.Constants.NewLine +
                @"scp.FixedCharge AS FixedCharge," + Constants.Constants.NewLine +
                @"scp.FreeUnits AS FreeUnits," + Constants.Constants.NewLine +
                @"sc.Name AS Name," + Constants.Constants.NewLine +
                @"scp.PerUnitCharge AS PerUnitCharge," + Constants.Constants.NewLine +
                @"sc.UnitName AS UnitName" + Constants.Constants.NewLine +
                Constants.Constants.NewLine +
                "FROM ServiceChargePrice AS scp" + Constants.Constants.NewLine +
                "JOIN ServiceCharge AS sc ON scp.ServiceChargeId = sc.Id" + Constants.Constants.NewLine +
                Constants.Constants.NewLine +
                "WHERE" + Constants.Constants.NewLine +
                "scp.Id = @ServiceChargePriceId";

            // The id is bound as a SqliteParameter whose name matches the placeholder in the WHERE
            // clause, instead of being concatenated into the SQL text.
            var paramArray = new object[]
            {
                    new SqliteParameter( "@ServiceChargePriceId", serviceChargePriceId)
            };

            var view = await _uow.QueryFirstAsync<ServiceChargePriceView>(sql, paramArray);

            return view;
        }

        #endregion Methods
    }
}
