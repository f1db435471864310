/*
 * Entity Framework Core schema migration, bound to DatabaseContext, that adds nullable string
 * columns LinkedAttribute to ServiceMeasurementField and to MeasurementField, plus OriginalValue
 * to MeasurementField.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20190725142419_Attribute_ServiceMeasurementField")]
    public partial class Attribute_ServiceMeasurementField : Migration
    {
        /// <summary>
        /// Runs when the migration is applied; since each column is nullable, existing rows get
        /// null and need no default value.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<string>(
                name: "LinkedAttribute",
                table: "ServiceMeasurementField",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "LinkedAttribute",
                table: "MeasurementField",
                nullable: true);


            migrationBuilder.AddColumn<string>(
                name: "OriginalValue",
                table: "MeasurementField",
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
