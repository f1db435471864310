/*
 * Schema migration that adds a nullable integer AccountRepresentativeSiteId column to the
 * ClientVendor table when it is applied.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20221122161000_ClientVendor_Changed")]
    public partial class ClientVendor_Changed : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is nullable, existing ClientVendor rows stay valid and get null,
            // so no default value is needed.
            migrationBuilder.AddColumn<int>(
                name: "AccountRepresentativeSiteId",
                table: "ClientVendor",
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
