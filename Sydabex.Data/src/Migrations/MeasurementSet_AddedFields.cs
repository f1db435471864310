namespace Sydabex.Data.Migrations
{
    using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;
using Microsoft.EntityFrameworkCore.Infrastructure;

    [DbContext(typeof(DatabaseContext))]

    [Migration("20221117140000_MeasurementSet_AddedFields")]

    public partial class MeasurementSet_AddedFields : Migration
    {
        /// <summary>
        /// Creates a new instance.
        /// </summary>
        public MeasurementSet_AddedFields()
            : base()
        {
        }

        /// <summary>
        /// Extends MeasurementSet. Every NOT NULL column gets a default because SQLite refuses to
        /// add a NOT NULL column without one, and existing rows take that default.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<bool>(
                name: "CvInSpec",
                table: "MeasurementSet",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<int>(
                name: "EnvironmentMaskFluctuation",
                table: "MeasurementSet",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);

            // Decimals are stored as TEXT so no digits are lost. NULL leaves existing sets without
            // a hysteresis bound.
            migrationBuilder.AddColumn<decimal>(
                name: "MaxHysteresis",
                table: "MeasurementSet",
                type: "TEXT",
                nullable: true);

            // Every existing set gets order 0, so all older sets share the same value.
            migrationBuilder.AddColumn<int>(
                name: "MeasurementPointOrder",
                table: "MeasurementSet",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<string>(
                name: "Metadata",
                table: "MeasurementSet",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<decimal>(
                name: "MinHysteresis",
                table: "MeasurementSet",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "RepeatMeasurementAndCalculateHysteresis",
                table: "MeasurementSet",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            // The Guid is stored as BLOB. Existing sets have no section and keep NULL.
            migrationBuilder.AddColumn<Guid>(
                name: "SectionGuid",
                table: "MeasurementSet",
                type: "BLOB",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "SetExpectedValueFromTool",
                table: "MeasurementSet",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "TrackEnvironmentConditionsSeparately",
                table: "MeasurementSet",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);
        }
    }
}
