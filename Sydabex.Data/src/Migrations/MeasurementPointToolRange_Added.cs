/*
 * Extends the database schema of DatabaseContext when Entity Framework Core applies this
 * migration. It adds columns to twelve existing tables, then creates the MeasurementPointToolRange
 * table, which ties a measurement point to a tool range. Up receives a MigrationBuilder that
 * collects the operations, and the provider runs them in the order they are written. The column
 * additions come first. The new table, its two foreign keys and its two indexes come last, because
 * they point at the MeasurementPoint and ToolRange tables that must already exist.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DatabaseContext))]
    [Migration("20221116155331_MeasurementPointToolRange_Added")]
    public partial class MeasurementPointToolRange_Added : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // A non-nullable column added to a table that already has rows needs a default, so
            // every existing ToolRange row reads false here until it is edited.
            migrationBuilder.AddColumn<bool>(
                name: "IsRangeEndInclusive",
                table: "ToolRange",
                nullable: false,
                defaultValue: false);

            // Formula columns are nullable strings with no default, so existing rows hold NULL,
            // and the provider's default string mapping picks the column type.
            migrationBuilder.AddColumn<string>(
                name: "PrecisionFormula",
                table: "ToolRange",
                nullable: true);

            // Required integer mode columns default to 0, so existing rows take whatever 0 stands
            // for in the code that reads them; changing that meaning later would quietly
            // reinterpret those rows.
            migrationBuilder.AddColumn<int>(
                name: "RangeMode",
                table: "ToolRange",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "SpecificationMode",
                table: "ToolRange",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<string>(
                name: "ToleranceMaxFormula",
                table: "ToolRange",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "ToleranceMinFormula",
                table: "ToolRange",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "ToleranceMode",
                table: "ToolRange",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "ToleranceUnit",
                table: "ToolRange",
                nullable: false,
                defaultValue: 0);

            // This is the only column added to Tool, and existing tools get 0.
            migrationBuilder.AddColumn<int>(
                name: "ToolApplicationMode",
                table: "Tool",
                nullable: false,
                defaultValue: 0);

            // Specification receives the same inclusive flag, precision formula, modes and unit as
            // ToolRange above, plus minimum, maximum and range formulas, with the same defaults:
            // false or 0 for required columns, NULL for formulas.
            migrationBuilder.AddColumn<bool>(
                name: "IsRangeEndInclusive",
                table: "Specification",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<string>(
                name: "MaximumFormula",
                table: "Specification",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "MinimumFormula",
                table: "Specification",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "PrecisionFormula",
                table: "Specification",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "RangeMaxFormula",
                table: "Specification",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "RangeMinFormula",
                table: "Specification",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "SpecificationMode",
                table: "Specification",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "ToleranceMode",
                table: "Specification",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "ToleranceUnit",
                table: "Specification",
                nullable: false,
                defaultValue: 0);

            // IsInserted is added to both ServiceScheduleSegment and ServiceSchedule with default
            // false, so every row present before the migration counts as not inserted.
            migrationBuilder.AddColumn<bool>(
                name: "IsInserted",
                table: "ServiceScheduleSegment",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "IsInserted",
                table: "ServiceSchedule",
                nullable: false,
                defaultValue: false);

            // SentOn and ReturnedOn are nullable dates, so existing order items carry no
            // timestamps, and nothing here fills them in.
            migrationBuilder.AddColumn<DateTime>(
                name: "ReturnedOn",
                table: "ServiceOrderItem",
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "SentOn",
                table: "ServiceOrderItem",
                nullable: true);

            // Existing service orders start with IsBypassed set to false.
            migrationBuilder.AddColumn<bool>(
                name: "IsBypassed",
                table: "ServiceOrder",
                nullable: false,
                defaultValue: false);

            // MainMeasurementToolId is a plain nullable int. No foreign key or index is declared
            // for it in this migration, so the database does not check that it names an existing
            // row.
            migrationBuilder.AddColumn<int>(
                name: "MainMeasurementToolId",
                table: "MeasurementTool",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "MeasurementToolType",
                table: "MeasurementTool",
                nullable: false,
                defaultValue: 0);

            // Existing measurement sets get a DoubleSubstitutionSequence of 0.
            migrationBuilder.AddColumn<int>(
                name: "DoubleSubstitutionSequence",
                table: "MeasurementSet",
                nullable: false,
                defaultValue: 0);

            // MeasurementPointTolerance gains three nullable formula columns, and existing rows
            // hold NULL in each.
            migrationBuilder.AddColumn<string>(
                name: "MaximumFormula",
                table: "MeasurementPointTolerance",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "MinimumFormula",
                table: "MeasurementPointTolerance",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "PrecisionFormula",
                table: "MeasurementPointTolerance",
                nullable: true);

            // HysteresisPoint is required, so existing measurement points get 0.
            migrationBuilder.AddColumn<int>(
                name: "HysteresisPoint",
                table: "MeasurementPoint",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<bool>(
                name: "IsSecondaryToolRangesAvailable",
                table: "MeasurementPoint",
                nullable: false,
                defaultValue: false);

            // LinkedMeasurementPointId, MeasurementAdditionalToolId and MeasurementToolId are
            // nullable ints. As with MainMeasurementToolId, no constraint or index is declared for
            // them here.
            migrationBuilder.AddColumn<int>(
                name: "LinkedMeasurementPointId",
                table: "MeasurementPoint",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "MeasurementAdditionalToolId",
                table: "MeasurementPoint",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "MeasurementToolId",
                table: "MeasurementPoint",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "RangeMaxFormula",
                table: "MeasurementPoint",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "RangeMinFormula",
                table: "MeasurementPoint",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "ToleranceFormulaError",
                table: "MeasurementPoint",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "ToleranceMaximumFormula",
                table: "MeasurementPoint",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "ToleranceMinimumFormula",
                table: "MeasurementPoint",
                nullable: true);

            // Unlike the ToolApplicationMode column on Tool, this one is nullable with no default,
            // so existing measurement points hold NULL rather than 0.
            migrationBuilder.AddColumn<int>(
                name: "ToolApplicationMode",
                table: "MeasurementPoint",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "ToolPrecisionFormula",
                table: "MeasurementPoint",
                nullable: true);

            // ToolSecondaryRangeSelected and the two ToolTolerance columns that follow are
            // required, so existing points get false and 0 respectively.
            migrationBuilder.AddColumn<bool>(
                name: "ToolSecondaryRangeSelected",
                table: "MeasurementPoint",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<int>(
                name: "ToolToleranceMode",
                table: "MeasurementPoint",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "ToolToleranceUnit",
                table: "MeasurementPoint",
                nullable: false,
                defaultValue: 0);

            // Hysteresis is a nullable decimal with no explicit column type, so its precision
            // comes from the provider's default decimal mapping, unlike the sized columns in the
            // table below.
            migrationBuilder.AddColumn<decimal>(
                name: "Hysteresis",
                table: "Measurement",
                nullable: true);

            // The Sqlite:Autoincrement annotation makes SQLite assign Id values and not reuse
            // those of deleted rows. The decimal(18,9) columns hold 18 digits, 9 of them after the
            // point, so values like 123456789.123456789 fit. The decimal(21,9) precision column
            // allows 12 digits before the point. The remaining decimal columns fall back to the
            // provider default.
            migrationBuilder.CreateTable(
                name: "MeasurementPointToolRange",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Guid = table.Column<Guid>(nullable: false),
                    Active = table.Column<bool>(nullable: false),
                    Connection = table.Column<int>(nullable: false),
                    Order = table.Column<int>(nullable: false),
                    ToleranceMin = table.Column<decimal>(type: "decimal(18,9)", nullable: true),
                    PrecisionNumber = table.Column<decimal>(type: "decimal(21,9)", nullable: true),
                    RangeMax = table.Column<decimal>(type: "decimal(18,9)", nullable: true),
                    RangeMin = table.Column<decimal>(type: "decimal(18,9)", nullable: true),
                    ToleranceMax = table.Column<decimal>(type: "decimal(18,9)", nullable: true),
                    ToolApplicationMode = table.Column<int>(nullable: false),
                    ToolRangeId = table.Column<int>(nullable: false),
                    ToolToleranceUnit = table.Column<int>(nullable: false),
                    ToolSecondaryRangeSelected = table.Column<bool>(nullable: false),
                    MeasurementPointId = table.Column<int>(nullable: false),
                    MaximumTolerance = table.Column<decimal>(nullable: true),
                    MinimumTolerance = table.Column<decimal>(nullable: true),
                    ToolToleranceMode = table.Column<decimal>(nullable: true),
                    ToolPrecision = table.Column<decimal>(nullable: false),
                    ToolRangeMaxFormula = table.Column<string>(nullable: true),
                    ToolRangeModificationMade = table.Column<DateTime>(nullable: false),
                    ToolRangeModificationUpdated = table.Column<DateTime>(nullable: false),
                    Version = table.Column<byte[]>(nullable: true),
                    IsPrimaryFromTool = table.Column<bool>(nullable: false)
                },
                constraints: table =>
                {
                    // Id is the only key. Guid is required, but no unique constraint is declared
                    // on it, so the database does not enforce distinct Guid values.
                    table.PrimaryKey("PK_MeasurementPointToolRange", x => x.Id);
                    // Cascade means that deleting a MeasurementPoint row also deletes every
                    // MeasurementPointToolRange row that references it, so no row outlives its
                    // point.
                    table.ForeignKey(
                        name: "FK_MeasurementPointToolRange_MeasurementPoint_MeasurementPointId",
                        column: x => x.MeasurementPointId,
                        principalTable: "MeasurementPoint",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Restrict means the database refuses to delete a ToolRange while any row here
                    // still references it; those rows must be removed or repointed first.
                    table.ForeignKey(
                        name: "FK_MeasurementPointToolRange_ToolRange_ToolRangeId",
                        column: x => x.ToolRangeId,
                        principalTable: "ToolRange",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // This index is created after CreateTable because the table must exist first. It
            // speeds both loading a point's tool ranges and the cascade delete, and being
            // non-unique it lets one point have many rows.
            migrationBuilder.CreateIndex(
                name: "IX_MeasurementPointToolRange_MeasurementPointId",
                table: "MeasurementPointToolRange",
                column: "MeasurementPointId");

            // This non-unique index lets one ToolRange back many rows, and it speeds the reference
            // check the restrict rule runs when a ToolRange is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_MeasurementPointToolRange_ToolRangeId",
                table: "MeasurementPointToolRange",
                column: "ToolRangeId");
        }
    }
}
