/*
 * Rolls the schema back by dropping two tolerance tables and five columns spread over
 * Specification, MeasurementPoint and Measurement; EF Core calls Down when migrating to an earlier
 * point.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    public partial class MeasurementPointTolerance : Migration
    {
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping a table deletes every row in it, so tolerance data is lost on rollback.
            migrationBuilder.DropTable(
                name: "MeasurementPointTolerance");

            migrationBuilder.DropTable(
                name: "SpecificationTolerance");

            migrationBuilder.DropColumn(
                name: "IsMultiTolerance",
                table: "Specification");

            migrationBuilder.DropColumn(
                name: "Specification_ResolutionCount",
                table: "Specification");

            // IsMultiTolerance exists on two tables, so each copy needs its own DropColumn.
            migrationBuilder.DropColumn(
                name: "IsMultiTolerance",
                table: "MeasurementPoint");

            migrationBuilder.DropColumn(
                name: "ToolPrecision",
                table: "MeasurementPoint");

            // Measurement is a separate table from MeasurementPoint.
            migrationBuilder.DropColumn(
                name: "AccuracyClass",
                table: "Measurement");
        }
    }
}
