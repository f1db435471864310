/*
 * Adds a nullable boolean AgreeFlag column to the ServiceOrder table; the attributes tie this
 * migration to DatabaseContext, and its identifier sets its place in the migration order.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Sydabex.Data.Persistence.Context;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20210916141522_ServiceOrder_AddedColumn")]
    public partial class ServiceOrder_AddedColumn : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is nullable, existing rows get null and need no default value.
            migrationBuilder.AddColumn<bool>(
                name: "AgreeFlag",
                table: "ServiceOrder",
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
