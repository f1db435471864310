/*
 * Adds a non-null integer ReadingEntryMath column to both the ServiceMeasurement and
 * MeasurementSet tables, and drops both columns again on rollback.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(Persistence.Context.DatabaseContext))]
    [Migration("20200421121403_ServiceMeasurement_ReadingEntryMath")]
    public partial class ServiceMeasurement_ReadingEntryMath : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The default of 1 fills rows that already exist, since a non-nullable column cannot
            // be added to a populated table without a value.
            migrationBuilder.AddColumn<int>(
                name: "ReadingEntryMath",
                table: "ServiceMeasurement",
                nullable: false,
                defaultValue: 1);

            migrationBuilder.AddColumn<int>(
                name: "ReadingEntryMath",
                table: "MeasurementSet",
                nullable: false,
                defaultValue: 1);
        }

        /// <summary>
        /// Reverses Up by dropping the same two columns, so any values stored in them are lost.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "ReadingEntryMath",
                table: "ServiceMeasurement");

            migrationBuilder.DropColumn(
                name: "ReadingEntryMath",
                table: "MeasurementSet");
        }
    }
}
