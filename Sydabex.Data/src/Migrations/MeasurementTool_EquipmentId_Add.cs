/*
 * Applies one schema change to DatabaseContext's database by adding a text EquipmentId column to
 * the MeasurementTool table.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20191114154053_MeasurementTool_EquipmentId_Add")]
    public partial class MeasurementTool_EquipmentId_Add : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing rows simply get null and need no default value.
            migrationBuilder.AddColumn<string>("EquipmentId", "MeasurementTool", nullable: true);
        }

        /// <summary>
        /// Left empty, so rolling back keeps the column in place.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
