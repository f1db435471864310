/*
 * Adds a required UpdatedOnUtc date-time column to fifteen service-order, measurement, employee
 * and asset-service tables through Entity Framework Core migration operations. The DbContext
 * attribute ties the migration to DatabaseContext, and the Migration attribute's ID is the key EF
 * Core sorts migrations by and records in its history table once Up has run. Up issues one
 * AddColumn per table with the same shape, and Down issues no operations.
 */
using System;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Sydabex.Data.Migrations
{
    #pragma warning disable
    [global::Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(global::Sydabex.Data.Persistence.Context.DatabaseContext))]
    [global::Microsoft.EntityFrameworkCore.Migrations.Migration("20200108104051_UpdatedOnUtcAdd")]
    public partial class UpdatedOnUtcAdd : global::Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <summary>
        /// Each call queues an ALTER-style operation on migrationBuilder; EF Core runs them in
        /// order when the migration is applied, and the ID is only recorded as applied after they
        /// succeed.
        /// </summary>
        protected override void Up(
            global::Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // Because the column is NOT NULL, rows already in the table need a value when it is
            // added; the default of year 1, January 1, midnight (equal to DateTime.MinValue) fills
            // every such row, so after the upgrade old rows carry that value until code writes a
            // real time.
            migrationBuilder.AddColumn<global::System.DateTime>(
                name: "UpdatedOnUtc",
                table: "ServiceOrderTask",
                nullable: false,
                defaultValue: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
            migrationBuilder.AddColumn<global::System.DateTime>(
                name: "UpdatedOnUtc",
                table: "ServiceOrderItemTask",
                nullable: false,
                defaultValue: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
            migrationBuilder.AddColumn<global::System.DateTime>(
                name: "UpdatedOnUtc",
                table: "ServiceOrderItemPart",
                nullable: false,
                defaultValue: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
            migrationBuilder.AddColumn<global::System.DateTime>(
                name: "UpdatedOnUtc",
                table: "ServiceOrderItemField",
                nullable: false,
                defaultValue: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
            // Every call in this method repeats the same column name, type, nullability and
            // default; a table added to this list needs all four to match, or its column will
            // differ from the others.
            migrationBuilder.AddColumn<global::System.DateTime>(
                name: "UpdatedOnUtc",
                table: "ServiceOrderItem",
                nullable: false,
                defaultValue: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
            migrationBuilder.AddColumn<global::System.DateTime>(
                name: "UpdatedOnUtc",
                table: "ServiceOrder",
                nullable: false,
                defaultValue: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
            migrationBuilder.AddColumn<global::System.DateTime>(
                name: "UpdatedOnUtc",
                table: "MeasurementTool",
                nullable: false,
                defaultValue: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
            migrationBuilder.AddColumn<global::System.DateTime>(
                name: "UpdatedOnUtc",
                table: "MeasurementSet",
                nullable: false,
                defaultValue: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
            migrationBuilder.AddColumn<global::System.DateTime>(
                name: "UpdatedOnUtc",
                table: "MeasurementPoint",
                nullable: false,
                defaultValue: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
            migrationBuilder.AddColumn<global::System.DateTime>(
                name: "UpdatedOnUtc",
                table: "MeasurementField",
                nullable: false,
                defaultValue: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
            migrationBuilder.AddColumn<global::System.DateTime>(
                name: "UpdatedOnUtc",
                table: "MeasurementCondition",
                nullable: false,
                defaultValue: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
            migrationBuilder.AddColumn<global::System.DateTime>(
                name: "UpdatedOnUtc",
                table: "MeasurementBatch",
                nullable: false,
                defaultValue: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
            // The Unspecified kind only affects the in-memory default; the column type holds no
            // kind, so code reading these values back must know they are meant as UTC by
            // convention alone.
            migrationBuilder.AddColumn<global::System.DateTime>(
                name: "UpdatedOnUtc",
                table: "Employee",
                nullable: false,
                defaultValue: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
            migrationBuilder.AddColumn<global::System.DateTime>(
                name: "UpdatedOnUtc",
                table: "AssetServiceSchedule",
                nullable: false,
                defaultValue: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
            // This is the last of the fifteen columns; after it, every listed table has
            // UpdatedOnUtc populated either by the default or by later writes.
            migrationBuilder.AddColumn<global::System.DateTime>(
                name: "UpdatedOnUtc",
                table: "AssetServiceRecord",
                nullable: false,
                defaultValue: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
        }

        /// <summary>
        /// With no operations here, rolling back past this migration leaves all fifteen
        /// UpdatedOnUtc columns and their data in place, while EF Core still removes the
        /// migration's entry from its history table.
        /// </summary>
        protected override void Down(
            global::Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
        }
    }
}
