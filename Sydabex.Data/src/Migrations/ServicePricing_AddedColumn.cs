/*
 * Adds two non-nullable boolean columns to the ServicePricing table as an Entity Framework Core
 * migration bound to DatabaseContext.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20210816083239_ServicePricing_AddedColumn")]
    public partial class ServicePricing_AddedColumn : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Rows already in the table get false, because a non-nullable column added to a
            // populated table needs a default value.
            migrationBuilder.AddColumn<bool>(
                name: "IsAllSites",
                table: "ServicePricing",
                nullable: false,
                defaultValue: false);

            // The same false default fills IsDeleted for every existing pricing row.
            migrationBuilder.AddColumn<bool>(
                name: "IsDeleted",
                table: "ServicePricing",
                nullable: false,
                defaultValue: false);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
