using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20221206105716_ToolRangeAttribute_Added")]
    public partial class ToolRangeAttribute_Added : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "ToolRangeAttribute",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    UpdatedOnUtc = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedOnUtc = table.Column<DateTime>(type: "TEXT", nullable: false),
                    ToolRangeId = table.Column<int>(type: "INTEGER", nullable: false),
                    AttributeId = table.Column<int>(type: "INTEGER", nullable: false),
                    Value = table.Column<string>(type: "TEXT", nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ToolRangeAttribute", x => x.Id);
                    // With Restrict, deleting an Attribute that a ToolRangeAttribute row still
                    // references fails, so those rows must be removed first.
                    table.ForeignKey(
                        name: "FK_ToolRangeAttribute_Attribute_AttributeId",
                        column: x => x.AttributeId,
                        principalTable: "Attribute",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    // The same applies to ToolRange: its attribute rows are not deleted with it,
                    // so removing a ToolRange that still has attributes fails.
                    table.ForeignKey(
                        name: "FK_ToolRangeAttribute_ToolRange_ToolRangeId",
                        column: x => x.ToolRangeId,
                        principalTable: "ToolRange",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // There is one index per foreign key column, so Restrict checks and lookups by
            // attribute or tool range avoid a table scan.
            migrationBuilder.CreateIndex(
                name: "IX_ToolRangeAttribute_AttributeId",
                table: "ToolRangeAttribute",
                column: "AttributeId");

            migrationBuilder.CreateIndex(
                name: "IX_ToolRangeAttribute_ToolRangeId",
                table: "ToolRangeAttribute",
                column: "ToolRangeId");

            // Every NOT NULL column added to MeasurementPointToolRange carries a default because
            // SQLite cannot add one without it. All existing rows receive the same UniqueId value.
            migrationBuilder.AddColumn<Guid>(
                name: "UniqueId",
                table: "MeasurementPointToolRange",
                type: "BLOB",
                nullable: false,
                defaultValue: new Guid("00000000-0000-0000-0000-000000000000"));

            migrationBuilder.AddColumn<bool>(
                name: "IsDirty",
                table: "MeasurementPointToolRange",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            // Existing rows get 0 for this and the other integer type columns, which maps to the
            // member with value 0.
            migrationBuilder.AddColumn<int>(
                name: "MeasurementToolType",
                table: "MeasurementPointToolRange",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);

            // SQLite ignores the (21,9) and (18,9) precision in these type names, so it does not
            // limit the stored digits.
            migrationBuilder.AddColumn<decimal>(
                name: "ToolResolution",
                table: "MeasurementPointToolRange",
                type: "decimal(21,9)",
                nullable: true);

            migrationBuilder.AddColumn<decimal>(
                name: "ToolRangeMin",
                table: "MeasurementPointToolRange",
                type: "decimal(18,9)",
                nullable: true);

            migrationBuilder.AddColumn<decimal>(
                name: "ToolRangeMax",
                table: "MeasurementPointToolRange",
                type: "decimal(18,9)",
                nullable: true);

            migrationBuilder.AddColumn<decimal>(
                name: "ToolUncertainty",
                table: "MeasurementPointToolRange",
                type: "decimal(18,9)",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "ToolToleranceType",
                table: "MeasurementPointToolRange",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<bool>(
                name: "UseErrorCorrection",
                table: "MeasurementPointToolRange",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<int>(
                name: "TransformationType",
                table: "MeasurementPointToolRange",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<decimal>(
                name: "ToolToleranceMin",
                table: "MeasurementPointToolRange",
                type: "decimal(21,9)",
                nullable: true);

            migrationBuilder.AddColumn<decimal>(
                name: "ToolToleranceMax",
                table: "MeasurementPointToolRange",
                type: "decimal(21,9)",
                nullable: true);

            // Unlike the other decimals, ToolResolutionCount is required, so existing rows read 0.
            migrationBuilder.AddColumn<decimal>(
                name: "ToolResolutionCount",
                table: "MeasurementPointToolRange",
                type: "decimal(21,9)",
                nullable: false,
                defaultValue: 0m);

            migrationBuilder.AddColumn<string>(
                name: "ToolPrecisionFormula",
                table: "MeasurementPointToolRange",
                type: "TEXT",
                nullable: true);

            // Existing rows get the DateTime.MinValue placeholder with unspecified kind for both
            // timestamps, despite the Utc suffix.
            migrationBuilder.AddColumn<DateTime>(
                name: "CreatedOnUtc",
                table: "MeasurementPointToolRange",
                type: "TEXT",
                nullable: false,
                defaultValue: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));

            migrationBuilder.AddColumn<DateTime>(
                name: "UpdatedOnUtc",
                table: "MeasurementPointToolRange",
                type: "TEXT",
                nullable: false,
                defaultValue: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));

            // DataVersion stays nullable, so existing rows hold NULL rather than an empty array.
            migrationBuilder.AddColumn<byte[]>(
                name: "DataVersion",
                table: "MeasurementPointToolRange",
                type: "BLOB",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "IsLocallyAdded",
                table: "MeasurementPointToolRange",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);
        }
    }
}
