using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20221118140000_Measurement_Changed")]
    public partial class Measurement_Changed : Migration
    {
        /// <summary>
        /// Every column added here is nullable, so existing MeasurementConditionFactor and
        /// Measurement rows need no default and read NULL. Its migration id sorts after
        /// MeasurementsUpdated, so it runs after that rebuild.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The SQLite provider stores decimals as TEXT, so values keep their exact digits
            // instead of being rounded through a floating-point number.
            migrationBuilder.AddColumn<decimal>(
                name: "Fluctuation",
                table: "MeasurementConditionFactor",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<decimal>(
                name: "Max",
                table: "MeasurementConditionFactor",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<decimal>(
                name: "Min",
                table: "MeasurementConditionFactor",
                type: "TEXT",
                nullable: true);

            // Precision 21 with scale 9 allows 12 digits before the point and 9 after, for example
            // 123456789012.123456789. The column itself stays TEXT, so SQLite does not enforce
            // that limit.
            migrationBuilder.AddColumn<decimal>(
                name: "AccuracyClassMax",
                table: "Measurement",
                type: "TEXT",
                precision: 21,
                scale: 9,
                nullable: true);

            migrationBuilder.AddColumn<decimal>(
                name: "AccuracyClassMin",
                table: "Measurement",
                type: "TEXT",
                precision: 21,
                scale: 9,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "CMCComments",
                table: "Measurement",
                type: "TEXT",
                nullable: true);

            // The decimal-places columns are nullable INTEGER, so older rows get NULL, which stays
            // distinct from 0 places.
            migrationBuilder.AddColumn<int>(
                name: "CVDecimalPlaces",
                table: "Measurement",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "CVErrors",
                table: "Measurement",
                type: "TEXT",
                nullable: true);

            // Nullable, so rows that existed before this column read NULL rather than false, which
            // is stored as 0.
            migrationBuilder.AddColumn<bool>(
                name: "GuardBandIsValid",
                table: "Measurement",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<decimal>(
                name: "GuardBandMax",
                table: "Measurement",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<decimal>(
                name: "GuardBandMin",
                table: "Measurement",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "GuardBandResult",
                table: "Measurement",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "GuardBandString",
                table: "Measurement",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "MeanDecimalPlaces",
                table: "Measurement",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "MeanErrors",
                table: "Measurement",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "SDDecimalPlaces",
                table: "Measurement",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "SDErrors",
                table: "Measurement",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "TARDecimalPlaces",
                table: "Measurement",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "TARErrors",
                table: "Measurement",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "TOLDecimalPlaces",
                table: "Measurement",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "TOLErrors",
                table: "Measurement",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "TURDecimalPlaces",
                table: "Measurement",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "TURErrors",
                table: "Measurement",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "ValuesDecimalPlaces",
                table: "Measurement",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "ValuesErrors",
                table: "Measurement",
                type: "TEXT",
                nullable: true);
        }
    }
}
