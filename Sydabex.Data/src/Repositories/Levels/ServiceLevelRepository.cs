/*
 * Fetches header information for one service level. It combines the level's own fields with those
 * of the service group it belongs to, including the group's company as vendor, through raw SQL run
 * by the unit of work.
 */
using System.Threading.Tasks;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Repositories.Interfaces.Levels;
using Sydabex.Data.Views.ServiceLevels;
using Sydabex.Entities.Levels;
using Microsoft.Data.Sqlite;

namespace Sydabex.Data.Repositories.Levels
{
    internal sealed class ServiceLevelRepository : Repository<ServiceLevel>, IServiceLevelRepository
    {
        private readonly IUnitOfWork _uow;

        public ServiceLevelRepository(IUnitOfWork uow, DatabaseContext context)
            : base(context)
        {
            _uow = uow;
        }

        public async Task<ServiceLevelInfoView> GetServiceLevelInfoViewAsync(int serviceLevelId)
        {
            // Column aliases match the ServiceLevelInfoView property names, which is how the row
            // maps onto the view. The inner join means a level whose group row is absent returns
            // no row.
            const string sql = "SELECT\r\n" +
                               "sl.Id AS ServiceLevelId,\r\n" +
                               "sg.CompanyId AS VendorCompanyId,\r\n" +
                               "sg.Id AS ServiceGroupId,\r\n" +
                               "sg.AllowVendorSelectSpecifications AS AllowVendorSelectSpecifications,\r\n" +
                               "sg.ServiceGroupName AS ServiceGroupName,\r\n" +
                               "sl.Name AS ServiceLevelName,\r\n" +
                               "sl.ServiceLevelCode AS ServiceLevelCode,\r\n" +
                               "sl.DocumentNumber AS DocumentNumber,\r\n" +
                               "sl.DocumentSection AS DocumentSection\r\n" +
                               "\r\n" +
                               "FROM ServiceLevel AS sl\r\n" +
                               "\r\n" +
                               "JOIN ServiceGroup AS sg ON sg.Id = sl.ServiceGroupId\r\n" +
                               "\r\n" +
                               "WHERE sl.Id = @ServiceLevelId";

            // The id is bound as a SQLite parameter instead of being concatenated into the SQL
            // text.
            return await _uow.QueryFirstAsync<ServiceLevelInfoView>(sql, new SqliteParameter("@ServiceLevelId", serviceLevelId));
        }
    }
}
