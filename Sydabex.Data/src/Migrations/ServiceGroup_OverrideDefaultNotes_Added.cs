/*
 * Adds a non-nullable boolean OverrideDefaultNotes column to the ServiceGroup table and removes it
 * on rollback, with EF Core ordering it among migrations by its migration identifier.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20220526143503_ServiceGroup_OverrideDefaultNotes_Added")]
    public partial class ServiceGroup_OverrideDefaultNotes_Added : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Existing rows get false, which a non-nullable column needs so the column can be
            // added to a table that already has data.
            migrationBuilder.AddColumn<bool>(
                name: "OverrideDefaultNotes",
                table: "ServiceGroup",
                nullable: false,
                defaultValue: false);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards the stored flags, so running Up again sets every row
            // back to false.
            migrationBuilder.DropColumn(
                name: "OverrideDefaultNotes",
                table: "ServiceGroup");
        }
    }
}
