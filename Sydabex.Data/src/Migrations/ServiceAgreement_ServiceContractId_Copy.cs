/*
 * An EF Core migration that adds an integer ServiceContractId column to ServiceAgreement only when
 * that column is missing. It reads the database file path from a resolved ISqLite service and
 * checks the live schema over its own SQLite connection. Only then does it queue the ALTER on the
 * migration builder.
 */
using Sydabex.Core.DependencyInjection;
using Sydabex.Database.Interfaces;
using Sydabex.Data.Persistence.Context;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20220607095623_ServiceAgreement_ServiceContractId_Copy")]
    public class ServiceAgreement_ServiceContractId_Copy : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            var service = DependencyResolver.Resolve<ISqLite>();
            var connectionString = new SqliteConnectionStringBuilder { DataSource = service.DbPath }.ToString();
            var sqliteConnection = new SqliteConnection(connectionString);
            var command = sqliteConnection.CreateCommand();
            try
            {
                #region Script
                command.CommandText = "select count(*) from\r\npragma_table_info('ServiceAgreement')\r\nwhere name='ServiceContractId';";
                #endregion
                command.Connection.Open();
                // migrationBuilder.Sql only records the statement, which EF runs later with the
                // migration; an unparsable count adds nothing.
                if (int.TryParse(command.ExecuteScalar().ToString(), out int count) && count == 0)

                    migrationBuilder.Sql(@"ALTER TABLE ServiceAgreement ADD COLUMN ServiceContractId INTEGER");
            }
            finally
            {
                // Runs even when opening or querying throws, so the check's connection is always
                // closed.
                command.Connection.Close();
                command.Dispose();
            }
        }

        /// <summary>
        /// Left empty, so reverting this migration keeps the column.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
