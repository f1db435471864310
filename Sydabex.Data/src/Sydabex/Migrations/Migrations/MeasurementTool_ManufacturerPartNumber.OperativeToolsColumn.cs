/*
 * Entity Framework Core migration that adds a nullable string ManufacturerPartNumber column to the
 * SydabexOperativeMeasurementTools table when applied.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Migrations.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20190711141621_MeasurementTool_ManufacturerPartNumber")]
    public partial class MeasurementTool_ManufacturerPartNumber : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is nullable, rows already in the table receive null, so no
            // default value is needed.
            migrationBuilder.AddColumn<string>(
                name: "ManufacturerPartNumber",
                table: "SydabexOperativeMeasurementTools",
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {

        }
    }
}
