/*
 * Adds a nullable text column, VendorNotes, to the AssetVendor table when Entity Framework Core
 * applies this migration to the DatabaseContext model.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20210413120119_AssetVendor_VendorNotesAdded")]
    public partial class AssetVendor_VendorNotesAdded : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Being nullable, the column needs no default value, so existing AssetVendor rows
            // simply get null notes.
            migrationBuilder.AddColumn<string>(
                name: "VendorNotes",
                table: "AssetVendor",
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
           
        }
    }
}
