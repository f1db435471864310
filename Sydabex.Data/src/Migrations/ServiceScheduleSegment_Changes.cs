/*
 * Schema migration that adds an integer DateAdjustment column to the ServiceScheduleSegment table
 * when applied.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20200903100555_ServiceScheduleSegment_Changes")]
    public partial class ServiceScheduleSegment_Changes : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is non-nullable, so the default of 0 is the value written into rows that
            // already exist.
            migrationBuilder.AddColumn<int>("DateAdjustment", "ServiceScheduleSegment", defaultValue: 0);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {

        }
    }
}
