/*
 * Adds two required integer columns to the ServiceScheduleSegment table and drops them again on
 * rollback, as an Entity Framework Core migration tied to DatabaseContext by its attributes.
 */
using Sydabex.Data.Persistence.Context;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20220520144351_ServiceScheduleSegment_ExcludedWeekDays_SkipDirection")]
    public partial class ServiceScheduleSegment_ExcludedWeekDays_SkipDirection : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is non-nullable, so rows that already exist get 0 from defaultValue
            // instead of leaving the new column without a value.
            migrationBuilder.AddColumn<int>(
                name: "ExcludedWeekDays",
                table: "ServiceScheduleSegment",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "SkipDirection",
                table: "ServiceScheduleSegment",
                nullable: false,
                defaultValue: 0);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back discards whatever values these columns held since Up ran.
            migrationBuilder.DropColumn(
                name: "ExcludedWeekDays",
                table: "ServiceScheduleSegment");

            migrationBuilder.DropColumn(
                name: "SkipDirection",
                table: "ServiceScheduleSegment");
        }
    }
}
