using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;
using Microsoft.EntityFrameworkCore.Sqlite.Metadata;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20221118150000_Measurement_MeasurementBatch_AddedColumns")]
    public partial class Measurement_MeasurementBatch_AddedColumns : Migration
    {
        /// <summary>
        /// The SQLite provider stores DateTime values as TEXT. All three columns are nullable, so
        /// existing batches keep NULL and need no default.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<DateTime>(
                name: "CommencedOn",
                table: "MeasurementBatch",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "FirstEntryOn",
                table: "MeasurementBatch",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "LastEntryOn",
                table: "MeasurementBatch",
                type: "TEXT",
                nullable: true);
        }
    }
}
