/*
 * Adds two nullable text columns, RangeMaxString and RangeMinString, to the Specification table as
 * an Entity Framework Core migration tied to DatabaseContext.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20200716135502_Specification_AddedRangesString")]
    public partial class Specification_AddedRangesString : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Both columns allow null, so existing Specification rows get null values and no
            // default value has to be supplied.
            migrationBuilder.AddColumn<string>(
                name: "RangeMaxString",
                table: "Specification",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "RangeMinString",
                table: "Specification",
                nullable: true);
        }
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
