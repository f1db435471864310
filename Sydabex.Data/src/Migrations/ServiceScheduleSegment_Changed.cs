/*
 * Entity Framework Core migration that adds a required integer column, NextServiceBasedOn, to the
 * ServiceScheduleSegment table when applied.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20220118162841_ServiceScheduleSegment_Changed")]
    public partial class ServiceScheduleSegment_Changed : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {

            // The column is non-nullable, so the default of 0 is what rows that already exist
            // receive when the column is added.
            migrationBuilder.AddColumn<int>(
                name: "NextServiceBasedOn",
                table: "ServiceScheduleSegment",
                nullable: false,
                defaultValue: 0);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {

        }
    }
}
