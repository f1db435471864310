/*
 * EF Core schema migration: applying it adds a required boolean LimitToolBySite column to the
 * Company table, and rolling it back removes that column.
 */
#pragma warning disable 1591
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20200319123817_Company_Changes")]
    public partial class Company_Changes : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Existing Company rows need a value for the non-nullable column, so the default fills
            // them with false.
            migrationBuilder.AddColumn<bool>("LimitToolBySite", "Company", nullable: false, defaultValue: false);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Any stored flag values are lost on rollback, and reapplying Up sets every existing
            // row back to false.
            migrationBuilder.DropColumn("LimitToolBySite", "Company");
        }
    }
}
