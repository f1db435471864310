using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20221117140500_MeasurementService_AddedFields")]
    public partial class MeasurementService_AddedFields : Migration
    {
        /// <summary>
        /// Adds the same flags as MeasurementSet_AddedFields to ServiceMeasurement. Its migration
        /// id sorts after that one, so EF Core applies this migration second.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // SQLite only adds a NOT NULL column that has a non-null default, so existing rows
            // read false, stored as 0.
            migrationBuilder.AddColumn<bool>(
                name: "CvInSpec",
                table: "ServiceMeasurement",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<int>(
                name: "EnvironmentMaskFluctuation",
                table: "ServiceMeasurement",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<bool>(
                name: "TrackEnvironmentConditionsSeparately",
                table: "ServiceMeasurement",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);
        }
    }
}
