/*
 * Entity Framework Core migration that extends an existing SQLite schema for tolerances. It adds
 * flag and numeric columns to the Specification, MeasurementPoint and Measurement tables, then
 * creates two child tolerance tables, each tied to its parent by a cascading foreign key, and
 * finally indexes those keys. The steps run in order: columns, then tables, then indexes, because
 * each index names a table created earlier in the same method.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;
using System;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20190710100503_MeasurementPointTolerance")]
    public partial class MeasurementPointTolerance : Migration
    {
        /// <summary>
        /// Up applies the schema change. The Migration attribute's id sets where this migration
        /// falls in the sequence, and the DbContext attribute binds it to DatabaseContext.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // A non-nullable column added to a table that already has rows needs a default, so
            // every existing specification gets false here.
            migrationBuilder.AddColumn<bool>(
                name: "IsMultiTolerance",
                table: "Specification",
                nullable: false,
                defaultValue: false);

            // Also required, so existing specification rows are filled with 0.
            migrationBuilder.AddColumn<decimal>(
                name: "Specification_ResolutionCount",
                table: "Specification",
                nullable: false,
                defaultValue: 0m);

            // Same rule as for Specification: existing measurement points read false.
            migrationBuilder.AddColumn<bool>(
                name: "IsMultiTolerance",
                table: "MeasurementPoint",
                nullable: false,
                defaultValue: false);

            // Nullable, so no default is given and existing rows hold NULL.
            migrationBuilder.AddColumn<decimal>(
                name: "ToolPrecision",
                table: "MeasurementPoint",
                nullable: true);

            // Optional text capped at 100 characters, the same limit as the AccuracyClass column
            // in both new tolerance tables.
            migrationBuilder.AddColumn<string>(
                name: "AccuracyClass",
                table: "Measurement",
                maxLength: 100,
                nullable: true);

            // Besides the tolerance values, each row carries a Guid, dirty and locally-added
            // flags, a byte-array version and UTC timestamps. SpecificationTolerance has the same
            // set of columns. Id is an auto-increment integer key through the SQLite annotation.
            migrationBuilder.CreateTable(
                name: "MeasurementPointTolerance",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    UniqueId = table.Column<Guid>(nullable: false),
                    IsDirty = table.Column<bool>(nullable: false),
                    IsLocallyAdded = table.Column<bool>(nullable: false),
                    DataVersion = table.Column<byte[]>(nullable: true),
                    CreatedOnUtc = table.Column<DateTime>(nullable: false),
                    UpdatedOnUtc = table.Column<DateTime>(nullable: false),
                    AccuracyClass = table.Column<string>(maxLength: 100, nullable: true),
                    EvaluationOrder = table.Column<int>(nullable: false),
                    Minimum = table.Column<decimal>(nullable: true),
                    Maximum = table.Column<decimal>(nullable: true),
                    Precision = table.Column<decimal>(nullable: true),
                    ResolutionCount = table.Column<decimal>(nullable: false),
                    MeasurementPointId = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MeasurementPointTolerance", x => x.Id);
                    // Cascade means deleting a MeasurementPoint row also deletes all its tolerance
                    // rows.
                    table.ForeignKey(
                        name: "FK_MeasurementPointTolerance_MeasurementPoint_MeasurementPointId",
                        column: x => x.MeasurementPointId,
                        principalTable: "MeasurementPoint",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Same layout as MeasurementPointTolerance, except that ResolutionCount is nullable
            // here but required there.
            migrationBuilder.CreateTable(
                name: "SpecificationTolerance",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    UniqueId = table.Column<Guid>(nullable: false),
                    IsDirty = table.Column<bool>(nullable: false),
                    IsLocallyAdded = table.Column<bool>(nullable: false),
                    DataVersion = table.Column<byte[]>(nullable: true),
                    CreatedOnUtc = table.Column<DateTime>(nullable: false),
                    UpdatedOnUtc = table.Column<DateTime>(nullable: false),
                    AccuracyClass = table.Column<string>(maxLength: 100, nullable: true),
                    EvaluationOrder = table.Column<int>(nullable: false),
                    Minimum = table.Column<decimal>(nullable: true),
                    Maximum = table.Column<decimal>(nullable: true),
                    Precision = table.Column<decimal>(nullable: true),
                    ResolutionCount = table.Column<decimal>(nullable: true),
                    SpecificationId = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SpecificationTolerance", x => x.Id);
                    // Deleting a Specification row removes its SpecificationTolerance rows.
                    table.ForeignKey(
                        name: "FK_SpecificationTolerance_Specification_SpecificationId",
                        column: x => x.SpecificationId,
                        principalTable: "Specification",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Indexes the foreign key so the tolerances of one measurement point can be found
            // without a full table scan.
            migrationBuilder.CreateIndex(
                name: "IX_MeasurementPointTolerance_MeasurementPointId",
                table: "MeasurementPointTolerance",
                column: "MeasurementPointId");

            // Same indexing for the specification foreign key.
            migrationBuilder.CreateIndex(
                name: "IX_SpecificationTolerance_SpecificationId",
                table: "SpecificationTolerance",
                column: "SpecificationId");
        }
    }
}
